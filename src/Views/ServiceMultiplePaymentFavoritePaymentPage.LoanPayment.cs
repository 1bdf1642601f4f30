using drarolix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    public partial class ServiceMultiplePaymentFavoritePaymentPage : Renderers.GradientContentPage
    {
        #region fields

        private short OperationType;

        #endregion fields

        #region constructors



        #endregion constructors

        #region methods

        /// <summary>
        /// Throws InvalidCastException if BindingContext is another type, and
        /// NullReferenceException if it is null.
        /// </summary>
        private void CalculateLoanMonthlyPayment()
        {
            ((ServiceMultiplePaymentFavoritePaymentViewModel)BindingContext).LOANCalculateMonthlyPaymentDue();
        }

        #endregion methods
    }
}
