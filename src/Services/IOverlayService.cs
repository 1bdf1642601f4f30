/*
 * Contract for showing an overlay on a view, configured by ShowCaseConfig, and hiding it.
 */
using drarolix.Models.Base;
using Xamarin.Forms;

namespace drarolix.Services
{
    public interface IOverlayService
    {
        void AddOverlay(View onView, ShowCaseConfig config);

        void HideOverlay();
    }
}
