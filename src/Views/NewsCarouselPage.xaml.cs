using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Carousel of news, exchange ticker, social buttons and the login button. Built with no
    /// arguments by the start, it resolves its own view model when it first appears (the
    /// navigation service is registered by then) and runs its Init; a page that NavService
    /// creates already has its view model, and NavService runs Init.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsCarouselPage : ContentPage
    {
        public NewsCarouselPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext is NewsCarouselViewModel) return;
            var viewModel = App.Container.Resolve<NewsCarouselViewModel>();
            BindingContext = viewModel;
            await viewModel.Init();
        }
    }
}
