namespace drarolix.DataBase
{
    /// <summary>
    /// Where the app keeps its local files.
    /// </summary>
    public interface IPathService
    {
        string GetPath(string fileName);
    }
}
