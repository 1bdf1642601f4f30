// Stand-in for the cooperative's back end: the loan application with its figures and credit rules,
// the pending service vouchers and their payment, and the savings transfer and withdrawal.
// The savings and banking accounts are those of Server.Accounts.cs.
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;

namespace Backend
{
    public partial class Server
    {
        /// <summary>The line the member's loan applications are made on.</summary>
        public DefAvailabilityInfo LoanAvailability { get; } = new DefAvailabilityInfo { LoanType_Name = "Crédito Personal en Línea", MaximumAmount = 5000m };

        public decimal LoanAnnualRate { get; set; } = 0.18m;

        public decimal LoanChargesRate { get; set; } = 0.015m;

        public int LoanTerm { get; set; } = 36;

        /// <summary>What is owed on each loan a loan application may refund, by operation.</summary>
        public Dictionary<string, decimal> LoanBalances { get; } = new Dictionary<string, decimal>
        {
            { "OP-2024-0101", 800m },
            { "OP-2025-0230", 2500m },
            { "OP-2025-0412", 1200m },
        };

        /// <summary>The regular installment of each loan, by operation.</summary>
        public Dictionary<string, decimal> LoanInstallments { get; } = new Dictionary<string, decimal>
        {
            { "OP-2024-0101", 85m },
            { "OP-2025-0230", 150m },
            { "OP-2025-0412", 110m },
        };

        public List<PaymentModeItem> PaymentModes { get; } = new List<PaymentModeItem>
        {
            new PaymentModeItem { PaymentMode_Code = "TRF", PaymentMode_Name = "Transferencia Bancaria", PaymentMode_RequiresBankingAccount = true },
            new PaymentModeItem { PaymentMode_Code = "AHO", PaymentMode_Name = "Depósito a Cuenta de Ahorros" },
        };

        /// <summary>The member's loan applications; the pending one is filled in by the app.</summary>
        public List<LoanApplicationItem> LoanApplications { get; } = new List<LoanApplicationItem>
        {
            new LoanApplicationItem { LOANA_LoanApplication_Id = 9001, LoanApplication_Status = "Pendiente" },
        };

        /// <summary>The credit rules; an application that does not comply gets the rule's evaluation (action 1 rejects, 2 warns).</summary>
        public List<(string Name, string Message, int Action, Func<LoanApplicationItem, DefAvailabilityInfo, bool> Complies)> CreditRules { get; } =
            new List<(string, string, int, Func<LoanApplicationItem, DefAvailabilityInfo, bool>)>
            {
                ("Monto máximo disponible", "El monto solicitado supera el disponible de la línea.", 1, (a, line) => a.Principal <= line.MaximumAmount),
                ("Desembolso neto", "Los rebajos superan el monto solicitado.", 1, (a, line) => a.DisbursmentNetAmount > 0),
                ("Refundición de créditos", "Los créditos refundidos se cancelan con el desembolso.", 2, (a, line) => a.LoanRefundAmount == 0),
            };

        /// <summary>The last evaluation of each application, by id.</summary>
        public Dictionary<long, List<LoanApplicationCreditRuleEvaluation>> LoanApplicationEvaluations { get; } = new Dictionary<long, List<LoanApplicationCreditRuleEvaluation>>();

        public List<PendingVoucherItem> PendingVouchers { get; } = new List<PendingVoucherItem>
        {
            new PendingVoucherItem { ReferenceId = "REC-1001", Description = "Electricidad CNFL", Amount = 45.50m },
            new PendingVoucherItem { ReferenceId = "REC-1002", Description = "Agua AyA", Amount = 18.25m },
            new PendingVoucherItem { ReferenceId = "REC-1003", Description = "Internet Hogar", Amount = 30.00m },
        };

        /// <summary>The loan that may pay service vouchers: monthly, up to the maximum amount and term.</summary>
        public DefAvailabilityInfo ServiceLoan { get; } = new DefAvailabilityInfo { LoanType_Name = "Crédito Pago de Servicios", MaximumAmount = 1000m };

        public int ServiceLoanMaximumTerm { get; set; } = 24;

        /// <summary>The loans that paid service vouchers.</summary>
        public List<LoanApplicationItem> ServicePaymentLoans { get; } = new List<LoanApplicationItem>();

