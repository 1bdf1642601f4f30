global using Xunit;
using System.Net;
using Microsoft.AspNetCore.Builder;
using System.Net.Sockets;
using Backend;
using drarolix;
using drarolix.Helpers;
using drarolix.Services;
using drarolix.ViewModels;
using drarolix.Views;
using FormsPlatform;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace drarolix.Tests
{
    /// <summary>
    /// The app as the phone runs it: the platform stand-in, a new App with its container and real
    /// services, and the back end stand-in on a free loopback port.
    /// </summary>
    public sealed class Phone : IAsyncDisposable
    {
        private WebApplication _web;

        public Server Server { get; private set; }

        public App App { get; private set; }

        public static async Task<Phone> StartAsync(bool backend = true, Action<Server> seed = null)
        {
            PhonePlatform.Init();
            PhonePlatform.Reset();
            Preferences.Clear();
            SecureStorage.RemoveAll();
            Launcher.Opened.Clear();
            await Device.InvokeOnMainThreadAsync(() => PopupNavigation.Instance.PopAllAsync());
            var phone = new Phone();
            var port = FreePort();
            if (backend)
            {
                (phone._web, phone.Server) = await Server.StartAsync(port);
                seed?.Invoke(phone.Server);
            }
            Settings.ApiUrl = $"http://127.0.0.1:{port}/";
            await Device.InvokeOnMainThreadAsync(() =>
            {
                phone.App = new App();
                PhonePlatform.LoadApplication(phone.App);
            });
            return phone;
        }

        /// <summary>The page the user sees.</summary>
        public Page Current => PhonePlatform.CurrentPage;

        /// <summary>Waits until the probe answers a value (not null, not false), on the main thread.</summary>
        public static async Task<T> WaitFor<T>(Func<T> probe, string what, int seconds = 15)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                var value = await Device.InvokeOnMainThreadAsync(probe);
                if (!(value == null || value is false))
                {
                    return value;
                }
                if (DateTime.UtcNow > end)
                {
                    throw new TimeoutException($"Timed out waiting for {what}; page shown: {PhonePlatform.CurrentPage?.GetType().Name}; alerts: {string.Join(" / ", PhonePlatform.Alerts.Select(a => a.Message))}; errors: {string.Join(" / ", PhonePlatform.Errors)}");
                }
                await Task.Delay(50);
            }
        }

        /// <summary>Waits until the page the user sees is a TPage and returns it.</summary>
        public Task<TPage> Shows<TPage>() where TPage : Page
        {
            return WaitFor(() => Current as TPage, typeof(TPage).Name);
        }

        /// <summary>Waits for the next alert whose message contains the text.</summary>
        public static Task<AskedAlert> Alert(string text)
        {
            return WaitFor(() => PhonePlatform.Alerts.FirstOrDefault(a => (a.Title + " " + a.Message).Contains(text)), $"an alert with '{text}'");
        }

        /// <summary>Runs a command of the app on the main thread, as a tap does.</summary>
        public static Task Tap(System.Windows.Input.ICommand command, object parameter = null)
        {
            return Device.InvokeOnMainThreadAsync(() => command.Execute(parameter));
        }

        /// <summary>Signs the seeded member in as the user does: login button, fields, login.</summary>
        public async Task SignInAsync(string rememberPassword = "No")
        {
            var carousel = await Shows<NewsCarouselPage>();
            var news = await WaitFor(() => carousel.BindingContext as NewsCarouselViewModel, "the carousel's view model");
            await Tap(news.LoginCommand);
            var login = (LoginViewModel)(await Shows<LoginPage>()).BindingContext;
            await Device.InvokeOnMainThreadAsync(() =>
            {
                login.UserName.Value = "mrojas";
                login.Password.Value = "Ahorro#2026";
            });
            PhonePlatform.Answers.Enqueue(rememberPassword);
            await Tap(login.LoginCommand);
            await Shows<HomePage>();
        }

        /// <summary>Opens a view model's page through the app's navigation service, as a menu does.</summary>
        public static Task Open<TViewModel>() where TViewModel : BaseViewModel
        {
            return Device.InvokeOnMainThreadAsync(() => App.Container.Resolve<INavService>().NavigateTo<TViewModel>());
        }

        public static Task Open<TViewModel, TParameter>(TParameter parameter) where TViewModel : BaseViewModel
        {
            return Device.InvokeOnMainThreadAsync(() => App.Container.Resolve<INavService>().NavigateTo<TViewModel, TParameter>(parameter));
        }

        /// <summary>Takes the back end down, as a lost connection does.</summary>
        public Task StopBackendAsync() => _web.StopAsync();

        public async ValueTask DisposeAsync()
        {
            if (_web != null)
            {
                await _web.StopAsync();
                await _web.DisposeAsync();
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
