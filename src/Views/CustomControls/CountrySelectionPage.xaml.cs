using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views.CustomControls
{
    /// <summary>
    /// Modal list for picking a country (NavService.NavigateModalTo from the profile).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountrySelectionPage : ContentPage
    {
        public CountrySelectionPage()
        {
            InitializeComponent();
        }
    }
}
