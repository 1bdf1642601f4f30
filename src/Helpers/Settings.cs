using Xamarin.Essentials;

namespace drarolix.Helpers
{
    /// <summary>
    /// Values kept on the device between runs: the session token, the member, the last user name,
    /// the login choices, the company, and the first API address, which the start sets.
    /// </summary>
    public static class Settings
    {
        public static string ApiUrl
        {
            get => Preferences.Get(nameof(ApiUrl), string.Empty);
            set => Preferences.Set(nameof(ApiUrl), value);
        }

        public static string ApiAuthToken
        {
            get => Preferences.Get(nameof(ApiAuthToken), string.Empty);
            set => Preferences.Set(nameof(ApiAuthToken), value);
        }

        public static int ApiCustomerID
        {
            get => Preferences.Get(nameof(ApiCustomerID), 0);
            set => Preferences.Set(nameof(ApiCustomerID), value);
        }

        public static string LastUserName
        {
            get => Preferences.Get(nameof(LastUserName), string.Empty);
            set => Preferences.Set(nameof(LastUserName), value);
        }

        public static string RememberPassword
        {
            get => Preferences.Get(nameof(RememberPassword), string.Empty);
            set => Preferences.Set(nameof(RememberPassword), value);
        }

        public static string FingerPrintAvailable
        {
            get => Preferences.Get(nameof(FingerPrintAvailable), string.Empty);
            set => Preferences.Set(nameof(FingerPrintAvailable), value);
        }

        public static string Company
        {
            get => Preferences.Get(nameof(Company), string.Empty);
            set => Preferences.Set(nameof(Company), value);
        }
    }
}
