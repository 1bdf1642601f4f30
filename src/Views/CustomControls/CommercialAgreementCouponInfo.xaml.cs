/*
 * Code-behind for an Rg.Plugins.Popup page, whose constructor just loads its XAML layout.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using drarolix.Views;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;

namespace drarolix.Views.CustomControls
{
    public partial class CommercialAgreementCouponInfoPage : PopupPage
    {
        public CommercialAgreementCouponInfoPage()
        {
            // Builds the controls declared in the paired XAML; named elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}
