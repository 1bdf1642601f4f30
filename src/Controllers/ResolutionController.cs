using Xamarin.Forms;

namespace drarolix.Controllers
{
    /// <summary>
    /// Keeps the height of the page being laid out, so pages size their elements as a share of
    /// the screen.
    /// </summary>
    public static class ResolutionController
    {
        private static Page _Page;

        public static double PgHeight { get; private set; }

        public static void ApplyResolution(Page page)
        {
            _Page = page;
            ApplyResolutionBase();
        }

        public static void ApplyResolutionBase()
        {
            if (_Page != null && _Page.Height > 0)
            {
                PgHeight = _Page.Height;
            }
        }
    }
}
