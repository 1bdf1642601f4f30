using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Helpers.Validations;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// Pays the member's pending service vouchers from a savings account or with a loan.
    /// </summary>
    public class ServiceMultiplePaymentFavoritePaymentViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        private ObservableCollection<PendingVoucherItem> _ItemsList = new ObservableCollection<PendingVoucherItem>();
        private bool _IsSavChecked;
        private bool _IsLoanChecked;
        private SavingsAccountItem _FromSavingSelected;
        private decimal _CapitalBalanceAmount;
        private string _LOANTypeName;
        private decimal _LoanMaximumAvailableAmount;
        private double _LoanHeightRequest = -1;
        private string _TermPeriodicityLabel;
        private bool _TermPeriodicityLabel_isValid = true;
        private string _LoanTermPeriodicityName;
        private decimal _TotalCharges;
        private decimal _LoanPaymentPeriodicity;

        public ServiceMultiplePaymentFavoritePaymentViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Pago de Servicios";
            CancelTapCommand = new Command(async () => await NavService.GoBack());
            ValidateTermCommand = new Command(() => LoanTermPeriodicity.Validate());
        }

        public Command ProcessPaymentTapCommand { get; set; }
        public Command CancelTapCommand { get; }
        public Command FromSavingSelectionCommand { get; set; }
        public Command CalculateLoanMonthlyPaymentCommand { get; set; }
        public Command ValidateTermCommand { get; }
        public Command SubmitFavoritePaymentCommand { get; set; }
        public Command DeleteLoanPaymentCommand { get; set; }
        public Command SubmitLoanAdditionalDrawdownPaymentCommand { get; set; }
        public Command SubmitPauseFavoritePaymentCommand { get; set; }
        public Command SubmitSPNPPaymentCommand { get; set; }

        public ObservableCollection<PendingVoucherItem> ItemsList
        {
            get => _ItemsList;
            set
            {
                _ItemsList = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasPendingVouchers));
            }
        }

        public bool HasPendingVouchers => ItemsList != null && ItemsList.Count > 0;

        public ValidatableObject<decimal> Amount { get; } = new ValidatableObject<decimal>();
        public ValidatableObject<int?> FromSelectedAccountID { get; } = new ValidatableObject<int?>();
        public ValidatableObject<int> LoanTermPeriodicity { get; } = new ValidatableObject<int>();

        public bool IsSavChecked { get => _IsSavChecked; set { _IsSavChecked = value; OnPropertyChanged(); } }
        public bool IsLoanChecked { get => _IsLoanChecked; set { _IsLoanChecked = value; OnPropertyChanged(); } }
        public SavingsAccountItem FromSavingSelected { get => _FromSavingSelected; set { _FromSavingSelected = value; OnPropertyChanged(); } }
        public decimal CapitalBalanceAmount { get => _CapitalBalanceAmount; set { _CapitalBalanceAmount = value; OnPropertyChanged(); } }
        public string LOANTypeName { get => _LOANTypeName; set { _LOANTypeName = value; OnPropertyChanged(); } }
        public decimal LoanMaximumAvailableAmount { get => _LoanMaximumAvailableAmount; set { _LoanMaximumAvailableAmount = value; OnPropertyChanged(); } }
        public double LoanHeightRequest { get => _LoanHeightRequest; set { _LoanHeightRequest = value; OnPropertyChanged(); } }
        public string TermPeriodicityLabel { get => _TermPeriodicityLabel; set { _TermPeriodicityLabel = value; OnPropertyChanged(); } }
        public bool TermPeriodicityLabel_isValid { get => _TermPeriodicityLabel_isValid; set { _TermPeriodicityLabel_isValid = value; OnPropertyChanged(); } }
        public string LoanTermPeriodicityName { get => _LoanTermPeriodicityName; set { _LoanTermPeriodicityName = value; OnPropertyChanged(); } }
        public decimal TotalCharges { get => _TotalCharges; set { _TotalCharges = value; OnPropertyChanged(); } }
        public decimal LoanPaymentPeriodicity { get => _LoanPaymentPeriodicity; set { _LoanPaymentPeriodicity = value; OnPropertyChanged(); } }

        public override async Task Init()
        {
            IsBusy = true;
            var response = await _ApiDataService.GetPendingVouchers(new PublicServicePaymentAppRequest());
            IsBusy = false;
            if (response?.SessionTag?.IsSuccessFull != true)
            {
                await ShowMessageAsync(response?.SessionTag);
                return;
            }
            ItemsList = new ObservableCollection<PendingVoucherItem>(response.PendingVouchers ?? Enumerable.Empty<PendingVoucherItem>());
            Amount.Value = ItemsList.Sum(x => x.Amount);
        }

        /// <summary>
        /// The quota of the loan that pays the vouchers, for the term entered.
        /// </summary>
        public void LOANCalculateMonthlyPaymentDue() => CalculateLoanMonthlyPaymentCommand?.Execute(null);

        /// <summary>
        /// Shows the vouchers block again from the current list.
        /// </summary>
        public void RedrawGenericMultiplePaymentsBlock() => OnPropertyChanged(nameof(ItemsList));
    }
}
