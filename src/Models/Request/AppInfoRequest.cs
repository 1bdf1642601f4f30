/*
 * Adds an AppName string to BaseRequest to name the calling app.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class AppInfoRequest : BaseRequest
    {
        public string AppName { get; set; }
    }
}
