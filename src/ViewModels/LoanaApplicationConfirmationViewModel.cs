/*
 * Shows the figures of a loan application that LoanaApplicationRequestViewModel has just
 * evaluated, and lets the member save its payment mode and approve it. Init copies each figure
 * from the CreateLoanApplicationAppResponse it receives into bindable properties and keeps the
 * application id in a private field. The save command then calls the API twice in a fixed order:
 * the payment mode first, and the approval only after that succeeds. It then reports the last
 * answer received. Cancel only goes back, with no API call.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Helpers.Validations;
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The figures of a loan application before it is saved and approved.
    /// </summary>
    public class LoanaApplicationConfirmationViewModel : BaseViewModel<CreateLoanApplicationAppResponse>
    {
        /// <summary>
        /// Set only by Init. Both API requests in SaveAsync identify the application by this id, so
        /// the save command must not run before Init.
        /// </summary>
        private long _LoanApplicationId;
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
            SaveLoanApplicationTapCommand = new Command(async () => await SaveAsync());
            CancelLoanApplicationTapCommand = new Command(async () => await NavService.GoBack());
        }

        public Command SaveLoanApplicationTapCommand { get; }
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

        /// <summary>
        /// parameter.LOANA_LoanApplication must not be null, since its id is read without a check;
        /// PaymentMode and BankingAccount may be null.
        /// </summary>
        public override Task Init(CreateLoanApplicationAppResponse parameter)
        {
            var application = parameter.LOANA_LoanApplication;
            _LoanApplicationId = application.LOANA_LoanApplication_Id;
            DefAvailability = parameter.LOANA_DefAvailability;
            Principal = application.Principal;
            AnticipatedInterestAmount = application.AnticipatedInterestAmount;
            LoanRefundAmount = application.LoanRefundAmount;
            Charges = application.Charges;
            DisbursmentNetAmount = application.DisbursmentNetAmount;
            Term.Value = application.Term;
            Quota.Value = application.Quota;
            PaymentModeSelected = application.PaymentMode;
            BankingAccountSelected = application.BankingAccount;
            // A null payment mode counts as not needing an account, so the section stays hidden;
            // only an explicit true shows it.
            IsBankingAccountSectionVisible = application.PaymentMode?.PaymentMode_RequiresBankingAccount == true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Saves the payment mode of the application, then approves it; the answer is shown.
        /// </summary>
        private async Task SaveAsync()
        {
            // A second tap while the two calls are still running is ignored, rather than saving or
            // approving twice.
            if (IsBusy)
                return;
            IsBusy = true;
            // With no account selected the account id is sent as 0, and a null payment mode sends
            // a null code.
            IResponse response = await _ApiDataService.SaveLoanApplicationPaymentMode(new LoanApplicationPaymentModeAppRequest
            {
                LOANA_LoanApplication_Id = _LoanApplicationId,
                PaymentMode_Code = PaymentModeSelected?.PaymentMode_Code,
                PERS_BankingAccount_ID = BankingAccountSelected?.PERS_BankingAccount_ID ?? 0
            });
            // Approval runs only after the payment mode was saved. On a failed or null save
            // response the approval is skipped, and the save response is what gets shown. On
            // success the approval response replaces it, so the message reflects the second call.
            if (response?.SessionTag?.IsSuccessFull == true)
                response = await _ApiDataService.ApproveLoanApplication(new LoanApplicationAppRequest { LOANA_LoanApplication_Id = _LoanApplicationId });
            // The flag is cleared before the message is awaited, so the guard above no longer
            // holds while the message is displayed.
            IsBusy = false;
            // A null response passes a null SessionTag through as it is.
            await ShowMessageAsync(response?.SessionTag, true);
        }
    }
}
