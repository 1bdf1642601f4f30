// Stand-in for the cooperative's back end: the member's banking accounts, savings account types
// and accounts, countries, agreement coupons and beneficiaries.
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using Fenvaza.ERP.Services.APP.Models.App.Enums;

namespace Backend
{
    public partial class Server
    {
        /// <summary>The banks by the code an IBAN carries in its 6th to 8th characters (CRkk0bbb...).</summary>
        public Dictionary<string, string> FinancialInstitutions { get; } = new Dictionary<string, string>
        {
            { "151", "Banco Nacional" },
            { "152", "Banco de Costa Rica" },
            { "161", "Banco Popular" },
        };

        public List<BankingAccountItem> BankingAccounts { get; } = new List<BankingAccountItem>
        {
            new BankingAccountItem { PERS_BankingAccount_ID = 1, BankingAccount_Number = "CR05015100010026284066", BankingAccount_Description = "Planilla", BankingAccount_TrfAccountType = "A", BankingAccount_DefaultAccount = 1, BankingAccount_CustomerDisplayAccount = "Banco Nacional - 4066", FinancialInstitution_Name = "Banco Nacional" },
            new BankingAccountItem { PERS_BankingAccount_ID = 2, BankingAccount_Number = "CR21015201001034567890", BankingAccount_Description = "Gastos", BankingAccount_TrfAccountType = "C", BankingAccount_DefaultAccount = 0, BankingAccount_CustomerDisplayAccount = "Banco de Costa Rica - 7890", FinancialInstitution_Name = "Banco de Costa Rica" },
        };

        public List<SavingAccountTypeItem> SavingsAccountTypes { get; } = new List<SavingAccountTypeItem>
        {
            new SavingAccountTypeItem { SAV_SavingsAccountType_Id = 1, SavingsAccountType_Active = 1, SavingsOnlineServiceDefinition_AllowLoanPaymentWithSavings = 1 },
            new SavingAccountTypeItem { SAV_SavingsAccountType_Id = 2, SavingsAccountType_Active = 1, SavingsOnlineServiceDefinition_AllowLoanPaymentWithSavings = 0 },
            new SavingAccountTypeItem { SAV_SavingsAccountType_Id = 3, SavingsAccountType_Active = 0, SavingsOnlineServiceDefinition_AllowLoanPaymentWithSavings = 1 },
        };

        public List<SavingsAccountItem> SavingsAccounts { get; } = new List<SavingsAccountItem>
        {
            new SavingsAccountItem { SAV_SavingsAccount_Id = 501, SAV_SavingsAccountType_Id = 1, SavingsAccount_Number = "AV-0501", SavingsAccount_AvailableBalance = 250.00m, SavingsAccount_CapitalBalance = 300.00m, SavingsAccount_InterestBalance = 4.10m },
            new SavingsAccountItem { SAV_SavingsAccount_Id = 502, SAV_SavingsAccountType_Id = 1, SavingsAccount_Number = "AV-0502", SavingsAccount_AvailableBalance = 1200.00m, SavingsAccount_CapitalBalance = 1200.00m, SavingsAccount_InterestBalance = 15.75m },
            new SavingsAccountItem { SAV_SavingsAccount_Id = 503, SAV_SavingsAccountType_Id = 2, SavingsAccount_Number = "NAV-0503", SavingsAccount_AvailableBalance = 80.00m, SavingsAccount_CapitalBalance = 80.00m },
            new SavingsAccountItem { SAV_SavingsAccount_Id = 504, SAV_SavingsAccountType_Id = 3, SavingsAccount_Number = "EXT-0504", SavingsAccount_AvailableBalance = 40.00m, SavingsAccount_CapitalBalance = 40.00m },
        };

        public List<CountryItem> Countries { get; } = new List<CountryItem>
        {
            new CountryItem { SYS_Country_Id = 1, Country_Code = "CR", Country_Name = "Costa Rica" },
            new CountryItem { SYS_Country_Id = 2, Country_Code = "PA", Country_Name = "Panamá" },
            new CountryItem { SYS_Country_Id = 3, Country_Code = "NI", Country_Name = "Nicaragua" },
            new CountryItem { SYS_Country_Id = 4, Country_Code = "CO", Country_Name = "Colombia" },
        };

