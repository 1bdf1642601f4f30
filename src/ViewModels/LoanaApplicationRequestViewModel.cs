/*
 * Drives the first step of a loan request. Init asks the API to create an empty application and
 * keeps the response, whose id and refundable loans the rest of the screen uses. The member picks
 * a banking account and the loans to refund in modal screens; those modals send the choice back
 * through MessagingCenter, and the subscriptions here copy it into BankingAccountSelected and
 * LoanRefundList. The evaluate command sends the principal and account for credit rule evaluation
 * and shows the results. Unless one of them blocks, it passes the same creation response, now
 * holding the evaluated application, on to LoanaApplicationConfirmationViewModel.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// A loan application being requested: the amount, the banking account and the loans to refund
    /// that the selection modals send back, and the credit rule evaluations.
    /// </summary>
    public class LoanaApplicationRequestViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        private decimal _Principal;
        private BankingAccountItem _BankingAccountSelected;
        private ObservableCollection<LoanPaymentInformationItem> _LoanRefundList = new ObservableCollection<LoanPaymentInformationItem>();
        private decimal _LoanRefundAmount;
        private List<LoanApplicationCreditRuleEvaluation> _CreditRuleEvaluations;
        /// <summary>
        /// The response from Init. It stays null until a successful creation, which keeps
        /// EvaluateAsync from doing anything, and it is later reused as the parameter of the
        /// confirmation screen.
        /// </summary>
        private CreateLoanApplicationAppResponse _Application;

        public LoanaApplicationRequestViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Solicitud de Crédito";
            BankingAccountSelectionTapCommand = new Command(async () => await BankingAccountSelectionAsync());
            // The modal gets a new list made with ToList, so adding or removing entries there
            // leaves LoanAvailableForRefund intact, though the items themselves are shared.
            LoanRefundSelectionTapCommand = new Command(async () => await NavService.NavigateModalTo<LoanRefundSelectionViewModel, LoanRefundSelectionBase>(
                new LoanRefundSelectionBase { LOANA_LoanApplicationId = LOANA_LoanApplicationId, Items = LoanAvailableForRefund.ToList() }));
            EvaluateLoanApplicationTapCommand = new Command(async () => await EvaluateAsync());
            CancelLoanApplicationTapCommand = new Command(async () => await NavService.GoBack());

            // The selection modals send their choice back to this view model.
            MessagingCenter.Subscribe<LoanaApplicationRequestViewModel, BankingAccountItem>(this, "BankingAccountSelection", (sender, obj) => BankingAccountSelected = obj, this);
            // Passing this as the source means only messages sent with this same instance as
            // sender are delivered, so the modal must look up this view model and send with it.
            MessagingCenter.Subscribe<LoanaApplicationRequestViewModel, ObservableCollection<LoanPaymentInformationItem>>(this, "LoanRefundSelection", (sender, list) => LoanRefundList = list, this);
        }

        public Command BankingAccountSelectionTapCommand { get; }
        public Command LoanRefundSelectionTapCommand { get; }
        public Command EvaluateLoanApplicationTapCommand { get; }
        public Command CancelLoanApplicationTapCommand { get; }

        public long LOANA_LoanApplicationId { get; set; }

        /// <summary>
        /// The member's loans that this application may refund.
        /// </summary>
        public List<LoanPaymentInformationItem> LoanAvailableForRefund { get; set; } = new List<LoanPaymentInformationItem>();

        public decimal Principal { get => _Principal; set { _Principal = value; OnPropertyChanged(); } }
        public BankingAccountItem BankingAccountSelected { get => _BankingAccountSelected; set { _BankingAccountSelected = value; OnPropertyChanged(); } }
        public ObservableCollection<LoanPaymentInformationItem> LoanRefundList
        {
            get => _LoanRefundList;
            set
            {
                _LoanRefundList = value;
                // The refund amount is recomputed on each assignment as the sum of the balances of
                // checked loans only. For balances 300 checked, 200 unchecked and 100 checked it
                // becomes 400. Assigning null throws here.
                LoanRefundAmount = value.Where(x => x.IsChecked).Sum(x => x.LoanOperation_Balance);
                OnPropertyChanged();
            }
        }

        public decimal LoanRefundAmount { get => _LoanRefundAmount; set { _LoanRefundAmount = value; OnPropertyChanged(); } }
        public List<LoanApplicationCreditRuleEvaluation> CreditRuleEvaluations { get => _CreditRuleEvaluations; set { _CreditRuleEvaluations = value; OnPropertyChanged(); } }

        /// <summary>
        /// Creates the loan application this request fills in.
        /// </summary>
        public override async Task Init()
        {
            IsBusy = true;
            _Application = await _ApiDataService.CreateLoanaApplication(new CreateLoanApplicationAppRequest());
            IsBusy = false;
            // On a failed or null response the message is shown, and the id and refundable loans
            // keep their defaults, 0 and an empty list.
            if (_Application?.SessionTag?.IsSuccessFull != true)
            {
                await ShowMessageAsync(_Application?.SessionTag);
                return;
            }
            LOANA_LoanApplicationId = _Application.LOANA_LoanApplication.LOANA_LoanApplication_Id;
            // A null list from the API is replaced by an empty one, so the refund selection
            // command never calls ToList on null.
            LoanAvailableForRefund = _Application.LoanAvaiableForRefund ?? new List<LoanPaymentInformationItem>();
        }

        /// <summary>
        /// Evaluates the credit rules for the amount and banking account; the rules not met are
        /// listed, and without one that rejects the application the confirmation opens.
        /// </summary>
        private async Task EvaluateAsync()
        {
            // Without a created application there is nothing to evaluate, so the command silently
            // does nothing.
            if (IsBusy || _Application == null)
                return;
            // Zero or negative amounts are stopped locally with an alert, before any API call.
            if (Principal <= 0)
            {
                await Dialogs.AlertAsync("Indique el monto solicitado.", "Atención", "Aceptar");
                return;
            }
            IsBusy = true;
            // The refund selection is not part of this request. Only the id, the principal and the
            // account are sent, with account id 0 when none is chosen.
            var response = await _ApiDataService.EvaluateLoanApplicationCreditRules(new LoanApplicationAppRequest
            {
                LOANA_LoanApplication_Id = LOANA_LoanApplicationId,
                Principal = Principal,
                PERS_BankingAccount_ID = BankingAccountSelected?.PERS_BankingAccount_ID ?? 0
            });
            IsBusy = false;
            if (response?.SessionTag?.IsSuccessFull != true)
            {
                await ShowMessageAsync(response?.SessionTag);
                return;
            }
            // A null list becomes empty, so the check below and the bound list never see null.
            CreditRuleEvaluations = response.CreditRuleEvaluations ?? new List<LoanApplicationCreditRuleEvaluation>();
            // An evaluation whose NonComplianceAction equals 1 ends the step here: the evaluations
            // stay on screen and no navigation happens. Evaluations with other values are shown
            // too, but do not block.
            if (CreditRuleEvaluations.Any(x => x.LoanApplicationCreditRuleEvaluation_NonComplianceAction == 1))
                return;
            // The evaluated application replaces the one from creation inside the kept response.
            // The confirmation screen's Init therefore reads the evaluated figures, together with
            // the DefAvailability that came with creation.
            _Application.LOANA_LoanApplication = response.LOANA_LoanApplication;
            await NavService.NavigateTo<LoanaApplicationConfirmationViewModel, CreateLoanApplicationAppResponse>(_Application);
        }

        /// <summary>
        /// Loads the member's banking accounts and opens the selection modal with them. The modal
        /// is told the loan request is the caller, and the chosen account comes back through the
        /// BankingAccountSelection subscription.
        /// </summary>
        private async Task BankingAccountSelectionAsync()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            var response = await _ApiDataService.LoadBankingAccounts(new BankingAccountAppRequest());
            IsBusy = false;
            if (response?.SessionTag?.IsSuccessFull != true)
            {
                await ShowMessageAsync(response?.SessionTag);
                return;
            }
            await NavService.NavigateModalTo<BankingAccountSelectionViewModel, BankingAccountSelectionBase>(
                new BankingAccountSelectionBase { Items = response.BankingAccountList, ProcessType = BankingAccountModalSelectionType.LoanaRequest });
        }
    }
}