        /// <summary>The member's pending application, or a new one.</summary>
        public CreateLoanApplicationAppResponse CreateLoanaApplication(CreateLoanApplicationAppRequest request)
        {
            var application = LoanApplications.FirstOrDefault(a => a.LoanApplication_Status == "Pendiente");
            if (application == null)
            {
                application = new LoanApplicationItem { LOANA_LoanApplication_Id = LoanApplications.Max(a => a.LOANA_LoanApplication_Id) + 1, LoanApplication_Status = "Pendiente" };
                LoanApplications.Add(application);
            }
            return Ok(new CreateLoanApplicationAppResponse
            {
                LOANA_LoanApplication = application,
                LOANA_DefAvailability = LoanAvailability,
                LoanAvaiableForRefund = LoansForRefund.Select(l => new LoanPaymentInformationItem { LoanOperation_AppId = l.LoanOperation_AppId, Loan_LoanType_Name = l.Loan_LoanType_Name, LoanOperation_Balance = LoanBalances.GetValueOrDefault(l.LoanOperation_AppId) }).ToList(),
            });
        }

        /// <summary>Works out the figures of the pending application for the amount and disbursement, and evaluates the credit rules.</summary>
        public LoanApplicationAppResponse EvaluateLoanApplicationCreditRules(LoanApplicationAppRequest request)
        {
            var application = LoanApplications.FirstOrDefault(a => a.LOANA_LoanApplication_Id == request.LOANA_LoanApplication_Id && a.LoanApplication_Status == "Pendiente");
            var bank = BankingAccounts.FirstOrDefault(b => b.PERS_BankingAccount_ID == request.PERS_BankingAccount_ID);
            if (application == null || request.Principal <= 0 || request.PERS_BankingAccount_ID != 0 && bank == null)
            {
                return Fail<LoanApplicationAppResponse>(application == null ? "La solicitud de crédito no existe o ya fue procesada." : request.Principal <= 0 ? "El monto solicitado es requerido." : "La cuenta bancaria no existe.");
            }
            application.Principal = request.Principal;
            application.AnticipatedInterestAmount = Math.Round(request.Principal * LoanAnnualRate / 24, 2);
            application.Charges = Math.Round(request.Principal * LoanChargesRate, 2);
            application.LoanRefundAmount = LoanApplicationRefunds.TryGetValue(application.LOANA_LoanApplication_Id, out var refunds) ? refunds.Sum(o => LoanBalances.GetValueOrDefault(o)) : 0;
            application.DisbursmentNetAmount = application.Principal - application.AnticipatedInterestAmount - application.Charges - application.LoanRefundAmount;
            application.Term = LoanTerm;
            application.Quota = Quota(application.Principal, LoanAnnualRate, LoanTerm);
            application.PaymentMode = PaymentModes.First(m => m.PaymentMode_RequiresBankingAccount == (bank != null));
            application.BankingAccount = bank;
            var evaluations = CreditRules.Where(r => !r.Complies(application, LoanAvailability)).Select(r => new LoanApplicationCreditRuleEvaluation
            {
                LoanApplicationCreditRuleEvaluation_Name = r.Name,
                LoanApplicationCreditRuleEvaluation_NonComplianceMessage = r.Message,
                LoanApplicationCreditRuleEvaluation_NonComplianceAction = r.Action,
            }).ToList();
            LoanApplicationEvaluations[application.LOANA_LoanApplication_Id] = evaluations;
            return Ok(new LoanApplicationAppResponse { CreditRuleEvaluations = evaluations, LOANA_LoanApplication = application });
        }

        public LoanApplicationPaymentModeAppResponse SaveLoanApplicationPaymentMode(LoanApplicationPaymentModeAppRequest request)
        {
            var application = LoanApplications.FirstOrDefault(a => a.LOANA_LoanApplication_Id == request.LOANA_LoanApplication_Id && a.LoanApplication_Status == "Pendiente");
            var mode = PaymentModes.FirstOrDefault(m => m.PaymentMode_Code == request.PaymentMode_Code);
            var bank = BankingAccounts.FirstOrDefault(b => b.PERS_BankingAccount_ID == request.PERS_BankingAccount_ID);
            if (application == null || mode == null)
            {
                return Fail<LoanApplicationPaymentModeAppResponse>(application == null ? "La solicitud de crédito no existe o ya fue procesada." : "La forma de desembolso no existe.");
            }
            if (mode.PaymentMode_RequiresBankingAccount && bank == null)
            {
                return Fail<LoanApplicationPaymentModeAppResponse>("La forma de desembolso requiere una cuenta bancaria.");
            }
            application.PaymentMode = mode;
            application.BankingAccount = mode.PaymentMode_RequiresBankingAccount ? bank : null;
            return Ok(new LoanApplicationPaymentModeAppResponse());
        }

