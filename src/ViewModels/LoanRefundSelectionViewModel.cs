/*
 * Shows a modal list of loan payment items for the user to check for consolidation, built from the
 * items and application id passed to Init. A search narrows the shown list without touching the
 * full list kept in _OriginalList. The update command requires at least one checked item in the
 * full list and sends the checked ones with the application id to UpdateLoanaRefund. Only on
 * success does it send the full list to the previous modal view model through MessagingCenter and
 * close; failures show the server message and keep the screen open.
 */
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class LoanRefundSelectionViewModel : BaseViewModel<LoanRefundSelectionBase>
    {
        private readonly IApiDataService _ApiDataService;

        public LoanRefundSelectionViewModel(INavService navService, IApiDataService apiDataService,
            IAnalyticsService analyticsService, Acr.UserDialogs.IUserDialogs dialogs, DataBase.IPathService dbPathService, Models.Base.AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;

            _LoanRefundList = new ObservableCollection<LoanPaymentInformationItem>();

            UpdateCommand = new Command(async () => await UpdateCommandAsync());
            SearchCommand = new Command<string>(async (string filter) => await SearchCommandAsync(filter));
            CancelCommand = new Command(async () => await CancelCommandAsync());
        }

        public Command SearchCommand { get; set; }


        /// <summary>
        /// Sent with the update request; set only from the Init parameter.
        /// </summary>
        public long LOANA_LoanApplicationId { get; set; }

        private ObservableCollection<LoanPaymentInformationItem> _LoanRefundList;

        public ObservableCollection<LoanPaymentInformationItem> LoanRefundList
        {
            get { return _LoanRefundList; }
            set
            {
                _LoanRefundList = value;
                OnPropertyChanged(nameof(LoanRefundList));
            }
        }

        public Command UpdateCommand { get; set; }

        public Command CancelCommand { get; set; }

        #region Command Action

        private async Task CancelCommandAsync()
        {
            await NavService.GoBackModal();
        }

        /// <summary>
        /// Full list from the Init parameter; search and update read it, so both need
        /// Init(parameter) to have run first.
        /// </summary>
        List<LoanPaymentInformationItem> _OriginalList;

        private async Task SearchCommandAsync(string filter)
        {
            // The match is case-sensitive; a missing filter shows the whole list. A null id or name
            // on an item throws here.
            filter = filter ?? string.Empty;
            var filtered = _OriginalList.Where(x => x.LoanOperation_AppId.Contains(filter) || x.Loan_LoanType_Name.Contains(filter));
            // A new collection replaces the shown one, and the setter raises the change for the
            // bound list.
            LoanRefundList = new ObservableCollection<LoanPaymentInformationItem>(filtered);
        }

        private async Task UpdateCommandAsync()
        {

            // Returns false when busy, when nothing is checked or when the call fails; in each
            // case this screen stays open.
            if (await UpdateLoanaRefundSelection())
            {
                // The whole list is sent back, checked and unchecked items alike, whatever the
                // search shows; the receiver reads IsChecked.
                MessagingCenter.Send<LoanaApplicationRequestViewModel, ObservableCollection<LoanPaymentInformationItem>>(NavService.GetPreviousViewModelModal<LoanaApplicationRequestViewModel>(), "LoanRefundSelection", new ObservableCollection<LoanPaymentInformationItem>(_OriginalList));
                await NavService.GoBackModal();
            }
        }

        #endregion Command Action

        #region Methods

        private async Task<bool> UpdateLoanaRefundSelection()
        {
            if (IsBusy)
                return false;

            // At least one loan must be checked, shown by the search or not; cancel is the way to
            // consolidate nothing.
            if (!_OriginalList.Any(x => x.IsChecked == true))
            {
                await Dialogs.AlertAsync(new Acr.UserDialogs.AlertConfig { Message = "Debe seleccionar una operación marcando el Check. Si no desea refundir/consolidar ninguno presionar botón cancelar", Title = "Atención", OkText = "Aceptar" });
                return false;
            }

            IsBusy = true;

            BaseAppResponse response = null;

            try
            {
                using (Dialogs.Loading("Refundiendo Créditos..."))
                {

                    AnalyticsService.TrackEvent("Refundiendo Créditos", new Dictionary<string, string> { { "Method", "ViewModel.UpdateLoanaRefundSelection()" } });

                    var request = new UpdateLoanPaymentAppRequest
                    {
                        LOANA_LoanApplication_Id = LOANA_LoanApplicationId,
                        LoanPaymentList = new List<LoanPaymentInformationItem>(_OriginalList.Where(x => x.IsChecked))
                    };

                    response = await _ApiDataService.UpdateLoanaRefund(request);

                }

            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "ViewModel.LoadSavingAccounts()" } });
            }
            finally
            {
                IsBusy = false;
            }

            // A null response means the call threw and was tracked above.
            if (response == null || !response.SessionTag.IsSuccessFull)
            {
                await ShowMessageAsync(response?.SessionTag);
            }

            return response != null && response.SessionTag.IsSuccessFull;
        }

        #endregion Methods



        /// <summary>
        /// Does nothing; this screen is filled only through the overload that takes a parameter.
        /// </summary>
        public override async Task Init()
        {

        }

        public override async Task Init(LoanRefundSelectionBase parameter)
        {


            // The shown list gets its own collection, so later searches replace it without
            // changing _OriginalList.
            LoanRefundList = new ObservableCollection<LoanPaymentInformationItem>(parameter.Items);
            _OriginalList = parameter.Items;
            LOANA_LoanApplicationId = parameter.LOANA_LoanApplicationId;

        }
    }

}
