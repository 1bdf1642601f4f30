/*
 * Ends the user session behind an exit animation. The constructor clears Photo and raises
 * PhotoSource so any bound image resets. Init first arms AnimationHasFinishedCommand and then
 * starts exit.json with RepeatMode.Infinite, so the command already exists when the animation
 * starts.
 */
using drarolix.Models.Base;
using drarolix.Services;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Helpers;
using Xamarin.Forms;
using Lottie.Forms;

namespace drarolix.ViewModels
{
    public class LogOutViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        public LogOutViewModel(INavService navService,
            IApiDataService apiDataService,
            IAnalyticsService analyticsService,
            IUserDialogs dialogs,
            IPathService dbPathService,
            AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            
            Photo = null;
            OnPropertyChanged("PhotoSource");
        }

        public override async Task Init()
        {
            // When invoked, it wipes the token and customer id before navigating. It then clears
            // itself so it runs once, re-initialises the master pane's view model, closes all
            // popups and hides the drawer.
            AnimationHasFinishedCommand = new Command(async () => {
                Settings.ApiAuthToken = string.Empty;
                Settings.ApiCustomerID = 0;
                await this.NavigateTo<NewsCarouselViewModel>();
                AnimationHasFinishedCommand = null;
                MasterDetailPage mdp = Application.Current.MainPage as MasterDetailPage;
                await (mdp.Master.BindingContext as MainMasterDetailViewModel).Init();
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
                mdp.IsPresented = false;
            });
            await ShowLottie("exit.json", RepeatMode.Infinite);
        }

    }
}
