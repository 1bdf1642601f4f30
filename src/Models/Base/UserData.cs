/*
 * Holds a user's id, login and display names, email, TFA secret key and an expired-password flag;
 * LoginAppResponse returns it.
 */
namespace drarolix.Models.Base
{
    public class UserData
    {
        public int UserID { get; set; }
        public string LoginName { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string TFA_SecretKey { get; set; }
        public bool ExpiredPassword { get; set; }
    }
}
