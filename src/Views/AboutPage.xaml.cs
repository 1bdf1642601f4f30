using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// About screen; built with no arguments, it resolves its own AboutViewModel when it first
    /// appears, unless its creator set one.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext is AboutViewModel) return;
            var viewModel = App.Container.Resolve<AboutViewModel>();
            BindingContext = viewModel;
            await viewModel.Init();
        }
    }
}
