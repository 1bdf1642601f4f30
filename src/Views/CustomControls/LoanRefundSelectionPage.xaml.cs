using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views.CustomControls
{
    /// <summary>
    /// Modal list for checking the loans to consolidate (NavService.NavigateModalTo).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoanRefundSelectionPage : ContentPage
    {
        public LoanRefundSelectionPage()
        {
            InitializeComponent();
        }
    }
}
