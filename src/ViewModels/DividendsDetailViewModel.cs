/*
 * Shows one dividend process, chosen by its id. GetData makes three calls in order: the member's
 * process list, searched for that id; the process's general info; and its monthly detail. It then
 * hands over to the UpdateView callback when one is set. Any exception is reported to analytics,
 * and the calls after the failing one are skipped. A general-info response that is missing or
 * unsuccessful ends with a message.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// One dividend process: its show-flags, the general figures and the monthly detail.
    /// </summary>
    public class DividendsDetailViewModel : BaseViewModel<int>
    {
        private readonly IApiDataService _ApiDataService;
        private DividendProcessItem _DividendProcess;
        private DividendGeneralInfo _GeneralInfo;
        /// <summary>
        /// Starts empty and is reset to an empty list when the server sends no detail, so bindings
        /// never see null.
        /// </summary>
        private List<DividendDetailItem> _CustomerDividendsDetail = new List<DividendDetailItem>();

        public DividendsDetailViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "DETALLE DE PROCESO";
        }

        /// <summary>
        /// Built by DividendsDetailPage itself: the services come from the container.
        /// </summary>
        public DividendsDetailViewModel(INavigation navigation)
            : this(App.Container.Resolve<INavService>(), App.Container.Resolve<IApiDataService>(), App.Container.Resolve<IAnalyticsService>(),
                  App.Container.Resolve<IUserDialogs>(), App.Container.Resolve<IPathService>(), App.Container.Resolve<AppData>())
        {
        }

        /// <summary>
        /// Called once the data is loaded.
        /// </summary>
        public Action UpdateView { get; set; }

        public DividendProcessItem DividendProcess { get => _DividendProcess; set { _DividendProcess = value; OnPropertyChanged(); } }
        public DividendGeneralInfo GeneralInfo { get => _GeneralInfo; set { _GeneralInfo = value; OnPropertyChanged(); } }
        public List<DividendDetailItem> CustomerDividendsDetail { get => _CustomerDividendsDetail; set { _CustomerDividendsDetail = value; OnPropertyChanged(); } }

        public override Task Init(int parameter) => GetData(parameter);

        public void OnAppearing()
        {
        }

        public async Task GetData(int dividendId)
        {
            IsBusy = true;
            DividendsAppResponse general = null;
            try
            {
                var processes = await _ApiDataService.GetCustomerDividends(new BaseRequest());
                // This is null when the process list fails or has no process with this id.
                DividendProcess = processes?.Dividends?.FirstOrDefault(x => x.DIV_DividendProcess_Id == dividendId);
                general = await _ApiDataService.GetDividendsGeneralInfo(new DividendsAppRequest { ID = dividendId });
                GeneralInfo = general?.GeneralInfo;
                var detail = await _ApiDataService.GetCustomerDividendsDetailInfo(new DividendsAppRequest { ID = dividendId });
                CustomerDividendsDetail = detail?.DividendsDetail ?? new List<DividendDetailItem>();
            }
            catch (Exception ex)
            {
                // The error is tracked, but the flow continues to the view update and the message
                // below.
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "DividendsDetailViewModel.GetData()" } });
            }
            // When UpdateView is set, this method leaves IsBusy true and only calls it; otherwise
            // it clears IsBusy itself.
            if (UpdateView != null)
                UpdateView();
            else
                IsBusy = false;
            // A process the server refuses shows its message.
            if (general?.SessionTag?.IsSuccessFull != true)
                await ShowMessageAsync(general?.SessionTag);
        }
    }
}
