/*
 * Loads and saves the member's address. Init first asks the server for the catalogues (GetParams):
 * address types, countries and three levels of political divisions. Only if that succeeds does it
 * fetch the stored address (GetAddress) and select the matching entries. The full division lists
 * stay in private fields, and each country, level-1 or level-2 selection refills the next level's
 * bound list by parent id. So selections must be set from the top down. SaveCommand sends the
 * selections as InsertAddress until an address has been loaded or saved, and as UpdateAddress
 * after that.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The member's address: the catalogues from GetParams, the address from GetAddress, each
    /// division chosen narrowing the next list; save inserts or updates it.
    /// </summary>
    public class AddressViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        /// <summary>
        /// Full catalogues from GetParams, filtered by the selection setters. They start empty, so
        /// a selection made before Init succeeds yields empty lists rather than a null source.
        /// </summary>
        private List<PoliticalDivisionL1> _AllDivisionL1 = new List<PoliticalDivisionL1>();
        private List<PoliticalDivisionL2> _AllDivisionL2 = new List<PoliticalDivisionL2>();
        private List<PoliticalDivisionL3> _AllDivisionL3 = new List<PoliticalDivisionL3>();
        /// <summary>
        /// The address loaded by Init or returned by the last successful save; while it is null,
        /// SaveAsync inserts instead of updating.
        /// </summary>
        private AddressItem _Address;
        private List<AddressType> _AddressType;
        private List<CountryItem> _Country;
        private List<PoliticalDivisionL1> _PoliticalDivisionL1;
        private List<PoliticalDivisionL2> _PoliticalDivisionL2;
        private List<PoliticalDivisionL3> _PoliticalDivisionL3;
        private AddressType _AddressTypeSelected;
        private CountryItem _CountrySelected;
        private PoliticalDivisionL1 _PoliticalDivision1Selected;
        private PoliticalDivisionL2 _PoliticalDivision2Selected;
        private PoliticalDivisionL3 _PoliticalDivision3Selected;
        private string _EntityAddress_DetailedAddress;

        /// <summary>
        /// The view model last built, which AddressPage binds until the navigation service sets its own.
        /// </summary>
        public static AddressViewModel Instance { get; private set; }

        public AddressViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Dirección";
            SaveCommand = new Command(async () => await SaveAsync());
            HomeCommand = new Command(async () => await NavigateTo<HomeViewModel>());
            // Every construction replaces the static reference, so the view model built last is
            // the one Instance returns.
            Instance = this;
        }

        /// <summary>
        /// Built by AddressPage's code layout itself: the services come from the container.
        /// </summary>
        public AddressViewModel()
            : this(App.Container.Resolve<INavService>(), App.Container.Resolve<IApiDataService>(), App.Container.Resolve<IAnalyticsService>(),
                  App.Container.Resolve<IUserDialogs>(), App.Container.Resolve<IPathService>(), App.Container.Resolve<AppData>())
        {
        }

        public Command SaveCommand { get; }
        public Command HomeCommand { get; }

        public List<AddressType> AddressType { get => _AddressType; set { _AddressType = value; OnPropertyChanged(); } }
        public List<CountryItem> Country { get => _Country; set { _Country = value; OnPropertyChanged(); } }
        public List<PoliticalDivisionL1> PoliticalDivisionL1 { get => _PoliticalDivisionL1; set { _PoliticalDivisionL1 = value; OnPropertyChanged(); } }
        public List<PoliticalDivisionL2> PoliticalDivisionL2 { get => _PoliticalDivisionL2; set { _PoliticalDivisionL2 = value; OnPropertyChanged(); } }
        public List<PoliticalDivisionL3> PoliticalDivisionL3 { get => _PoliticalDivisionL3; set { _PoliticalDivisionL3 = value; OnPropertyChanged(); } }
        public AddressType AddressTypeSelected { get => _AddressTypeSelected; set { _AddressTypeSelected = value; OnPropertyChanged(); } }
        public string EntityAddress_DetailedAddress { get => _EntityAddress_DetailedAddress; set { _EntityAddress_DetailedAddress = value; OnPropertyChanged(); } }

        public CountryItem CountrySelected
        {
            get => _CountrySelected;
            set
            {
                _CountrySelected = value;
                OnPropertyChanged();
                // Only the next list is refilled here. A level-1, level-2 or level-3 selection
                // made under an earlier country stays selected until it is set again.
                PoliticalDivisionL1 = _AllDivisionL1.Where(x => x.SYS_Country_Id == value?.SYS_Country_Id).ToList();
            }
        }

        public PoliticalDivisionL1 PoliticalDivision1Selected
        {
            get => _PoliticalDivision1Selected;
            set
            {
                _PoliticalDivision1Selected = value;
                OnPropertyChanged();
                PoliticalDivisionL2 = _AllDivisionL2.Where(x => x.SYS_PoliticalDivisionL1_Id == value?.SYS_PoliticalDivisionL1_Id).ToList();
            }
        }

        public PoliticalDivisionL2 PoliticalDivision2Selected
        {
            get => _PoliticalDivision2Selected;
            set
            {
                _PoliticalDivision2Selected = value;
                OnPropertyChanged();
                PoliticalDivisionL3 = _AllDivisionL3.Where(x => x.SYS_PoliticalDivisionL2_Id == value?.SYS_PoliticalDivisionL2_Id).ToList();
            }
        }

        public PoliticalDivisionL3 PoliticalDivision3Selected { get => _PoliticalDivision3Selected; set { _PoliticalDivision3Selected = value; OnPropertyChanged(); } }

        public override async Task Init()
        {
            IsBusy = true;
            var parameters = await _ApiDataService.AddressOperations(new AddressAppRequest { Action = AddressAction.GetParams });
            // On a null or failed response the lists keep their previous contents, no message is
            // shown and only IsBusy is reset.
            if (parameters?.SessionTag?.IsSuccessFull == true)
            {
                // The fallback keeps the current list when the response leaves a level out, so the
                // setters' Where never runs over null.
                _AllDivisionL1 = parameters.PoliticalDivisionL1 ?? _AllDivisionL1;
                _AllDivisionL2 = parameters.PoliticalDivisionL2 ?? _AllDivisionL2;
                _AllDivisionL3 = parameters.PoliticalDivisionL3 ?? _AllDivisionL3;
                AddressType = parameters.DataAddressType;
                Country = parameters.DataCountry;
                // Only the first address in the response is used; when there is none, the
                // selections stay empty and a save inserts.
                var response = await _ApiDataService.AddressOperations(new AddressAppRequest { Action = AddressAction.GetAddress });
                _Address = response?.Address?.FirstOrDefault();
                if (_Address != null)
                {
                    // Each selection narrows the next list, so they are set from the top down.
                    AddressTypeSelected = AddressType?.FirstOrDefault(x => x.PERS_AddressType_Id == _Address.PERS_AddressType_Id);
                    // This assignment refills PoliticalDivisionL1 before the next line searches
                    // it. For example, a country id of 5 leaves only level-1 entries with
                    // SYS_Country_Id 5, and the address's level-1 id is looked up among those.
                    CountrySelected = Country?.FirstOrDefault(x => x.SYS_Country_Id == _Address.SYS_Country_Id);
                    // PoliticalDivisionL1 is not null here: the CountrySelected setter just
                    // assigned it a ToList result, which is empty at worst.
                    PoliticalDivision1Selected = PoliticalDivisionL1.FirstOrDefault(x => x.SYS_PoliticalDivisionL1_Id == _Address.SYS_PoliticalDivisionL1_Id);
                    PoliticalDivision2Selected = PoliticalDivisionL2.FirstOrDefault(x => x.SYS_PoliticalDivisionL2_Id == _Address.SYS_PoliticalDivisionL2_Id);
                    PoliticalDivision3Selected = PoliticalDivisionL3.FirstOrDefault(x => x.SYS_PoliticalDivisionL3_Id == _Address.SYS_PoliticalDivisionL3_Id);
                    EntityAddress_DetailedAddress = _Address.EntityAddress_DetailedAddress;
                }
            }
            IsBusy = false;
        }

        private async Task SaveAsync()
        {
            // This also blocks a save while Init is still loading, because Init holds IsBusy too.
            if (IsBusy)
                return;
            IsBusy = true;
            // Unselected entries are sent as id 0, and a new address carries PERS_EntityAddress_Id
            // 0.
            var address = new AddressItem
            {
                PERS_EntityAddress_Id = _Address?.PERS_EntityAddress_Id ?? 0,
                PERS_AddressType_Id = AddressTypeSelected?.PERS_AddressType_Id ?? 0,
                SYS_Country_Id = CountrySelected?.SYS_Country_Id ?? 0,
                SYS_PoliticalDivisionL1_Id = PoliticalDivision1Selected?.SYS_PoliticalDivisionL1_Id ?? 0,
                SYS_PoliticalDivisionL2_Id = PoliticalDivision2Selected?.SYS_PoliticalDivisionL2_Id ?? 0,
                SYS_PoliticalDivisionL3_Id = PoliticalDivision3Selected?.SYS_PoliticalDivisionL3_Id ?? 0,
                EntityAddress_DetailedAddress = EntityAddress_DetailedAddress
            };
            var request = new AddressAppRequest { Action = _Address == null ? AddressAction.InsertAddress : AddressAction.UpdateAddress, Data = address };
            var response = await _ApiDataService.AddressOperations(request);
            // IsBusy is cleared before the message because RemoveLottieAsync, which dismisses the
            // success animation, returns at once while IsBusy is set.
            IsBusy = false;
            if (response?.SessionTag?.IsSuccessFull == true)
                _Address = response.Address?.FirstOrDefault() ?? address;
            // A success shows the success animation; a failure shows the joined validation
            // messages or the server message; a null response shows a generic alert.
            await ShowMessageAsync(response?.SessionTag);
        }
    }
}
