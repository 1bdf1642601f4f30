using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// The customer's beneficiaries; a tap edits one, the toolbar adds one. NavService runs the
    /// first Init; coming back from the edition page reloads the list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerBeneficiaryPage : ContentPage
    {
        private bool _Appeared;

        public CustomerBeneficiaryPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (_Appeared && BindingContext is CustomerBeneficiaryViewModel vm) await vm.Init();
            _Appeared = true;
        }
    }
}
