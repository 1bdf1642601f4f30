/*
 * Declares PushNotificationItem as an empty class with no members or behavior.
 */
namespace drarolix.Models.Base
{
    public class PushNotificationItem
    {
    }
}
