/*
 * Contract for the observable shredding queue: add paths, detect and refresh changes on disk, read
 * drive information and build a shredding operation from the queue.
 */
using System.Collections.ObjectModel;
using FileShredder.Models;
using FileShredderWrap;

namespace FileShredder.Core
{
    public interface IShreddingQueueManager
    {
        ObservableCollection<FileSystemItem> ShreddingQueue { get; }

        ReadOnlyDictionary<string, CDriveInfo> getDrivesInfo();
        void addItemToQueue(string path, bool isFile);
        bool hasQueueChanged();
        void refreshShreddingQueue();
        IShreddingOperation getShreddingOperation();
    }
}
