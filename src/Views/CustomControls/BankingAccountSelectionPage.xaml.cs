using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views.CustomControls
{
    /// <summary>
    /// Modal list for picking a banking account (NavService.NavigateModalTo).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankingAccountSelectionPage : ContentPage
    {
        public BankingAccountSelectionPage()
        {
            InitializeComponent();
        }
    }
}
