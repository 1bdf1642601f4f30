/*
 * Shows a list of banking accounts in a modal page and hands the tapped one back to the page that
 * opened it. Init(parameter) supplies the accounts and a process type. The displayed collection is
 * a copy, while the original list is kept so searches can filter it. A tap sends the item through
 * MessagingCenter, under the message name BankingAccountSelection, to a view model chosen by the
 * process type, then closes the modal. Cancel only closes it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.Models.Base;
using drarolix.Models.Response;
using drarolix.Services;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class BankingAccountSelectionViewModel : BaseViewModel<BankingAccountSelectionBase>
    {
        private readonly IApiDataService _ApiDataService;
        /// <summary>
        /// Search replaces this collection instead of changing it in place, so the setter's
        /// notification is what refreshes the bound list.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<BankingAccountItem> _BankingAccounts;
        /// <summary>
        /// The same list object as parameter.Items. Nothing here modifies it, so each search starts
        /// again from the full set.
        /// </summary>
        private List<BankingAccountItem> _OriginalList;
        public Command SearchCommand { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<BankingAccountItem> BankingAccounts
        {
            get => _BankingAccounts;
            set
            {
                _BankingAccounts = value;
                OnPropertyChanged(nameof(BankingAccounts));
            }
        }

        public Command TapCommand { get; set; }

        public Command CancelCommand { get; set; }

        /// <summary>
        /// Set from the parameter in Init and read on each tap to choose which view model receives
        /// the selection.
        /// </summary>
        public BankingAccountModalSelectionType ProcessToReturn { get; set; }

        public BankingAccountSelectionViewModel(INavService navService,
            IApiDataService apiDataService,
            IAnalyticsService analyticsService,
            IUserDialogs dialogs,
            DataBase.IPathService dbPathService,
            AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            _BankingAccounts = new System.Collections.ObjectModel.ObservableCollection<BankingAccountItem>();
            TapCommand = new Command<BankingAccountItem>(async (BankingAccountItem obj) =>
            {
                await TapCommandAsync(obj);
            });
            SearchCommand = new Command<string>(async (string filter) =>
            {
                await SearchCommandAsync(filter);
            });
            CancelCommand = new Command(async () =>
            {
                await CancelCommandAsync();
            });
        }

        private async Task CancelCommandAsync()
        {
            await NavService.GoBackModal();
        }

        /// <summary>
        /// Filters the full list kept from Init, not the currently shown list, so widening the
        /// filter brings items back. Contains is case-sensitive and needs a non-null number and
        /// institution name; a missing filter shows the whole list.
        /// </summary>
        private async Task SearchCommandAsync(string filter)
        {
            // An empty filter is contained in every string, so every item with a non-null number
            // and institution name matches.
            filter = filter ?? string.Empty;
            var filteredResult = _OriginalList.Where(x=>x.BankingAccount_Number.Contains(filter) || x.FinancialInstitution_Name.Contains(filter));
            BankingAccounts = new System.Collections.ObjectModel.ObservableCollection<BankingAccountItem>(filteredResult);
        }

        private async Task TapCommandAsync(BankingAccountItem obj)
        {
            // Each case looks up the previous modal view model of the expected type and sends the
            // item with that object as the message sender. A process type with no case sends
            // nothing, but the modal still closes.
            switch (ProcessToReturn)
            {
                case BankingAccountModalSelectionType.Withdrawal:
                    MessagingCenter.Send<WithdrawalSavingsAccountsViewModel, BankingAccountItem>(NavService.GetPreviousViewModelModal<WithdrawalSavingsAccountsViewModel>(true), "BankingAccountSelection", obj);
                    break;
                case BankingAccountModalSelectionType.LoanaRequest:
                    MessagingCenter.Send<LoanaApplicationRequestViewModel, BankingAccountItem>(NavService.GetPreviousViewModelModal<LoanaApplicationRequestViewModel>(false), "BankingAccountSelection", obj);
                    break;
                case BankingAccountModalSelectionType.LoanPayment:
                    MessagingCenter.Send<WithdrawalSavingsAccountsViewModel, BankingAccountItem>(NavService.GetPreviousViewModelModal<WithdrawalSavingsAccountsViewModel>(true), "BankingAccountSelection", obj);
                    break;
                case BankingAccountModalSelectionType.GiftCardRedeem:
                    MessagingCenter.Send<RedeemGiftCardViewModel, BankingAccountItem>(NavService.GetPreviousViewModelModal<RedeemGiftCardViewModel>(false), "BankingAccountSelection", obj);
                    break;
            }

            // MessagingCenter.Send runs its subscribers synchronously, so any receiver has the
            // account before the modal is dismissed.
            await NavService.GoBackModal();
        }

        /// <summary>
        /// Does nothing, because the accounts arrive only through the parameter overload.
        /// </summary>
        public override async Task Init()
        {

        }
        /// <summary>
        /// Needs a non-null parameter with Items set. The list shown first is unfiltered.
        /// </summary>
        public override async Task Init(BankingAccountSelectionBase parameter)
        {
            BankingAccounts = new System.Collections.ObjectModel.ObservableCollection<BankingAccountItem>(parameter.Items);
            _OriginalList = parameter.Items;
            ProcessToReturn = parameter.ProcessType;
        }
    }
}
