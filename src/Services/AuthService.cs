/*
 * Keeps one user name and password pair in secure storage, each save overwriting the last, and
 * gives it back only to a caller asking for the same user name. The storage calls are waited on
 * synchronously, so each method returns only after storage has answered.
 */
using System;
using System.Threading.Tasks;
using drarolix.Models.Base;
using Xamarin.Essentials;

namespace drarolix.Services
{
    /// <summary>
    /// Keeps the member's account in the device's secure storage.
    /// </summary>
    public class AuthService : IAuthService
    {
        private const string UserNameKey = "Account.UserName";
        private const string PasswordKey = "Account.Password";

        public Task SignInAsync(string clientId, Uri authUrl, Uri callbackUrl, Action<string> tokenCallback, Action<string> errorCallback)
        {
            // The app signs in through its own login call; there is no web sign-in to run.
            errorCallback?.Invoke("Inicio de sesión externo no disponible.");
            return Task.CompletedTask;
        }

        public void SaveLogin(string userName, string password)
        {
            // Null is stored as an empty string, which GetAccount then treats as no saved account.
            SecureStorage.SetAsync(UserNameKey, userName ?? string.Empty).Wait();
            SecureStorage.SetAsync(PasswordKey, password ?? string.Empty).Wait();
        }

        public Account GetAccount(string pvcUserName)
        {
            var userName = SecureStorage.GetAsync(UserNameKey).Result;
            // The comparison is exact and case-sensitive: with "user1" saved, asking for "USER1"
            // returns null, as does asking when nothing was saved.
            if (string.IsNullOrEmpty(userName) || userName != pvcUserName)
                return null;
            return new Account { UserName = userName, Password = SecureStorage.GetAsync(PasswordKey).Result };
        }

        public bool IsHuaweiPhone()
        {
            // Any casing of the manufacturer string matches.
            return string.Equals(DeviceInfo.Manufacturer, "HUAWEI", StringComparison.OrdinalIgnoreCase);
        }
    }
}
