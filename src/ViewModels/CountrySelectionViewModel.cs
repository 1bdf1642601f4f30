/*
 * Lets the user pick a country in a modal page from a list supplied by the caller, with text
 * filtering. Init(List) stores the list both as the display collection and as the source that
 * search always filters from, so it has to run before a search. Tapping a country sends it through
 * MessagingCenter as if sent by the preceding ProfileViewModel under the "CountrySelection"
 * message and then closes the modal. Cancel closes the modal without sending anything.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

using Acr.UserDialogs;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using drarolix.Models.Base;
using drarolix.Services;
using drarolix.DataBase;

namespace drarolix.ViewModels
{
    public class CountrySelectionViewModel : BaseViewModel<List<CountryItem>>
    {
        #region Services
        readonly IApiDataService _ApiDataService;
        #endregion

        #region Variables
        private ObservableCollection<CountryItem> _Countries;
        private List<CountryItem> _OriginalList;
        #endregion

        #region Constructor
        public CountrySelectionViewModel(INavService navService, IApiDataService apiDataService,
            IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;

            _Countries = new ObservableCollection<CountryItem>();

            CountryTapCommand = new Command<CountryItem>(async (CountryItem obj) => await CountryTapCommandAsync(obj));
            CountrySearchCommand = new Command<string>(async(string filter) => await CountrySearchCommandAsync(filter));
            CancelCommand = new Command(async () => await CancelCommandAsync());
        }
        #endregion

        #region Commands
        public Command CountrySearchCommand { get; set; }
        #endregion

        #region Propiedades
        public ObservableCollection<CountryItem> Countries
        {
            get
            {
                return _Countries;
            }
            set
            {
                _Countries = value;
                OnPropertyChanged(nameof(Countries));
            }
        }
        #endregion

        public Command CountryTapCommand { get; set; }
        public Command CancelCommand { get; set; }

        #region Métodos
        private async Task CancelCommandAsync()
        {
            await NavService.GoBackModal();
        }
        private async Task CountrySearchCommandAsync(string filter)
        {
            // Case-sensitive substring match on code or name, always from the full list; an empty
            // or missing filter shows the whole list.
            filter = filter ?? string.Empty;
            var query = _OriginalList.Where(x => x.Country_Code.Contains(filter) || x.Country_Name.Contains(filter));
            this.Countries = new ObservableCollection<CountryItem>(query);

        }
        /// <summary>
        /// Sends the message before closing the modal, using the ProfileViewModel that precedes
        /// this modal page as the sender.
        /// </summary>
        private async Task CountryTapCommandAsync(CountryItem obj)
        {
            MessagingCenter.Send<ProfileViewModel, CountryItem>(this.NavService.GetPreviousViewModelModal<ProfileViewModel>(false), "CountrySelection", obj);
            await NavService.GoBackModal();
        }
        #region Overrides

        public override async Task Init()
        {

        }
        /// <summary>
        /// Keeps the caller's list itself as the search source. The displayed collection is a new
        /// ObservableCollection built from it.
        /// </summary>
        public override async Task Init(List<CountryItem> parameter)
        {
            this.Countries = new ObservableCollection<CountryItem>(parameter);

            this._OriginalList = parameter;
        }
        #endregion
        #endregion
    }
}
