using Lottie.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace drarolix.Views
{
    /// <summary>
    /// Popup that plays a Lottie animation once it appears; when the animation finishes it runs
    /// the BindingContext's LottieFinishCommand, which closes the popup.
    /// </summary>
    public class PopupLottiePage : PopupPage
    {
        public PopupLottiePage(string animation) : this(animation, RepeatMode.Restart)
        {
        }

        public PopupLottiePage(string animation, RepeatMode repeatMode)
        {
            CloseWhenBackgroundIsClicked = false;
            var animationView = new AnimationView
            {
                Animation = animation,
                RepeatMode = repeatMode,
                AutoPlay = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 250,
                HeightRequest = 250,
            };
            animationView.SetBinding(AnimationView.FinishedAnimationCommandProperty, "LottieFinishCommand");
            Content = animationView;
        }
    }
}
