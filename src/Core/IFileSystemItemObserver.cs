/*
 * Contract for watching paths on disk, reporting whether anything changed, then dropping every
 * watch.
 */
namespace FileShredder.Core
{
    public interface IFileSystemItemObserver
    {
        bool ItemsChanged { get; }

        void addObserverOnFolder(string path);
        void addObserverOnFile(string path);
        void stopAndClear();
    }
}
