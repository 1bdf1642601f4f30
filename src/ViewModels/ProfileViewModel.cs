/*
 * Shows the member's profile with a selected country. The country command fetches address
 * parameters from the API and opens a country selection modal with their country list. The modal's
 * answer arrives on the subscription set up in the constructor and lands in CountrySelected.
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
    /// The profile screen: the member's country, chosen in the country selection modal, which
    /// sends it back with message "CountrySelection".
    /// </summary>
    public class ProfileViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        private CountryItem _CountrySelected;

        public ProfileViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Perfil";
            CountrySelectionCommand = new Command(async () => await CountrySelectionAsync());
            // Only messages sent with this instance as sender reach the handler, because this is
            // also passed as the source filter.
            MessagingCenter.Subscribe<ProfileViewModel, CountryItem>(this, "CountrySelection", (sender, obj) => CountrySelected = obj, this);
        }

        public Command CountrySelectionCommand { get; }

        public CountryItem CountrySelected { get => _CountrySelected; set { _CountrySelected = value; OnPropertyChanged(); } }

        /// <summary>
        /// Opens the country selection with the countries the address parameters carry.
        /// </summary>
        private async Task CountrySelectionAsync()
        {
            // The busy flag keeps a second tap from opening a second modal while the parameters
            // load. A failed call shows its message, and no modal opens.
            if (IsBusy)
                return;
            IsBusy = true;
            var response = await _ApiDataService.AddressOperations(new AddressAppRequest { Action = AddressAction.GetParams });
            IsBusy = false;
            if (response?.SessionTag?.IsSuccessFull != true)
            {
                await ShowMessageAsync(response?.SessionTag);
                return;
            }
            await NavService.NavigateModalTo<CountrySelectionViewModel, List<CountryItem>>(response.DataCountry);
        }
    }
}
