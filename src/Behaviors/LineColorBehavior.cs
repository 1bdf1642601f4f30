using Xamarin.Forms;

namespace drarolix.Behaviors
{
    /// <summary>
    /// The colour of an entry's underline, set by the pages' triggers (the error colour while the
    /// field is invalid) and drawn by the platform renderer.
    /// </summary>
    public static class LineColorBehavior
    {
        public static readonly BindableProperty LineColorProperty =
            BindableProperty.CreateAttached("LineColor", typeof(Color), typeof(LineColorBehavior), Color.Default);

        public static Color GetLineColor(BindableObject view)
        {
            return (Color)view.GetValue(LineColorProperty);
        }

        public static void SetLineColor(BindableObject view, Color value)
        {
            view.SetValue(LineColorProperty, value);
        }
    }
}
