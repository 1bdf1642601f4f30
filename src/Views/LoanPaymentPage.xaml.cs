using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Loan payment from a savings account chosen in the savings selection modal.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoanPaymentPage : ContentPage
    {
        public LoanPaymentPage()
        {
            InitializeComponent();
        }
    }
}
