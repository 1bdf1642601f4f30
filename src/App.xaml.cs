using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.Helpers;
using drarolix.Models.Base;
using drarolix.Services;
using drarolix.ViewModels;
using drarolix.Views;
using TinyIoC;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// Compiles every XAML file.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace drarolix
{
    /// <summary>
    /// The app: its container, the shared resources, and the start, which shows the loading page
    /// and loads the parameters from the back end at Settings.ApiUrl.
    /// </summary>
    public partial class App : Application
    {
        private readonly LoadingParametersViewModel _LoadingViewModel;

        public App()
        {
            Container = new TinyIoCContainer();
            InitializeComponent();
            _LoadingViewModel = new LoadingParametersViewModel();
            MainPage = new LoadingParametersPage { BindingContext = _LoadingViewModel };
        }

        public static TinyIoCContainer Container { get; private set; }

        /// <summary>
        /// A member is signed in while a session token is kept.
        /// </summary>
        public bool IsSignedIn => !string.IsNullOrEmpty(Settings.ApiAuthToken);

        protected override async void OnStart()
        {
            await _LoadingViewModel.Init();
        }

        /// <summary>
        /// Asks the back end whether it is online; when it is not, tells the member when it will
        /// be.
        /// </summary>
        public static async Task<bool> CheckOnlineStatus(IApiDataService apiDataService, AppData data)
        {
            try
            {
                var status = await apiDataService.CheckOnlineStatus();
                if (status?.SessionTag?.IsSuccessFull == true && status.IsOnline)
                    return true;
                var message = status?.SessionTag?.IsSuccessFull == true
                    ? $"El servicio no está disponible en este momento. Estará disponible a partir del {status.OnlineDate:dd/MM/yyyy HH:mm}."
                    : status?.SessionTag?.Message;
                await UserDialogs.Instance.AlertAsync(message ?? "No se pudo comprobar el estado del servicio.", data?.AppVersionInfo?.ServerApplicationVersion_Name ?? "Atención", "Aceptar");
            }
            catch (Exception ex)
            {
                Container.Resolve<IAnalyticsService>().TrackError(ex);
            }
            return false;
        }
    }
}
