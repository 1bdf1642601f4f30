using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace drarolix.Controls
{
    /// <summary>
    /// A clear layer pushed under a selection popup, as high as the page's form: a tap on it
    /// closes the selection and itself.
    /// </summary>
    public class ClosePopupControl : PopupPage
    {
        public ClosePopupControl(int height)
        {
            BackgroundColor = Color.Transparent;
            var layer = new BoxView { Color = Color.Transparent, HeightRequest = height };
            var tap = new TapGestureRecognizer();
            tap.Tapped += async (sender, e) => await PopupNavigation.Instance.PopAllAsync();
            layer.GestureRecognizers.Add(tap);
            Content = layer;
        }
    }
}
