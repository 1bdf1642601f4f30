/*
 * Builds a XAML-compiled Xamarin.Forms page, running BuildLayout before InitializeComponent loads
 * the page's XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoanaApplicationConfirmationPage
    {
        public LoanaApplicationConfirmationPage()
        {
            BuildLayout();
            InitializeComponent();
        }
    }
}
