using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Creates or edits one banking account through BankingAccountEditionViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankingAccountEditionPage : ContentPage
    {
        public BankingAccountEditionPage()
        {
            InitializeComponent();
        }
    }
}
