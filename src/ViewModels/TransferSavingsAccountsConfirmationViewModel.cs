/*
 * Shows a prepared savings transfer and, when the member confirms, sends it to the back end. The
 * form passes the figures in through Init, and ConfirmAsync then guards against double taps, calls
 * ProcessAsync and shows the answer. On success it goes back and makes the previous transfer form
 * reload its accounts, so that form shows the new balances.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The figures of a savings transfer before the member confirms it.
    /// </summary>
    public class TransferSavingsAccountsConfirmationViewModel : BaseViewModel<SavingsTransferCalculations>
    {
        /// <summary>
        /// The API service is protected so that a derived class overriding ProcessAsync can make
        /// its own call.
        /// </summary>
        protected readonly IApiDataService _ApiDataService;
        private SavingsTransferCalculations _Calculations;

        public TransferSavingsAccountsConfirmationViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Confirmar Transferencia";
            // Cancel only navigates back. Nothing has been sent yet, so nothing needs undoing.
            CancelTapCommand = new Command(async () => await NavService.GoBack());
            ConfirmTapCommand = new Command(async () => await ConfirmAsync());
        }

        public Command ConfirmTapCommand { get; }
        public Command CancelTapCommand { get; }

        public SavingsTransferCalculations Calculations { get => _Calculations; set { _Calculations = value; OnPropertyChanged(); } }

        /// <summary>
        /// Init must run before ConfirmAsync. ProcessAsync reads Calculations and both selected
        /// accounts without null checks.
        /// </summary>
        public override Task Init(SavingsTransferCalculations parameter)
        {
            Calculations = parameter;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Moves the money and shows the answer; once done, it goes back to the form, which loads
        /// the accounts again.
        /// </summary>
        private async Task ConfirmAsync()
        {
            // The busy flag stops a second tap from starting a second transfer while the first
            // call is still pending.
            if (IsBusy)
                return;
            IsBusy = true;
            var answer = await ProcessAsync();
            // The flag is cleared before the message is awaited, so the page is no longer busy
            // while the answer is on screen.
            IsBusy = false;
            await ShowMessageAsync(answer, true);
            // A null answer, from a missing response, counts as failure: the page stays put and
            // the form is not reloaded.
            if (answer?.IsSuccessFull == true)
            {
                // The order matters here. The page goes back first, then looks up the previous
                // form view model and calls Init on it, which fetches the accounts again and
                // reselects them by id.
                await NavService.GoBack();
                var form = NavService.GetPreviousViewModelModal<TransferSavingsAccountsViewModel>();
                if (form != null)
                    await form.Init();
            }
        }

        /// <summary>
        /// Sends the operation to the back end and returns its answer.
        /// </summary>
        protected virtual async Task<BaseCallInfo> ProcessAsync()
        {
            // The ids, amounts and detail are copied from the figures the form built. The balances
            // computed there are not sent.
            var response = await _ApiDataService.TransferSavingsAccountAmount(new TransferAccountAppRequest
            {
                FromSavingsAccount_Id = Calculations.FromSavingSelected.SAV_SavingsAccount_Id,
                ToSavingsAccount_Id = Calculations.ToSavingSelected.SAV_SavingsAccount_Id,
                Amount = Calculations.TransactionAmount,
                InterestAmount = Calculations.InterestAmountTransaction,
                Detail = Calculations.TransferDetail
            });
            // Returns the session tag, or null when the service gave no response.
            return response?.SessionTag;
        }
    }
}
