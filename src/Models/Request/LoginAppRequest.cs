/*
 * Adds a user name and a password to BaseRequest for login.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class LoginAppRequest : BaseRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
