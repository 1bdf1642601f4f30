/*
 * Starts the app through Phone and checks start-up: with the back end up, the news carousel inside
 * the master-detail page; with it down, the About page and a loading alert.
 */
using drarolix.ViewModels;
using drarolix.Views;
using FormsPlatform;
using Xamarin.Forms;

namespace drarolix.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task Start_LoadsParametersAndShowsTheNewsCarousel()
        {
            await using var phone = await Phone.StartAsync();

            var page = await phone.Shows<NewsCarouselPage>();

            Assert.IsType<MainMasterDetailPage>(phone.App.MainPage);
            var viewModel = await Phone.WaitFor(() => page.BindingContext as NewsCarouselViewModel, "the carousel's view model");
            // Polls for up to 15 seconds until two news items are bound.
            await Phone.WaitFor(() => viewModel.Items.Count == 2, "the carousel news");
        }

        [Fact]
        public async Task Start_WithTheBackEndDown_ShowsAboutAndTheAlert()
        {
            // No server starts, so ApiUrl points at a port nothing listens on.
            await using var phone = await Phone.StartAsync(backend: false);

            await phone.Shows<AboutPage>();
            await Phone.Alert("Ocurrió un problema cargando la App");
        }
    }
}