        /// <summary>Approves an evaluated pending application that no rule rejects and whose payment mode is set.</summary>
        public LoanApplicationAppResponse ApproveLoanApplication(LoanApplicationAppRequest request)
        {
            var application = LoanApplications.FirstOrDefault(a => a.LOANA_LoanApplication_Id == request.LOANA_LoanApplication_Id && a.LoanApplication_Status == "Pendiente");
            if (application == null)
            {
                return Fail<LoanApplicationAppResponse>("La solicitud de crédito no existe o ya fue procesada.");
            }
            if (!LoanApplicationEvaluations.TryGetValue(application.LOANA_LoanApplication_Id, out var evaluations) || evaluations.Any(e => e.LoanApplicationCreditRuleEvaluation_NonComplianceAction == 1) || application.PaymentMode == null)
            {
                return Fail<LoanApplicationAppResponse>("La solicitud no cumple las reglas de crédito o no tiene forma de desembolso.");
            }
            application.LoanApplication_Status = "Aprobada";
            var response = Ok(new LoanApplicationAppResponse { LOANA_LoanApplication = application, CreditRuleEvaluations = evaluations });
            response.SessionTag.Message = $"Su solicitud de crédito N° {application.LOANA_LoanApplication_Id} fue aprobada: se desembolsan {application.DisbursmentNetAmount:N2} por {application.PaymentMode.PaymentMode_Name}.";
            return response;
        }

        public PublicServicePaymentAppResponse GetPendingVouchers(PublicServicePaymentAppRequest request)
        {
            return Ok(new PublicServicePaymentAppResponse
            {
                PendingVouchers = PendingVouchers.ToList(),
                LoanType_Name = ServiceLoan.LoanType_Name,
                LoanMaximumAvailableAmount = ServiceLoan.MaximumAmount,
                LoanMaximumTerm = ServiceLoanMaximumTerm,
                LoanTermPeriodicityName = "Mensual",
            });
        }

        /// <summary>The charges and monthly quota of the loan that pays the amount over the term.</summary>
        public PublicServicePaymentAppResponse CalculateLoanPayment(PublicServicePaymentAppRequest request)
        {
            var loan = ServiceLoanFor(request.Amount, request.LoanTermPeriodicity, out var error);
            return loan == null ? Fail<PublicServicePaymentAppResponse>(error)
                : Ok(new PublicServicePaymentAppResponse { TotalCharges = loan.Charges, LoanPaymentPeriodicity = loan.Quota });
        }

        /// <summary>Pays the pending vouchers named, for their total, from a savings account or with a service loan.</summary>
        public PublicServicePaymentAppResponse ProcessPayment(PublicServicePaymentAppRequest request)
        {
            var vouchers = (request.ReferenceIds ?? new List<string>()).Select(id => PendingVouchers.FirstOrDefault(v => v.ReferenceId == id)).ToList();
            if (vouchers.Count == 0 || vouchers.Contains(null) || vouchers.Sum(v => v.Amount) != request.Amount)
            {
                return Fail<PublicServicePaymentAppResponse>("Los recibos o el monto no corresponden a recibos pendientes.");
            }
            if (request.SAV_SavingsAccount_Id != null)
            {
                var account = SavingsAccounts.FirstOrDefault(a => a.SAV_SavingsAccount_Id == request.SAV_SavingsAccount_Id);
                if (account == null || account.SavingsAccount_AvailableBalance < request.Amount)
                {
                    return Fail<PublicServicePaymentAppResponse>(account == null ? "La cuenta de ahorros no existe." : "La cuenta de ahorros no tiene saldo disponible suficiente.");
                }
                Debit(account, request.Amount);
            }
            else
            {
                var loan = ServiceLoanFor(request.Amount, request.LoanTermPeriodicity, out var error);
                if (loan == null)
                {
                    return Fail<PublicServicePaymentAppResponse>(error);
                }
                ServicePaymentLoans.Add(loan);
            }
            vouchers.ForEach(v => PendingVouchers.Remove(v));
            var response = Ok(new PublicServicePaymentAppResponse { PendingVouchers = PendingVouchers.ToList() });
            response.SessionTag.Message = $"Se pagaron {vouchers.Count} recibos por {request.Amount:N2}.";
            return response;
        }

