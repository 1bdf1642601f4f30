/*
 * Code-behind for a compiled XAML page deriving from GradientContentPage; the constructor only
 * builds its layout.
 */
using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithdrawalSavingsAccountConfirmationPage : drarolix.Views.Renderers.GradientContentPage
    {
        public WithdrawalSavingsAccountConfirmationPage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
