using Xamarin.Forms;

namespace drarolix.Views.Renderers
{
    /// <summary>
    /// Tells that a process went through (opened as a modal for the route ReturnUrl); its button
    /// closes it.
    /// </summary>
    public class SuccessfulPage : ContentPage
    {
        public string ReturnUrl { get; }

        public SuccessfulPage(string returnUrl, string title, string message)
        {
            ReturnUrl = returnUrl;
            Title = title;
            var close = new Button { Text = "Aceptar" };
            close.Clicked += async (sender, e) => await Navigation.PopModalAsync();
            Content = new StackLayout
            {
                Padding = new Thickness(20),
                Children = { new Label { Text = title, FontAttributes = FontAttributes.Bold }, new Label { Text = message }, close }
            };
        }
    }
}