        public BaseAppResponse TransferSavingsAccountAmount(TransferAccountAppRequest request)
        {
            var missing = Missing<BaseAppResponse>(("Cuenta origen", request.FromSavingsAccount_Id), ("Cuenta destino", request.ToSavingsAccount_Id), ("Detalle", request.Detail));
            if (missing != null)
            {
                return missing;
            }
            var from = SavingsAccounts.FirstOrDefault(a => a.SAV_SavingsAccount_Id == request.FromSavingsAccount_Id);
            var to = SavingsAccounts.FirstOrDefault(a => a.SAV_SavingsAccount_Id == request.ToSavingsAccount_Id);
            var refusal = from == null || to == null ? "La cuenta de ahorros no existe."
                : from == to ? "Las cuentas de origen y destino deben ser distintas."
                : request.Amount <= 0 || request.Amount > from.SavingsAccount_AvailableBalance ? "El monto debe ser positivo y no superar el saldo disponible de la cuenta origen."
                : request.InterestAmount < 0 || request.InterestAmount > from.SavingsAccount_InterestBalance ? "El monto de interés supera el interés de la cuenta origen."
                : null;
            if (refusal != null)
            {
                return Fail<BaseAppResponse>(refusal);
            }
            Debit(from, request.Amount);
            from.SavingsAccount_InterestBalance -= request.InterestAmount;
            to.SavingsAccount_AvailableBalance += request.Amount;
            to.SavingsAccount_CapitalBalance += request.Amount;
            to.SavingsAccount_InterestBalance += request.InterestAmount;
            var response = Ok(new BaseAppResponse());
            response.SessionTag.Message = $"Traslado de {request.Amount:N2} de {from.SavingsAccount_Number} a {to.SavingsAccount_Number} realizado.";
            return response;
        }

        /// <summary>Takes the amount and its commission out of the account.</summary>
        public WithdrawalAccountAppResponse WithdrawalSavingsAccountAmountV2(WithdrawalAccountAppRequest request)
        {
            var account = SavingsAccounts.FirstOrDefault(a => a.SAV_SavingsAccount_Id == request.SAV_SavingsAccount_Id);
            var total = request.Amount + request.CommissionAmount;
            if (account == null || request.Amount <= 0 || request.CommissionAmount < 0 || total > account.SavingsAccount_AvailableBalance)
            {
                return Fail<WithdrawalAccountAppResponse>(account == null ? "La cuenta de ahorros no existe." : "El monto y la comisión deben ser positivos y no superar el saldo disponible.");
            }
            Debit(account, total);
            var response = Ok(new WithdrawalAccountAppResponse());
            response.SessionTag.Message = $"Retiro de {request.Amount:N2} de {account.SavingsAccount_Number} realizado.";
            return response;
        }

        /// <summary>The service loan for the amount (plus 2% charges) over the term, or null and why not.</summary>
        private LoanApplicationItem ServiceLoanFor(decimal amount, int term, out string error)
        {
            error = amount <= 0 || amount > ServiceLoan.MaximumAmount ? $"El monto debe estar entre 0 y {ServiceLoan.MaximumAmount:N2}."
                : term < 1 || term > ServiceLoanMaximumTerm ? $"El plazo debe estar entre 1 y {ServiceLoanMaximumTerm} meses." : null;
            if (error != null)
            {
                return null;
            }
            var charges = Math.Round(amount * 0.02m, 2);
            return new LoanApplicationItem { Principal = amount + charges, Charges = charges, Term = term, Quota = Quota(amount + charges, 0.24m, term) };
        }

        /// <summary>Takes the amount out of the account's available and capital balances.</summary>
        private static void Debit(SavingsAccountItem account, decimal amount)
        {
            account.SavingsAccount_AvailableBalance -= amount;
            account.SavingsAccount_CapitalBalance -= amount;
        }

        /// <summary>The fixed monthly quota that pays the principal at the annual rate over the months.</summary>
        private static decimal Quota(decimal principal, decimal annualRate, int months)
        {
            var rate = (double)annualRate / 12;
            return Math.Round(principal * (decimal)(rate / (1 - Math.Pow(1 + rate, -months))), 2);
        }
    }
}
