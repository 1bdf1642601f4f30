/*
 * Loads the user's banking accounts from the API each time Init runs and exposes them for a list
 * page. Its commands open the edition page, either for a tapped account or for a new one.
 * LoadBankingAccounts clears the current list, requests the accounts inside a loading dialog, and
 * on success swaps in a new collection. On failure or an exception it shows the session message
 * and leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class BankingAccountsViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        private System.Collections.ObjectModel.ObservableCollection<BankingAccountItem> _BankingAccounts;
        /// <summary>
        /// Passes the tapped account to BankingAccountEditionViewModel, whose Init copies its
        /// values and switches to Mode 2.
        /// </summary>
        public ICommand EditCommand => new Command<BankingAccountItem>(async e => await LoadDetailAsync(e));
        /// <summary>
        /// A null item is what the edition view model's Init treats as a new account, which keeps
        /// Mode 1.
        /// </summary>
        public ICommand AddCommand => new Command(async () => await LoadDetailAsync(null));

        public BankingAccountsViewModel(INavService navService,
            IApiDataService apiDataService,
            IAnalyticsService analyticsService,
            IUserDialogs dialogs,
            DataBase.IPathService dbPathService,
            AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            _BankingAccounts = new System.Collections.ObjectModel.ObservableCollection<BankingAccountItem>();
        }
        public System.Collections.ObjectModel.ObservableCollection<BankingAccountItem> BankingAccounts
        {
            get => _BankingAccounts;
            set
            {
                _BankingAccounts = value;
                OnPropertyChanged(nameof(BankingAccounts));
            }
        }
        public override async Task Init()
        {
            await LoadBankingAccounts();
        }

        private async Task LoadBankingAccounts()
        {
            // A reload requested while one is already running is dropped, not queued.
            if (IsBusy) return;
            IsBusy = true;
            // Cleared before the call, so a failed load leaves an empty list instead of stale
            // accounts.
            _BankingAccounts.Clear();
            BankingAccountAppRequest request = null;
            BankingAccountAppResponse response = null;
            try
            {
                using (Dialogs.Loading("Cargando..."))
                {
                    AnalyticsService.TrackEvent("Cargando Cuentas", new Dictionary<string, string>
                    {
                        { "Method", "ViewModel.LoadBankingAccounts()" }
                    });
                    // The request is sent with no fields set.
                    request = new BankingAccountAppRequest();
                    response = await _ApiDataService.LoadBankingAccounts(request);
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string>
                {
                    { "Method", "ViewModel.LoadInvoicesAsync()" }
                });
            }
            finally
            {
                IsBusy = false;
            }

            if (response?.SessionTag?.IsSuccessFull == true)
            {
                // A new collection is assigned through the property so the setter raises the
                // change for the bound list.
                BankingAccounts = new System.Collections.ObjectModel.ObservableCollection<BankingAccountItem>(response.BankingAccountList);
            }
            else
            {
                await ShowMessageAsync(response?.SessionTag, false);
            }
        }

        private async Task LoadDetailAsync(BankingAccountItem item)
        {
            await NavService.NavigateTo<BankingAccountEditionViewModel, BankingAccountItem>(item);
        }
    }
}
