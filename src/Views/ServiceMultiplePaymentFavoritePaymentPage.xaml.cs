using drarolix.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceMultiplePaymentFavoritePaymentPage
    {
        public ServiceMultiplePaymentFavoritePaymentPage()
        {
            // Builds the controls declared in XAML; named controls are null until this runs.
            InitializeComponent();
        }
    }
}
