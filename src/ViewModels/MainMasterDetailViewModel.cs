/*
 * Builds the side menu entries and navigates when one is tapped. Each entry holds its caption, the
 * name of its target view model as an option string, and MenuCommand, whose handler maps that
 * string back to a NavigateTo call. Init rebuilds the entries from scratch, so it can run again
 * whenever the sign-in state changes.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Services;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The side menu; Init rebuilds it for a guest or a signed-in member (login and log out call
    /// it).
    /// </summary>
    public class MainMasterDetailViewModel : BaseViewModel
    {
        public MainMasterDetailViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            Title = "Menú";
            MenuCommand = new Command<string>(async option => await MenuCommandAsync(option));
        }

        public ObservableCollection<HomeItem> MenuItems { get; } = new ObservableCollection<HomeItem>();

        public Command MenuCommand { get; }

        public override Task Init()
        {
            var signedIn = ((App)Application.Current).IsSignedIn;
            // The title shows the user name only when signed in and the name is not empty;
            // otherwise it falls back to the default caption.
            Title = signedIn && !string.IsNullOrEmpty(Data?.UserInfo?.UserName) ? Data.UserInfo.UserName : "Menú";
            // Clearing first keeps repeated Init calls from duplicating entries.
            MenuItems.Clear();
            // Inicio is offered only to a signed-in member; the news entries and Acerca de appear
            // in both states.
            if (signedIn)
                AddItem("Inicio", nameof(HomeViewModel));
            AddItem("Noticias", nameof(NewsCarouselViewModel));
            AddItem("Lista de Noticias", nameof(NewsViewModel));
            // The same menu position switches between log out and log in, so a guest gets four
            // entries and a member five.
            AddItem(signedIn ? "Cerrar Sesión" : "Iniciar Sesión", signedIn ? nameof(LogOutViewModel) : nameof(LoginViewModel));
            AddItem("Acerca de", nameof(AboutViewModel));
            return Task.CompletedTask;
        }

        private void AddItem(string name, string option)
        {
            MenuItems.Add(new HomeItem { Name = name, Option = option, Action = MenuCommand });
        }

        private async Task MenuCommandAsync(string option)
        {
            // Options are matched against nameof values, the same ones AddItem stores, so a
            // renamed view model keeps both in step. An unknown option does nothing.
            switch (option)
            {
                case nameof(HomeViewModel):
                    await NavigateTo<HomeViewModel>();
                    break;
                case nameof(NewsCarouselViewModel):
                    await NavigateTo<NewsCarouselViewModel>();
                    break;
                case nameof(NewsViewModel):
                    await NavigateTo<NewsViewModel>();
                    break;
                case nameof(LoginViewModel):
                    await NavigateTo<LoginViewModel>();
                    break;
                case nameof(LogOutViewModel):
                    await NavigateTo<LogOutViewModel>();
                    break;
                case nameof(AboutViewModel):
                    await NavigateTo<AboutViewModel>();
                    break;
            }
        }
    }
}
