using Acr.UserDialogs;
using drarolix.DataBase;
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

        public LoanaApplicationRequestViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Solicitud de Crédito";
            BankingAccountSelectionTapCommand = new Command(async () => await BankingAccountSelectionAsync());
            LoanRefundSelectionTapCommand = new Command(async () => await NavService.NavigateModalTo<LoanRefundSelectionViewModel, LoanRefundSelectionBase>(
                new LoanRefundSelectionBase { LOANA_LoanApplicationId = LOANA_LoanApplicationId, Items = LoanAvailableForRefund.ToList() }));
            CancelLoanApplicationTapCommand = new Command(async () => await NavService.GoBack());

            // The selection modals send their choice back to this view model.
            MessagingCenter.Subscribe<LoanaApplicationRequestViewModel, BankingAccountItem>(this, "BankingAccountSelection", (sender, obj) => BankingAccountSelected = obj, this);
            MessagingCenter.Subscribe<LoanaApplicationRequestViewModel, ObservableCollection<LoanPaymentInformationItem>>(this, "LoanRefundSelection", (sender, list) => LoanRefundList = list, this);
        }

        public Command BankingAccountSelectionTapCommand { get; }
        public Command LoanRefundSelectionTapCommand { get; }
        public Command EvaluateLoanApplicationTapCommand { get; set; }
        public Command CancelLoanApplicationTapCommand { get; }

        public long LOANA_LoanApplicationId { get; set; }

        /// <summary>
        /// The member's loans that this application may refund.
        /// </summary>
        public List<LoanPaymentInformationItem> LoanAvailableForRefund { get; set; } = new List<LoanPaymentInformationItem>();

        public decimal Principal { get => _Principal; set { _Principal = value; OnPropertyChanged(); } }
        public BankingAccountItem BankingAccountSelected { get => _BankingAccountSelected; set { _BankingAccountSelected = value; OnPropertyChanged(); } }
        public ObservableCollection<LoanPaymentInformationItem> LoanRefundList { get => _LoanRefundList; set { _LoanRefundList = value; OnPropertyChanged(); } }
        public decimal LoanRefundAmount { get => _LoanRefundAmount; set { _LoanRefundAmount = value; OnPropertyChanged(); } }
        public List<LoanApplicationCreditRuleEvaluation> CreditRuleEvaluations { get => _CreditRuleEvaluations; set { _CreditRuleEvaluations = value; OnPropertyChanged(); } }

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
