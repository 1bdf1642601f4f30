/*
 * Status and caller details carried with a call: a success flag, a message and validations, plus
 * customer id, user id and device platform, filled in at creation where they are known.
 */
using System.Collections.Generic;
using drarolix.Helpers;
using Xamarin.Essentials;

namespace drarolix.Models.Base
{
    public class BaseCallInfo
    {
        public BaseCallInfo()
        {
            // A HUAWEI device is reported by its maker name, any other device by its platform
            // name.
            Platform = DeviceInfo.Manufacturer == "HUAWEI" ? "HUAWEI" : DeviceInfo.Platform.ToString();
            // The signed-in session's ids, so a request carries them from the moment it is built.
            CustomerID = Settings.ApiCustomerID;
            UserID = App.Container?.Resolve<AppData>()?.UserInfo?.UserID ?? 0;
        }

        public bool IsSuccessFull { get; set; }
        public string Message { get; set; }
        public List<ValidationItem> Validations { get; set; }
        public int AppVersionID { get; set; }
        public int CustomerID { get; set; }
        public int UserID { get; set; }
        public string Platform { get; set; }
    }
}
