// Stands in for Plugin.LatestVersion (asks the app store for the newest published version). The store
// answers the installed version (Xamarin.Essentials.AppInfo.VersionString); opening the app's store page
// is counted in CrossLatestVersion.StoreOpenedCount.
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Plugin.LatestVersion
{
    public static class CrossLatestVersion
    {
        public static LatestVersion Current { get; } = new LatestVersion();

        /// <summary>How many times the app's store page was opened.</summary>
        public static int StoreOpenedCount { get; set; }
    }

    public class LatestVersion
    {
        public string InstalledVersionNumber => AppInfo.VersionString;

        public Task<string> GetLatestVersionNumber() => Task.FromResult(AppInfo.VersionString);

        public async Task<bool> IsUsingLatestVersion() => InstalledVersionNumber == await GetLatestVersionNumber();

        public Task OpenAppInStore()
        {
            CrossLatestVersion.StoreOpenedCount++;
            return Task.CompletedTask;
        }
    }
}
