using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// The figures of a savings transfer, with confirm and cancel bound to the view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransferSavingsAccountConfirmationPage : drarolix.Views.Renderers.GradientContentPage
    {
        public TransferSavingsAccountConfirmationPage()
        {
            InitializeComponent();
        }
    }
}
