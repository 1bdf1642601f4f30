/*
 * Contract for authentication: an async sign-in that reports a token or an error through
 * callbacks, saving and reading login data, and the IsHuaweiPhone check.
 */
using System;
using System.Threading.Tasks;
using drarolix.Models.Base;

namespace drarolix.Services
{
    public interface IAuthService
    {
        Task SignInAsync(string clientId, Uri authUrl, Uri callbackUrl, Action<string> tokenCallback, Action<string> errorCallback);

        void SaveLogin(string userName, string password);

        Account GetAccount(string pvcUserName );

        bool IsHuaweiPhone();
    }

}
