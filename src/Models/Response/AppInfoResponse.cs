/*
 * Reply bundling the IResponse SessionTag with one AppInfo object and one AppVersion object.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class AppInfoResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public AppInfo AppInfo { get; set; }
        public AppVersion AppVersionInfo { get; set; }
    }
}
