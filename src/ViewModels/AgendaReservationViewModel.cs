/*
 * Books the member on an event, or puts the member on its waiting list. Init only stores the
 * Agenda it is given. The available-spaces count decides which of the two buttons is visible. Both
 * buttons send the event's id through ProcessAsync, which shows the result and goes back on
 * success.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// Books the member on the event it is given while places are left, else puts the member on
    /// its waiting list.
    /// </summary>
    public class AgendaReservationViewModel : BaseViewModel<Agenda>
    {
        private readonly IApiDataService _ApiDataService;
        private Agenda _eEventItem;

        public AgendaReservationViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Reservar";
            InsertAgendaProcessCommand = new Command(async () => await ProcessAsync(false));
            WaitingListProcessCommand = new Command(async () => await ProcessAsync(true));
            BackProcessCommand = new Command(async () => await NavService.GoBack());
        }

        public Command InsertAgendaProcessCommand { get; }
        public Command WaitingListProcessCommand { get; }
        public Command BackProcessCommand { get; }

        public Agenda eEventItem
        {
            get => _eEventItem;
            set
            {
                _eEventItem = value;
                OnPropertyChanged();
                // Both visibility flags are computed from the event, so they are raised whenever
                // it changes.
                OnPropertyChanged(nameof(isVisibleIA));
                OnPropertyChanged(nameof(isVisibleWL));
            }
        }

        /// <summary>
        /// Booking is offered while places are left; the waiting list once none are.
        /// </summary>
        public bool isVisibleIA => eEventItem != null && eEventItem.Agenda_AvailableSpaces > 0;
        /// <summary>
        /// When an event is set, exactly one flag is true. With 3 spaces left, booking shows; with
        /// 0 or a negative count, the waiting list shows. With no event, neither shows.
        /// </summary>
        public bool isVisibleWL => eEventItem != null && eEventItem.Agenda_AvailableSpaces <= 0;

        public override Task Init(Agenda parameter)
        {
            eEventItem = parameter;
            return Task.CompletedTask;
        }

        private async Task ProcessAsync(bool waitingList)
        {
            if (IsBusy || eEventItem == null)
                return;
            IsBusy = true;
            var request = new AgendaCustomerRequest { ID = eEventItem.AGENDA_Agenda_Id };
            // The same request goes to either service call; waitingList only picks the endpoint.
            var response = waitingList ? await _ApiDataService.InsertCustomerOnWaitingList(request) : await _ApiDataService.InsertCustomerOnAgenda(request);
            IsBusy = false;
            await ShowMessageAsync(response?.SessionTag);
            // The page closes only on success and after the message, so on failure the member
            // stays to try again.
            if (response?.SessionTag?.IsSuccessFull == true)
                await NavService.GoBack();
        }
    }
}
