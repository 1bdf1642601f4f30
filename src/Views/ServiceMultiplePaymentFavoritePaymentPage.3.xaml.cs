using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceMultiplePaymentFavoritePaymentPage : Renderers.GradientContentPage
    {
        #region fields



        #endregion fields

        #region constructors



        #endregion constructors

        #region methods



        #endregion methods
    }
}
