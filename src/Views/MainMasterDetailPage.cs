using drarolix.ViewModels;
using Xamarin.Forms;

namespace drarolix.Views
{
    /// <summary>
    /// The app's frame: the side menu of MainMasterDetailViewModel and the given detail
    /// navigation page. The menu's view model is resolved when the frame first appears, once the
    /// navigation service is registered.
    /// </summary>
    public class MainMasterDetailPage : MasterDetailPage
    {
        public MainMasterDetailPage(NavigationPage detail)
        {
            var menu = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
            menu.ItemTemplate.SetBinding(TextCell.TextProperty, "Name");
            menu.ItemTemplate.SetBinding(TextCell.CommandProperty, "Action");
            menu.ItemTemplate.SetBinding(TextCell.CommandParameterProperty, "Option");
            menu.SetBinding(ListView.ItemsSourceProperty, nameof(MainMasterDetailViewModel.MenuItems));
            Master = new ContentPage { Title = "Menú", Content = menu };
            Master.SetBinding(TitleProperty, nameof(MainMasterDetailViewModel.Title));
            Detail = detail;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext is MainMasterDetailViewModel)
                return;
            var viewModel = App.Container.Resolve<MainMasterDetailViewModel>();
            BindingContext = viewModel;
            await viewModel.Init();
        }
    }
}
