/*
 * A user name and a password, both kept as plain strings.
 */
namespace drarolix.Models.Base
{
    public class Account
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
