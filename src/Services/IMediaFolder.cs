/*
 * Contract that exposes a read-only path string for a media folder.
 */
namespace drarolix.Services
{
    public interface IMediaFolder
    {
        string Path { get;}
    }
}
