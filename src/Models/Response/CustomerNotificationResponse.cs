/*
 * Reply with the IResponse SessionTag, the push notifications, and an unread count that is set on
 * its own rather than computed from the list.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class CustomerNotificationResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<PushNotificationItem> PushNotifications { get; set; }
        public int UnreadedCount { get; set; }
    }
}
