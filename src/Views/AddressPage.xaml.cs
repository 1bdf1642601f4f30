/*
 * Builds the address page by running its code-built layout before the XAML-generated one, then
 * binds the page to AddressViewModel.Instance.
 */
using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressPage : Renderers.GradientContentPage
    {
        public AddressPage()
        {
            InitializeCodeLayout();
            InitializeComponent();

            BindingContext = AddressViewModel.Instance;
        }
    }
}
