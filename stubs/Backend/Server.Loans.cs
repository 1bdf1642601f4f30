// Stand-in for the cooperative's back end: the menus by category (the LOAN menu of the loans home),
// the payment of a loan from a savings account and the loans a loan application may refund.
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;

namespace Backend
{
    public partial class Server
    {
        /// <summary>The menus by category; an entry blocked by its schedule carries the note the member sees.</summary>
        public Dictionary<string, MenuCategoryItem> MenuCategories { get; } = new Dictionary<string, MenuCategoryItem>
        {
            {
                "LOAN", new MenuCategoryItem
                {
                    Title = "Préstamos", PageName = "LOAN", ERP_MenuItem_Status = 1,
                    MenuItems = new List<MenuCategoryItem>
                    {
                        new MenuCategoryItem { Title = "Mis Préstamos", PageName = "VIEWLOANS", ERP_MenuItem_Order = 1, ERP_MenuItem_Status = 1 },
                        new MenuCategoryItem { Title = "Solicitar Crédito", PageName = "CREATELOANA", ERP_MenuItem_Order = 2, ERP_MenuItem_Status = 1, ERP_MenuItem_TokenRequired = 1, ERP_MenuItem_IsNewIndicator = 1 },
                        new MenuCategoryItem { Title = "Calculadora de Crédito", PageName = "LOANCALC", ERP_MenuItem_Order = 3, ERP_MenuItem_Status = 1 },
                        new MenuCategoryItem { Title = "Pagar Préstamo", PageName = "LOANPAY", ERP_MenuItem_Order = 4, ERP_MenuItem_Status = 1, ERP_MenuItem_TokenRequired = 1, IsDisabledBySchedule = true, ERP_MenuItem_Obs = "Los pagos se reciben de 6:00 a 22:00." },
                    },
                }
            },
        };

        /// <summary>The member's loans that a loan application may refund (consolidate).</summary>
        public List<LoanPaymentInformationItem> LoansForRefund { get; } = new List<LoanPaymentInformationItem>
        {
            new LoanPaymentInformationItem { LoanOperation_AppId = "OP-2024-0101", Loan_LoanType_Name = "Crédito Personal" },
            new LoanPaymentInformationItem { LoanOperation_AppId = "OP-2025-0230", Loan_LoanType_Name = "Crédito Vivienda" },
            new LoanPaymentInformationItem { LoanOperation_AppId = "OP-2025-0412", Loan_LoanType_Name = "Crédito Vehículo" },
        };

        /// <summary>The operations each loan application refunds, by application id.</summary>
        public Dictionary<long, List<string>> LoanApplicationRefunds { get; } = new Dictionary<long, List<string>>();

        public MenuAppCategoriesResponse GetMenuCategoryItems(MenuAppRequest request)
        {
            return request.Category != null && MenuCategories.TryGetValue(request.Category, out var category)
                ? Ok(new MenuAppCategoriesResponse { Category = category })
                : Fail<MenuAppCategoriesResponse>("La categoría de menú no existe.");
        }

        /// <summary>The loan operations by action; a payment takes the installment, and the additional amount when asked, from the savings account and lowers what is owed.</summary>
        public LoansAppResponse LoanOperationActions(LoanTransactionAppRequest request)
        {
            if (request.Action != LoanAction.ProcessLoanPayment)
            {
                return Fail<LoansAppResponse>("Acción no válida.");
            }
            var missing = Missing<LoansAppResponse>(("Operación", request.LoanOperation_AppId), ("Cuenta", request.SAV_SavingsAccount_Id), ("Descripción", request.Description));
            if (missing != null)
            {
                return missing;
            }
            // The regular installment is always paid; the amount only on top of it when an additional amortization is asked.
            var account = SavingsAccounts.FirstOrDefault(a => a.SAV_SavingsAccount_Id == request.SAV_SavingsAccount_Id);
            var total = LoanInstallments.GetValueOrDefault(request.LoanOperation_AppId) + (request.IsAdditionalAmortizationAmount ? request.Amount : 0);
            var refusal = !LoanBalances.TryGetValue(request.LoanOperation_AppId, out var balance) ? "La operación de crédito no existe."
                : account == null ? "La cuenta de ahorros no existe."
                : request.IsAdditionalAmortizationAmount && request.Amount <= 0 || total > account.SavingsAccount_AvailableBalance ? "El monto debe ser positivo y no superar el saldo disponible de la cuenta."
                : null;
            if (refusal != null)
            {
                return Fail<LoansAppResponse>(refusal);
            }
            Debit(account, total);
            LoanBalances[request.LoanOperation_AppId] = balance - total;
            var response = Ok(new LoansAppResponse());
            response.SessionTag.Message = $"Pago de {total:N2} a la operación {request.LoanOperation_AppId} realizado.";
            return response;
        }

        public BaseAppResponse UpdateLoanaRefund(UpdateLoanPaymentAppRequest request)
        {
            if (request.LOANA_LoanApplication_Id == 0)
            {
                return Fail<BaseAppResponse>("La solicitud de crédito es requerida.");
            }
            var operations = (request.LoanPaymentList ?? new List<LoanPaymentInformationItem>()).Select(l => l.LoanOperation_AppId).ToList();
            if (operations.Count == 0 || operations.Any(o => LoansForRefund.All(l => l.LoanOperation_AppId != o)))
            {
                return Fail<BaseAppResponse>("Debe indicar operaciones existentes para refundir.");
            }
            LoanApplicationRefunds[request.LOANA_LoanApplication_Id] = operations;
            return Ok(new BaseAppResponse());
        }
    }
}
