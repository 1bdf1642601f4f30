using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Coupons of one agreement category; choosing one opens its information popup and clears
    /// the selection, so the same coupon opens again.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommercialAgreementPage : ContentPage
    {
        public CommercialAgreementPage()
        {
            InitializeComponent();
        }

        private void Coupons_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.Count == 0)
                return;
            ((ViewModels.CommercialAgreementViewModel)BindingContext).ViewMoreInfoCommand.Execute(null);
            ((CollectionView)sender).SelectedItem = null;
        }
    }
}