        /// <summary>The agreements with their coupons, by agreement category.</summary>
        public Dictionary<int, List<CommercialAgreement>> AgreementsByCategory { get; } = new Dictionary<int, List<CommercialAgreement>>
        {
            {
                1, new List<CommercialAgreement>
                {
                    new CommercialAgreement
                    {
                        DRAROLIX_CommercialAgreement_Id = 10, CommercialAgreement_Name = "Óptica Visión Clara", CommercialAgreement_WhatsAppNumber = "50670001111", CommercialAgreement_ContactPhoneNumber = "22223333", CommercialAgreement_Email = "ventas@vision.example",
                        Coupons = new List<CommercialAgreementCoupon>
                        {
                            new CommercialAgreementCoupon { DRAROLIX_CommercialAgreementCoupon_Id = 101, DRAROLIX_CommercialAgreement_Id = 10, CommercialAgreementCoupon_Name = "Lentes graduados", CommercialAgreementCoupon_Detail = "Aros y lentes con descuento", CommercialAgreementCoupon_TemsAndConditions = "Presentar carné de asociado.", CommercialAgreementCoupon_Limitations = "Un cupón por asociado al mes.", CommercialAgreementCoupon_DiscountPercentage = 20 },
                            new CommercialAgreementCoupon { DRAROLIX_CommercialAgreementCoupon_Id = 102, DRAROLIX_CommercialAgreement_Id = 10, CommercialAgreementCoupon_Name = "Examen de la vista", CommercialAgreementCoupon_Detail = "Consulta optométrica gratuita", CommercialAgreementCoupon_TemsAndConditions = "Con cita previa.", CommercialAgreementCoupon_Limitations = "Solo lunes a viernes." },
                        },
                    },
                    new CommercialAgreement
                    {
                        DRAROLIX_CommercialAgreement_Id = 11, CommercialAgreement_Name = "Clínica Dental Sonrisa", CommercialAgreement_ContactPhoneNumber = "24445555",
                        Coupons = new List<CommercialAgreementCoupon>
                        {
                            new CommercialAgreementCoupon { DRAROLIX_CommercialAgreementCoupon_Id = 111, DRAROLIX_CommercialAgreement_Id = 11, CommercialAgreementCoupon_Name = "Limpieza dental", CommercialAgreementCoupon_Detail = "Profilaxis completa", CommercialAgreementCoupon_TemsAndConditions = "Pago en efectivo o tarjeta.", CommercialAgreementCoupon_Limitations = "No acumulable.", CommercialAgreementCoupon_DiscountPercentage = 15 },
                        },
                    },
                }
            },
        };

        public List<LOVData> RelationshipTypes { get; } = new List<LOVData>
        {
            new LOVData { DATA_ListValues_Id = 31, ListValues_Name = "HIJO(A)" },
            new LOVData { DATA_ListValues_Id = 32, ListValues_Name = "CÓNYUGE" },
            new LOVData { DATA_ListValues_Id = 33, ListValues_Name = "MADRE/PADRE" },
        };

        public List<CUST_BeneficiaryType> BeneficiaryTypes { get; } = new List<CUST_BeneficiaryType>
        {
            new CUST_BeneficiaryType { CUST_BeneficiaryType_Id = 1, BeneficiaryType_Name = "PÓLIZA DE VIDA" },
            new CUST_BeneficiaryType { CUST_BeneficiaryType_Id = 2, BeneficiaryType_Name = "AHORROS" },
        };

        public List<CUST_Beneficiary> Beneficiaries { get; } = new List<CUST_Beneficiary>
        {
            new CUST_Beneficiary { CUST_Beneficiary_Id = 1, CUST_Customer_Id = 1001, CUST_BeneficiaryType_Id = 2, Beneficiary_Relationship = 31, Person_FullName = "Andrés Rojas Mora", Person_IdNumber = "118880777", Person_PhoneNumber = "88001122", Beneficiary_Percentaje = 60, Beneficiary_Active = 1, RowVersionId = new byte[] { 1 } },
            new CUST_Beneficiary { CUST_Beneficiary_Id = 2, CUST_Customer_Id = 1001, CUST_BeneficiaryType_Id = 1, Beneficiary_Relationship = 32, Person_FullName = "Luis Mora Vargas", Person_IdNumber = "109990555", Beneficiary_Percentaje = 40, Beneficiary_Active = 1, RowVersionId = new byte[] { 1 } },
        };

        public BankingAccountAppResponse LoadBankingAccounts(BankingAccountAppRequest request)
        {
            return Ok(new BankingAccountAppResponse { BankingAccountList = BankingAccounts.ToList() });
        }

        /// <summary>RecordType 1 creates the account, 2 updates the one with the id; the bank comes from the IBAN.</summary>
        public BankingAccountAppResponse CreateUpdateBankingAccount(BankingAccountAppRequest request)
        {
            var missing = Missing<BankingAccountAppResponse>(("Número de cuenta", request.BankingAccount_Number), ("Descripción", request.BankingAccount_Description), ("Tipo de cuenta", request.BankingAccount_TrfAccountType));
            if (missing != null)
            {
                return missing;
            }
            var number = request.BankingAccount_Number.Trim().ToUpperInvariant();
            if (number.Length < 8 || !FinancialInstitutions.TryGetValue(number.Substring(5, 3), out var institution))
            {
                return Fail<BankingAccountAppResponse>("La cuenta no corresponde a una entidad financiera registrada.");
            }
            var account = request.RecordType == 1 ? new BankingAccountItem { PERS_BankingAccount_ID = BankingAccounts.Select(a => a.PERS_BankingAccount_ID).DefaultIfEmpty().Max() + 1 }
                : BankingAccounts.FirstOrDefault(a => request.RecordType == 2 && a.PERS_BankingAccount_ID == request.PERS_BankingAccount_ID);
            if (account == null)
            {
                return Fail<BankingAccountAppResponse>("La cuenta bancaria no existe.");
            }
            if (BankingAccounts.Any(a => a != account && a.BankingAccount_Number == number))
            {
                return Fail<BankingAccountAppResponse>("La cuenta bancaria ya está registrada.");
            }
            if (request.BankingAccount_DefaultAccount == 1)
            {
                BankingAccounts.ForEach(a => a.BankingAccount_DefaultAccount = 0);
            }
            account.BankingAccount_Number = number;
            account.BankingAccount_Description = request.BankingAccount_Description;
            account.BankingAccount_TrfAccountType = request.BankingAccount_TrfAccountType;
            account.BankingAccount_DefaultAccount = request.BankingAccount_DefaultAccount;
            account.FinancialInstitution_Name = institution;
            account.BankingAccount_CustomerDisplayAccount = $"{institution} - {number.Substring(number.Length - 4)}";
            if (request.RecordType == 1)
            {
                BankingAccounts.Add(account);
            }
            return Ok(new BankingAccountAppResponse { BankingAccountList = BankingAccounts.ToList() });
        }

