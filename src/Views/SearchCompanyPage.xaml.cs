using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Company search of the generic app; built with no arguments, it resolves its own view model
    /// when it first appears, unless NavService set one.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchCompanyPage : ContentPage
    {
        public SearchCompanyPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext is SearchCompanyViewModel) return;
            var viewModel = App.Container.Resolve<SearchCompanyViewModel>();
            BindingContext = viewModel;
            await viewModel.Init();
        }
    }
}
