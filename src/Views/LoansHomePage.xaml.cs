using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// The LOAN menu; each button runs its item's action with the item's option.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoansHomePage : ContentPage
    {
        public LoansHomePage()
        {
            InitializeComponent();
        }
    }
}
