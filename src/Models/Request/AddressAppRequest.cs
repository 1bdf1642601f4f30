/*
 * Sends an AddressItem together with the AddressAction to apply to it.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class AddressAppRequest : BaseRequest
    {
        public AddressAction Action { get; set; }

        public AddressItem Data { get; set; }
    }
}
