/*
 * Returns the access token, customer id, company short name and UserData from a login, along with
 * the session tag.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class LoginAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public string AccessToken { get; set; }
        public int CustomerId { get; set; }
        public string CompanyShortName { get; set; }
        public UserData UserData { get; set; }
    }
}