        public SavingsAccountTypeAppResponse GetSavingsAccountTypeList(BaseRequest request)
        {
            return Ok(new SavingsAccountTypeAppResponse { ItemList = SavingsAccountTypes.ToList() });
        }

        public SavingsAccountAppResponse GetCustomerSavings(BaseRequest request)
        {
            return Ok(new SavingsAccountAppResponse { Savings = SavingsAccounts.ToList() });
        }

        /// <summary>The coupons of the agreements of the category whose id the request carries.</summary>
        public CommercialAgreementAppResponse GetCommercialAgreementCoupons(BaseRequest request)
        {
            return AgreementsByCategory.TryGetValue(request.ID, out var agreements)
                ? Ok(new CommercialAgreementAppResponse { Agreements = agreements.ToList() })
                : Fail<CommercialAgreementAppResponse>("La categoría de convenios no existe.");
        }

        public CustomerBeneficiaryAppResponse CustomerBeneficiaries(CustomerBeneficiaryAppRequest request)
        {
            switch (request.Action)
            {
                case BeneficiaryAction.GetBeneficiaryList:
                    return Ok(new CustomerBeneficiaryAppResponse { Data = Beneficiaries.Where(b => b.CUST_Customer_Id == Caller.CustomerId).ToList() });
                case BeneficiaryAction.GetBeneficiaryInformation:
                    return Ok(new CustomerBeneficiaryAppResponse { BeneficiaryTypes = BeneficiaryTypes.ToList(), RelationshipTypes = RelationshipTypes.ToList() });
                case BeneficiaryAction.CreateBeneficiary:
                case BeneficiaryAction.UpdateBeneficiary:
                    return SaveBeneficiary(request.Action == BeneficiaryAction.CreateBeneficiary, request.Data ?? new CUST_Beneficiary());
                default:
                    return Fail<CustomerBeneficiaryAppResponse>("Acción no válida.");
            }
        }

        /// <summary>Creates or updates a beneficiary; an update must carry the row version it was read with.</summary>
        private CustomerBeneficiaryAppResponse SaveBeneficiary(bool create, CUST_Beneficiary data)
        {
            var missing = Missing<CustomerBeneficiaryAppResponse>(("Nombre", data.Person_FullName), ("Cédula", data.Person_IdNumber),
                ("Relación", data.Beneficiary_Relationship ?? 0), ("Tipo de beneficiario", data.CUST_BeneficiaryType_Id ?? 0));
            if (missing != null)
            {
                return missing;
            }
            if (RelationshipTypes.All(r => r.DATA_ListValues_Id != data.Beneficiary_Relationship) || BeneficiaryTypes.All(t => t.CUST_BeneficiaryType_Id != data.CUST_BeneficiaryType_Id))
            {
                return Fail<CustomerBeneficiaryAppResponse>("La relación o el tipo de beneficiario no existe.");
            }
            var old = Beneficiaries.FirstOrDefault(b => !create && b.CUST_Beneficiary_Id == data.CUST_Beneficiary_Id && b.CUST_Customer_Id == Caller.CustomerId);
            if (!create && old == null)
            {
                return Fail<CustomerBeneficiaryAppResponse>("El beneficiario no existe.");
            }
            if (old != null && !(old.RowVersionId ?? new byte[0]).SequenceEqual(data.RowVersionId ?? new byte[0]))
            {
                return Fail<CustomerBeneficiaryAppResponse>("El beneficiario fue modificado por otro usuario; vuelva a cargarlo.");
            }
            data.CUST_Beneficiary_Id = create ? Beneficiaries.Select(b => b.CUST_Beneficiary_Id ?? 0).DefaultIfEmpty().Max() + 1 : old.CUST_Beneficiary_Id;
            data.RowVersionId = new[] { (byte)((old?.RowVersionId?.FirstOrDefault() ?? 0) + 1) };
            Beneficiaries.Remove(old);
            Beneficiaries.Add(data);
            return Ok(new CustomerBeneficiaryAppResponse { Info = data });
        }
    }
}
