/*
 * Groups three parts: app info, version info and user info.
 */
namespace drarolix.Models.Base
{
    public class AppData
    {
        public AppInfo AppInfo { get; set; }
        public AppVersion AppVersionInfo { get; set; }
        public UserData UserInfo { get; set; }
    }
}
