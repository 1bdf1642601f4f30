using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views.CustomControls
{
    /// <summary>
    /// Modal list for picking a savings account (NavService.NavigateModalTo).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavingAccountSelectionPage : ContentPage
    {
        public SavingAccountSelectionPage()
        {
            InitializeComponent();
        }
    }
}
