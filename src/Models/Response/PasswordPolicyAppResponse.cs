/*
 * Returns only the SessionTag call info for the password policy.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class PasswordPolicyAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
