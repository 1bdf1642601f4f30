using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Helpers.Validations;
using drarolix.Models.Base;
using drarolix.Services;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The figures of a loan application before it is saved and approved.
    /// </summary>
    public class LoanaApplicationConfirmationViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        private DefAvailabilityInfo _DefAvailability;
        private decimal _Principal;
        private decimal _AnticipatedInterestAmount;
        private decimal _LoanRefundAmount;
        private decimal _Charges;
        private decimal _DisbursmentNetAmount;
        private PaymentModeItem _PaymentModeSelected;
        private BankingAccountItem _BankingAccountSelected;
        private bool _IsBankingAccountSectionVisible;
        private string _ProcessButtonName = "Procesar";

        public LoanaApplicationConfirmationViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Confirmación";
            CancelLoanApplicationTapCommand = new Command(async () => await NavService.GoBack());
        }

        public Command SaveLoanApplicationTapCommand { get; set; }
        public Command CancelLoanApplicationTapCommand { get; }

        public DefAvailabilityInfo DefAvailability { get => _DefAvailability; set { _DefAvailability = value; OnPropertyChanged(); } }
        public decimal Principal { get => _Principal; set { _Principal = value; OnPropertyChanged(); } }
        public decimal AnticipatedInterestAmount { get => _AnticipatedInterestAmount; set { _AnticipatedInterestAmount = value; OnPropertyChanged(); } }
        public decimal LoanRefundAmount { get => _LoanRefundAmount; set { _LoanRefundAmount = value; OnPropertyChanged(); } }
        public decimal Charges { get => _Charges; set { _Charges = value; OnPropertyChanged(); } }
        public decimal DisbursmentNetAmount { get => _DisbursmentNetAmount; set { _DisbursmentNetAmount = value; OnPropertyChanged(); } }
        public ValidatableObject<int> Term { get; } = new ValidatableObject<int>();
        public ValidatableObject<decimal> Quota { get; } = new ValidatableObject<decimal>();
        public PaymentModeItem PaymentModeSelected { get => _PaymentModeSelected; set { _PaymentModeSelected = value; OnPropertyChanged(); } }
        public BankingAccountItem BankingAccountSelected { get => _BankingAccountSelected; set { _BankingAccountSelected = value; OnPropertyChanged(); } }
        public bool IsBankingAccountSectionVisible { get => _IsBankingAccountSectionVisible; set { _IsBankingAccountSectionVisible = value; OnPropertyChanged(); } }
        public string ProcessButtonName { get => _ProcessButtonName; set { _ProcessButtonName = value; OnPropertyChanged(); } }
    }
}
