using System.IO;
using Xamarin.Essentials;

namespace drarolix.DataBase
{
    /// <summary>
    /// Local files live in the app's data folder.
    /// </summary>
    public class PathService : IPathService
    {
        public string GetPath(string fileName)
        {
            return Path.Combine(FileSystem.AppDataDirectory, fileName);
        }
    }
}
