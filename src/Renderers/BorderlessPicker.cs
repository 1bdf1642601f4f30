using Xamarin.Forms;

namespace drarolix.Renderers
{
    /// <summary>
    /// A picker that the platform renderer draws without its underline; the frame around it gives
    /// the border.
    /// </summary>
    public class BorderlessPicker : Picker
    {
    }
}
