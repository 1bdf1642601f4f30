using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace drarolix.Views.Renderers
{
    /// <summary>
    /// Base page of the app's forms: holds the two colours of its background gradient (drawn by
    /// the platform renderer) and the helpers the pages share.
    /// </summary>
    public class GradientContentPage : ContentPage
    {
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(GradientContentPage), Color.Default);

        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(GradientContentPage), Color.Default);

        public Color StartColor
        {
            get { return (Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        public Color EndColor
        {
            get { return (Color)GetValue(EndColorProperty); }
            set { SetValue(EndColorProperty, value); }
        }

        public Color ShellBackgroundColor { get; set; }

        /// <summary>
        /// Hook for pages that prepare their controls again before they show.
        /// </summary>
        protected virtual void SetOnAppearing()
        {
        }

        /// <summary>
        /// Lets the window shrink above the soft keyboard so the focused entry stays visible.
        /// </summary>
        protected void FixKeyboardBug()
        {
            Xamarin.Forms.Application.Current?.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }

        protected async void ShowConnectionError(Exception ex)
        {
            await DisplayAlert("Error de conexión", ex.Message, "Aceptar");
        }

        protected async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await DisplayAlert("Ayuda", Title, "Aceptar");
        }
    }
}
