using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.Services;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The figures of a savings withdrawal before the member confirms it.
    /// </summary>
    public class WithdrawalSavingsAccountsConfirmationViewModel : BaseViewModel<SavingsTransferCalculations>
    {
        private readonly IApiDataService _ApiDataService;
        private SavingsTransferCalculations _Calculations;

        public WithdrawalSavingsAccountsConfirmationViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Confirmar Retiro";
            CancelTapCommand = new Command(async () => await NavService.GoBack());
        }

        public Command ConfirmTapCommand { get; set; }
        public Command CancelTapCommand { get; }

        public SavingsTransferCalculations Calculations { get => _Calculations; set { _Calculations = value; OnPropertyChanged(); } }

        public override Task Init(SavingsTransferCalculations parameter)
        {
            Calculations = parameter;
            return Task.CompletedTask;
        }
    }
}
