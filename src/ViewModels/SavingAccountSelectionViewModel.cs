/*
 * Lets the member pick one savings account from a list handed in by the opening screen, with a
 * search box that narrows the list. Init stores both the full list and the shown copy, plus which
 * screen asked. A tap sends the account back to that screen through MessagingCenter and then
 * closes; cancel closes without sending.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.Controls;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Services;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// Modal list for picking one savings account; the chosen account is sent with message
    /// "SavingSelection" to the screen that opened the modal, chosen by ProcessToReturn.
    /// </summary>
    public class SavingAccountSelectionViewModel : BaseViewModel<SavingSelectionTypeBase>
    {
        private ObservableCollection<SavingsAccountItem> _SavingsAccounts = new ObservableCollection<SavingsAccountItem>();
        /// <summary>
        /// The full list from Init. Searches always filter this list, not the currently shown one,
        /// so clearing or shortening the filter brings entries back.
        /// </summary>
        private List<SavingsAccountItem> _OriginalList = new List<SavingsAccountItem>();

        public SavingAccountSelectionViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            TapCommand = new Command<SavingsAccountItem>(async obj => await TapCommandAsync(obj));
            // A null or empty filter shows everything. Otherwise the match is a case-sensitive
            // substring test on the account number, with a missing number treated as empty. For
            // filter 34, account 001234 is kept and 005678 is dropped.
            SearchCommand = new Command<string>(filter => SavingsAccounts = new ObservableCollection<SavingsAccountItem>(
                _OriginalList.Where(x => string.IsNullOrEmpty(filter) || (x.SavingsAccount_Number ?? "").Contains(filter))));
            CancelCommand = new Command(async () => await CloseAsync());
        }

        public Command TapCommand { get; }
        public Command SearchCommand { get; }
        public Command CancelCommand { get; }

        public SavingModalSelectionType ProcessToReturn { get; set; }

        public ObservableCollection<SavingsAccountItem> SavingsAccounts
        {
            get => _SavingsAccounts;
            set
            {
                _SavingsAccounts = value;
                OnPropertyChanged(nameof(SavingsAccounts));
            }
        }

        private async Task TapCommandAsync(SavingsAccountItem obj)
        {
            // A ProcessToReturn value outside these four cases sends nothing, but the modal still
            // closes.
            switch (ProcessToReturn)
            {
                case SavingModalSelectionType.Transfer:
                    SendToOpener<TransferSavingsAccountsViewModel>(obj);
                    break;
                case SavingModalSelectionType.Withdrawal:
                    SendToOpener<WithdrawalSavingsAccountsViewModel>(obj);
                    break;
                case SavingModalSelectionType.LoanPayment:
                    SendToOpener<LoanPaymentViewModel>(obj);
                    break;
                case SavingModalSelectionType.ServiceFavoriteMultiplePayment:
                    SendToOpener<ServiceMultiplePaymentFavoritePaymentViewModel>(obj);
                    break;
            }
            await CloseAsync();
        }

        /// <summary>
        /// Closes the modal and the clear layer that the opening page pushed under it.
        /// </summary>
        private async Task CloseAsync()
        {
            await NavService.GoBackModal();
            // The modal is closed first. The popup is then popped only when the top one is a
            // ClosePopupControl, so an unrelated popup is left in place.
            if (PopupNavigation.Instance.PopupStack.LastOrDefault() is ClosePopupControl)
                await PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// The opener is the modal under this one, or else the page on top of the navigation stack.
        /// </summary>
        private void SendToOpener<TOpener>(SavingsAccountItem obj) where TOpener : class
        {
            // The opener instance is used as the sender, which matches the source filter its
            // subscription uses. If neither lookup finds a TOpener, the account is dropped without
            // a message.
            var opener = NavService.GetPreviousViewModelModal<TOpener>(true) ?? NavService.GetPreviousViewModelModal<TOpener>(false);
            if (opener != null)
                MessagingCenter.Send(opener, "SavingSelection", obj);
        }

        public override Task Init(SavingSelectionTypeBase parameter)
        {
            // A null item list becomes empty, so the search and the shown list never see null.
            _OriginalList = parameter.Items ?? new List<SavingsAccountItem>();
            SavingsAccounts = new ObservableCollection<SavingsAccountItem>(_OriginalList);
            ProcessToReturn = parameter.ProcessType;
            return Task.CompletedTask;
        }
    }
}
