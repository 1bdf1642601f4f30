using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Start screen: the logo and the progress of the parameter load. Its creator sets the
    /// LoadingParametersViewModel as BindingContext and runs its Init.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingParametersPage : ContentPage
    {
        public LoadingParametersPage()
        {
            InitializeComponent();
        }
    }
}
