/*
 * Loads the member's pending service vouchers and pays all of them at once, for their summed
 * amount, from a savings account or with a loan. Init fetches the vouchers, the loan limits and
 * the member's savings accounts. The account is chosen in SavingAccountSelectionViewModel, which
 * sends it back on the SavingSelection subscription. For a loan, the member enters a term, checked
 * against the maximum, and calculates the quota. A later term change resets the quota to 0, and a
 * loan payment needs a positive quota. After a successful payment Init reloads what is still
 * pending.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Helpers.Validations;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Collections.Generic;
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
        /// <summary>
        /// The savings accounts from Init. The selection modal gets a copy, and Init re-picks the
        /// selected account from this list.
        /// </summary>
        private List<SavingsAccountItem> _Savings = new List<SavingsAccountItem>();

        public ServiceMultiplePaymentFavoritePaymentViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Pago de Servicios";
            CancelTapCommand = new Command(async () => await NavService.GoBack());
            ValidateTermCommand = new Command(() => LoanTermPeriodicity.Validate());
            // A new list is handed over, so the modal cannot change _Savings. The
            // ServiceFavoriteMultiplePayment type makes the modal send its choice back to this
            // view model.
            FromSavingSelectionCommand = new Command(async () => await NavService.NavigateModalTo<SavingAccountSelectionViewModel, SavingSelectionTypeBase>(
                new SavingSelectionTypeBase { Items = new List<SavingsAccountItem>(_Savings), ProcessType = SavingModalSelectionType.ServiceFavoriteMultiplePayment }));
            CalculateLoanMonthlyPaymentCommand = new Command(async () => await CalculateLoanPaymentAsync());
            ProcessPaymentTapCommand = new Command(async () => await ProcessPaymentAsync());
            // Checked only when paying from savings, through FromSelectedAccountID.Validate in
            // ProcessPaymentAsync.
            FromSelectedAccountID.Validations.Add(new IsNotNullOrEmptyRule<int?> { ValidationMessage = "Cuenta Requerida" });
            // A quota holds for the term it was calculated for; another term needs it calculated again.
            LoanTermPeriodicity.PropertyChanged += (sender, e) =>
            {
                // Only changes of Value count. Entering 12, calculating, then entering 18 sets the
                // quota to 0 until it is calculated again.
                if (e.PropertyName == nameof(LoanTermPeriodicity.Value))
                    LoanPaymentPeriodicity = 0;
            };
            // With this as the source filter, only messages sent with this instance as sender
            // reach the handler, as SavingAccountSelectionViewModel sends them.
            MessagingCenter.Subscribe<ServiceMultiplePaymentFavoritePaymentViewModel, SavingsAccountItem>(this, "SavingSelection", (sender, obj) => FromSavingSelected = obj, this);
        }

        public Command ProcessPaymentTapCommand { get; }
        public Command CancelTapCommand { get; }
        public Command FromSavingSelectionCommand { get; }
        public Command CalculateLoanMonthlyPaymentCommand { get; }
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
                // HasPendingVouchers depends on the list, so its change is raised together with
                // the list's.
                OnPropertyChanged(nameof(HasPendingVouchers));
            }
        }

        public bool HasPendingVouchers => ItemsList != null && ItemsList.Count > 0;

        public ValidatableObject<decimal> Amount { get; } = new ValidatableObject<decimal>();
        public ValidatableObject<int?> FromSelectedAccountID { get; } = new ValidatableObject<int?>();
        public ValidatableObject<int> LoanTermPeriodicity { get; } = new ValidatableObject<int>();

        public bool IsSavChecked { get => _IsSavChecked; set { _IsSavChecked = value; OnPropertyChanged(); } }
        public bool IsLoanChecked { get => _IsLoanChecked; set { _IsLoanChecked = value; OnPropertyChanged(); } }
        public SavingsAccountItem FromSavingSelected
        {
            get => _FromSavingSelected;
            set
            {
                _FromSavingSelected = value;
                // Choosing an account also fills the validated id and shows the account's
                // available balance; null clears both, to null and 0.
                FromSelectedAccountID.Value = value?.SAV_SavingsAccount_Id;
                CapitalBalanceAmount = value?.SavingsAccount_AvailableBalance ?? 0;
                OnPropertyChanged();
            }
        }
        public decimal CapitalBalanceAmount { get => _CapitalBalanceAmount; set { _CapitalBalanceAmount = value; OnPropertyChanged(); } }
        public string LOANTypeName { get => _LOANTypeName; set { _LOANTypeName = value; OnPropertyChanged(); } }
        public decimal LoanMaximumAvailableAmount { get => _LoanMaximumAvailableAmount; set { _LoanMaximumAvailableAmount = value; OnPropertyChanged(); } }
        public double LoanHeightRequest { get => _LoanHeightRequest; set { _LoanHeightRequest = value; OnPropertyChanged(); } }
        public string TermPeriodicityLabel { get => _TermPeriodicityLabel; set { _TermPeriodicityLabel = value; OnPropertyChanged(); } }
        public bool TermPeriodicityLabel_isValid { get => _TermPeriodicityLabel_isValid; set { _TermPeriodicityLabel_isValid = value; OnPropertyChanged(); } }
        public string LoanTermPeriodicityName { get => _LoanTermPeriodicityName; set { _LoanTermPeriodicityName = value; OnPropertyChanged(); } }
        public decimal TotalCharges { get => _TotalCharges; set { _TotalCharges = value; OnPropertyChanged(); } }
        public decimal LoanPaymentPeriodicity { get => _LoanPaymentPeriodicity; set { _LoanPaymentPeriodicity = value; OnPropertyChanged(); } }

        /// <summary>
        /// Runs both when the screen opens and after a successful payment, so each step here
        /// replaces earlier state rather than adding to it.
        /// </summary>
        public override async Task Init()
        {
            IsBusy = true;
            var response = await _ApiDataService.GetPendingVouchers(new PublicServicePaymentAppRequest());
            IsBusy = false;
            if (response?.SessionTag?.IsSuccessFull != true)
            {
                // On failure nothing else loads, including the savings accounts.
                await ShowMessageAsync(response?.SessionTag);
                return;
            }
            ItemsList = new ObservableCollection<PendingVoucherItem>(response.PendingVouchers ?? Enumerable.Empty<PendingVoucherItem>());
            // The payment covers all vouchers together; vouchers of 150 and 250 give an amount of
            // 400.
            Amount.Value = ItemsList.Sum(x => x.Amount);
            LOANTypeName = response.LoanType_Name;
            LoanMaximumAvailableAmount = response.LoanMaximumAvailableAmount;
            TermPeriodicityLabel = $"Plazo ({response.LoanTermPeriodicityName}, máximo {response.LoanMaximumTerm})";
            LoanTermPeriodicityName = "Calcular Cuota";
            // Clearing first keeps a re-run of Init from stacking a second range rule. With a
            // maximum term of 24, terms 1 to 24 pass, and 0 or 25 fail.
            LoanTermPeriodicity.Validations.Clear();
            LoanTermPeriodicity.Validations.Add(new IsValidRangeRule<int> { MinValue = 1, MaxValue = response.LoanMaximumTerm, ValidationMessage = $"El plazo debe estar entre 1 y {response.LoanMaximumTerm}" });
            var savings = await _ApiDataService.GetCustomerSavings(new BaseRequest());
            // The savings call's result is used without a success check; a null response or list
            // yields no accounts.
            _Savings = savings?.Savings ?? new List<SavingsAccountItem>();
            // Re-picks the currently selected account by id from the fresh list, which refreshes
            // its balance after a payment. When no account matches, the selection and the balance
            // are cleared.
            FromSavingSelected = _Savings.FirstOrDefault(x => x.SAV_SavingsAccount_Id == FromSavingSelected?.SAV_SavingsAccount_Id);
        }

        private async Task CalculateLoanPaymentAsync()
        {
            // An invalid term stops here before any call, and a tap while busy is ignored.
            if (IsBusy || !LoanTermPeriodicity.Validate())
                return;
            IsBusy = true;
            // The quota is requested for the total voucher amount and the entered term.
            var response = await _ApiDataService.CalculateLoanPayment(new PublicServicePaymentAppRequest { Amount = Amount.Value, LoanTermPeriodicity = LoanTermPeriodicity.Value });
            IsBusy = false;
            if (response?.SessionTag?.IsSuccessFull != true)
            {
                await ShowMessageAsync(response?.SessionTag);
                return;
            }
            TotalCharges = response.TotalCharges;
            // This assignment does not trigger the reset handler, which watches only the term's
            // Value.
            LoanPaymentPeriodicity = response.LoanPaymentPeriodicity;
        }

        /// <summary>
        /// Pays the vouchers from the chosen savings account, or with the loan whose quota was
        /// calculated; on success the vouchers are loaded again.
        /// </summary>
        private async Task ProcessPaymentAsync()
        {
            // With no vouchers there is nothing to pay, and the command does nothing.
            if (IsBusy || !HasPendingVouchers)
                return;
            string message = null;
            // Checks run in order. No payment source chosen gives an alert. A savings payment with
            // an invalid account returns without an alert. A loan payment needs a valid term and a
            // calculated quota. With both boxes checked, the loan check runs only after the
            // account passes.
            if (!IsSavChecked && !IsLoanChecked)
                message = "Seleccione la forma de pago.";
            else if (IsSavChecked && !FromSelectedAccountID.Validate())
                return;
            else if (IsLoanChecked && (!LoanTermPeriodicity.Validate() || LoanPaymentPeriodicity <= 0))
                message = "Calcule la cuota del crédito para el plazo indicado.";
            if (message != null)
            {
                await Dialogs.AlertAsync(message, "Atención", "Aceptar");
                return;
            }
            IsBusy = true;
            // Every listed voucher is paid in one request. The account id goes only with savings
            // and the term only with a loan; otherwise they are null and 0.
            var response = await _ApiDataService.ProcessPayment(new PublicServicePaymentAppRequest
            {
                ReferenceIds = ItemsList.Select(x => x.ReferenceId).ToList(),
                Amount = Amount.Value,
                SAV_SavingsAccount_Id = IsSavChecked ? FromSelectedAccountID.Value : null,
                LoanTermPeriodicity = IsLoanChecked ? LoanTermPeriodicity.Value : 0
            });
            IsBusy = false;
            // The result is shown before the reload, so the message appears first even on success.
            await ShowMessageAsync(response?.SessionTag, true);
            // The reload replaces the vouchers and the amount with what is still pending.
            if (response?.SessionTag?.IsSuccessFull == true)
                await Init();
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
