/*
 * Lists beneficiaries and hands the tapped one, or null for a new one, to
 * CustomerBeneficiaryEditionViewModel. Init awaits LoadBeneficiaries, which sends a
 * GetBeneficiaryList request through the API service and replaces CUSTBeneficiaryItem with the
 * returned data; exceptions are logged, and any failure is reported through ShowMessageAsync.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using drarolix.Models.Base;
using drarolix.Models.Response;
using drarolix.Models.Request;
using drarolix.Services;
using Fenvaza.ERP.Services.APP.Models.App.Enums;
using Xamarin.Forms;
using Acr.UserDialogs;
using drarolix.DataBase;

namespace drarolix.ViewModels
{
    public class CustomerBeneficiaryViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        #region Attributes
        ObservableCollection<CUST_Beneficiary> _CUSTBeneficiaryItem;
        #endregion
        #region Command Definitions
        /// <summary>
        /// Passing null makes the edition view model start a new record, which it saves as a
        /// create.
        /// </summary>
        public ICommand AddNewChildrenCommand => new Command(async () => await NavService.NavigateTo<CustomerBeneficiaryEditionViewModel, CUST_Beneficiary>(null));
        /// <summary>
        /// Passes the tapped object itself; the edition view model keeps it to supply RowVersionId
        /// and the id for an update.
        /// </summary>
        public ICommand SelectedItemCommand => new Command<CUST_Beneficiary>(async (obj) => await NavService.NavigateTo<CustomerBeneficiaryEditionViewModel, CUST_Beneficiary>(obj));
        #endregion
        #region Constructor
        public CustomerBeneficiaryViewModel(INavService navService
            , IApiDataService apiDataService
            , IAnalyticsService analyticsService
            , IUserDialogs dialogs
            , IPathService dbPathService
            , AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            _CUSTBeneficiaryItem = new ObservableCollection<CUST_Beneficiary>();
        }
        #endregion
        #region Properties
        public ObservableCollection<CUST_Beneficiary> CUSTBeneficiaryItem
        {
            get
            {
                return _CUSTBeneficiaryItem;
            }

            set
            {
                _CUSTBeneficiaryItem = value;
                OnPropertyChanged(nameof(CUSTBeneficiaryItem));
            }
        }
        #endregion
        #region Loaddata
        private async Task LoadBeneficiaries()
        {
            // Returns without loading or any message if IsBusy is already set.
            if (IsBusy)
                return;
            IsBusy = true;
            CustomerBeneficiaryAppResponse bebeficiaryAppResponse = null;
            CustomerBeneficiaryAppRequest request = null;
            try
            {
                using (Dialogs.Loading("Cargando Beneficiarios..."))
                {
                    AnalyticsService.TrackEvent("Cargando Beneficiarios", new Dictionary<string, string> { { "Method", "ViewModel.LoadBeneficiaries()" }, });
                    request = new CustomerBeneficiaryAppRequest
                    {
                        Action = BeneficiaryAction.GetBeneficiaryList,
                    };
                    bebeficiaryAppResponse = await _ApiDataService.CustomerBeneficiaries(request);
                }
            }
            catch (Exception ex) { AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "ViewModel.LoadBeneficiaries()" }, }); }
            finally { IsBusy = false; }
            // Replaced through the setter so bindings get a change notification; a failed or
            // thrown call leaves the previous list in place.
            if (bebeficiaryAppResponse != null && bebeficiaryAppResponse.SessionTag.IsSuccessFull)
                CUSTBeneficiaryItem = new ObservableCollection<CUST_Beneficiary>(bebeficiaryAppResponse.Data);
            else
                await ShowMessageAsync(bebeficiaryAppResponse?.SessionTag, false);            
        }
        public override async Task Init()
        {
            await LoadBeneficiaries();
        }
        #endregion
    }
}
