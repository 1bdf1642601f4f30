/*
 * Cancels the member's booking on an event. Init stores the Agenda it is given and loads the
 * cancellation reasons for the picker. The cancel button is enabled once a reason is chosen.
 * CancelAsync then sends the event's id with the reason's name, shows the result and returns to
 * the previous page only on success.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// Cancels the member's booking on the event it is given, with the reason chosen from the
    /// server's list.
    /// </summary>
    public class AgendaCancellationViewModel : BaseViewModel<Agenda>
    {
        private readonly IApiDataService _ApiDataService;
        private Agenda _eEventItem;
        private List<AgendaCancellationResponse> _CancellationList;
        private AgendaCancellationResponse _SelectedCancellation;

        public AgendaCancellationViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Cancelar";
            InsertCancellationProcessCommand = new Command(async () => await CancelAsync());
            BackProcessCommand = new Command(async () => await NavService.GoBack());
        }

        public Command InsertCancellationProcessCommand { get; }
        public Command BackProcessCommand { get; }

        public Agenda eEventItem { get => _eEventItem; set { _eEventItem = value; OnPropertyChanged(); } }
        public List<AgendaCancellationResponse> CancellationList { get => _CancellationList; set { _CancellationList = value; OnPropertyChanged(); } }

        public AgendaCancellationResponse SelectedCancellation
        {
            get => _SelectedCancellation;
            set
            {
                _SelectedCancellation = value;
                OnPropertyChanged();
                // IsEnabledCR depends on this selection, so it is raised here or the button would
                // never enable.
                OnPropertyChanged(nameof(IsEnabledCR));
            }
        }

        /// <summary>
        /// The booking can be cancelled only once a reason is chosen.
        /// </summary>
        public bool IsEnabledCR => SelectedCancellation != null;

        /// <summary>
        /// No busy flag is set while the reasons load. When the call fails, CancellationList stays
        /// null and no message is shown.
        /// </summary>
        public override async Task Init(Agenda parameter)
        {
            eEventItem = parameter;
            var response = await _ApiDataService.GetCancellationReason(new AgendaAppRequest());
            if (response?.SessionTag?.IsSuccessFull == true)
                CancellationList = response.VloListCancellationReason;
        }

        private async Task CancelAsync()
        {
            // This guard stops double taps and covers a command run before an event or reason is
            // set.
            if (IsBusy || eEventItem == null || SelectedCancellation == null)
                return;
            IsBusy = true;
            // The reason is sent by its name, CancellationReason_Name, not by an id.
            var request = new AgendaCustomerRequest { ID = eEventItem.AGENDA_Agenda_Id, CancellationReason_Name = SelectedCancellation.CancellationReason_Name };
            var response = await _ApiDataService.UpdateCustomerOnAgenda(request);
            // IsBusy is cleared before the message so that RemoveLottieAsync, which returns while
            // IsBusy is set, can dismiss the success animation.
            IsBusy = false;
            await ShowMessageAsync(response?.SessionTag);
            if (response?.SessionTag?.IsSuccessFull == true)
                await NavService.GoBack();
        }
    }
}
