/*
 * Wires an AgendaCancellationViewModel into the page's controls. The view model becomes the
 * binding context, then the display labels, the cancellation list and the buttons get
 * property-path bindings to it. After this one call, later view-model changes reach the UI without
 * further code.
 */
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using Xamarin.Forms;

namespace drarolix.Views
{
    public partial class AgendaCancellationPage : GradientContentPage
    {
        public static void Bind(BindableObject b, AgendaCancellationViewModel vm)
        {
            // The explicit cast throws InvalidCastException if b is any other type.
            var page = (AgendaCancellationPage)b;

            page.AgendaCancellationPageInstance.BindingContext = vm;
            page.AgendaCancellationPageInstance.SetBinding(Page.TitleProperty, "Title");
            // The pattern match silently skips the binding when the frame holds null or a
            // non-Label view; the same holds for each frame below.
            if (page.xTitleFrame.Content is Label titleLabel)
            {
                titleLabel.SetBinding(Label.TextProperty, "eEventItem.title");
            }
            if (page.xDateFrame.Content is Label dateLabel)
            {
                dateLabel.SetBinding(Label.TextProperty, "eEventItem.schedule");
            }
            if (page.xSiteFrame.Content is Label siteLabel)
            {
                siteLabel.SetBinding(Label.TextProperty, "eEventItem.Site");
            }
            if (page.xServiceFrame.Content is Label serviceLabel)
            {
                serviceLabel.SetBinding(Label.TextProperty, "eEventItem.ServiceType");
            }
            if (page.xProfessionalFrame.Content is Label professionalLabel)
            {
                professionalLabel.SetBinding(Label.TextProperty, "eEventItem.Professional");
            }
            if (page.xCancellationFrame.Content is ListView cancellationListView)
            {
                cancellationListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "CancellationList");
                // TwoWay lets the user's row selection write back into SelectedCancellation.
                cancellationListView.SetBinding(ListView.SelectedItemProperty, "SelectedCancellation", BindingMode.TwoWay);
            }
            // Command and enabled state come from two separate paths, so the button's availability
            // is governed through IsEnabledCR.
            page.xCancellationButton.SetBinding(Button.CommandProperty, "InsertCancellationProcessCommand");
            page.xCancellationButton.SetBinding(Button.IsEnabledProperty, "IsEnabledCR");
            page.xBackButton.SetBinding(Button.CommandProperty, "BackProcessCommand");
        }
    }
}
