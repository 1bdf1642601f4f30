using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// The member's banking accounts; a tap edits one, the toolbar adds one. NavService runs the
    /// first Init; coming back from the edition page reloads the list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankingAccountsPage : ContentPage
    {
        private bool _Appeared;

        public BankingAccountsPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (_Appeared && BindingContext is BankingAccountsViewModel vm) await vm.Init();
            _Appeared = true;
        }
    }
}
