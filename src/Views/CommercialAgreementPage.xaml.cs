using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Coupons of one agreement category; choosing one opens its information popup.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommercialAgreementPage : ContentPage
    {
        public CommercialAgreementPage()
        {
            InitializeComponent();
        }
    }
}
