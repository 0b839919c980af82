/*
 * Keeps the queued roots, each built as a File or Folder model from the icon and type caches, and
 * keeps an observer watching each root on disk. Adding checks the disk and the drive table first;
 * refreshing drops whatever has vanished and rebuilds every watch. Building an operation walks
 * each ticked or partly ticked root down to its ticked items, groups them by drive, drops groups
 * that are not valid and hands the rest to the IShredder. When that operation finishes, the queue
 * refreshes itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using FileShredder.Models;
using FileShredder.Utils;
using FileShredderWrap;

namespace FileShredder.Core
{
    /// <summary>
    /// Holds the queued roots, watches them on disk and builds the shredding operation from what
    /// is ticked. Items are keyed by lower-cased drive root, as Shredder keys drives.
    /// </summary>
    public class ShreddingQueueManager : IShreddingQueueManager
    {
        /// <summary>
        /// Both caches are optional; without them the models get no icon or type name, and Type
        /// falls back to the model's own text.
        /// </summary>
        public ShreddingQueueManager(IShredder shredder, IconCache iconCache = null, FiletypeCache typeCache = null)
        {
            m_shredder      = shredder;
            m_iconCache     = iconCache;
            m_typeCache     = typeCache;
            ShreddingQueue  = new ObservableCollection<FileSystemItem>();
            // The observer is built with this manager.
            m_observer      = new FileSystemItemObserver(this);
        }

        public ObservableCollection<FileSystemItem> ShreddingQueue { get; private set; }

        public ReadOnlyDictionary<string, CDriveInfo> getDrivesInfo()
        {
            return m_shredder.getDrivesInfo();
        }

        /// <summary>
        /// A path already queued is skipped. A missing path, or one that can't be watched, throws
        /// ArgumentException.
        /// </summary>
        public void addItemToQueue(string path, bool isFile)
        {
            // Duplicates are matched case-insensitively, so C:\A.txt and c:\a.txt count as one
            // entry.
            if (ShreddingQueue.Any(x => String.Equals(x.Path, path, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            // The kind must match, so a folder path passed with isFile true also throws.
            if (isFile ? !System.IO.File.Exists(path) : !Directory.Exists(path))
            {
                throw new ArgumentException();
            }

            var  drivesInfo                = getDrivesInfo();
            // Items on a drive absent from the drive table, or with no table at all, are flagged;
            // ShreddingOperation resolves flagged items to CNo.
            bool secureRemovalNotAvailable = drivesInfo == null || !drivesInfo.ContainsKey(getDrive(path));
            FileSystemItem item = isFile ? (FileSystemItem)new Models.File(path, secureRemovalNotAvailable, m_iconCache, m_typeCache)
                                         : new Folder(path, secureRemovalNotAvailable, m_iconCache, m_typeCache);
            observe(item);
            ShreddingQueue.Add(item);
        }

        public bool hasQueueChanged()
        {
            return m_observer.ItemsChanged;
        }

        /// <summary>
        /// Drops every queued or loaded item that no longer exists and watches the rest anew.
        /// </summary>
        public void refreshShreddingQueue()
        {
            // A copy is walked because removing from the collection while enumerating it would
            // throw.
            foreach (var item in ShreddingQueue.ToList())
            {
                if (!item.Exists)
                {
                    ShreddingQueue.Remove(item);
                }
                else if (item is Folder)
                {
                    removeMissingChildren((Folder)item);
                }
            }

            // Every watch is dropped and rebuilt for the roots that remain.
            m_observer.stopAndClear();
            foreach (var item in ShreddingQueue)
            {
                observe(item);
            }
        }

        /// <summary>
        /// Ticked roots and, inside mixed folders, ticked loaded children, grouped by drive. Null
        /// when nothing is ticked.
        /// </summary>
        public IShreddingOperation getShreddingOperation()
        {
            var items = new Dictionary<string, ItemsForShredding>();
            // Ticked (true) and partly ticked (null) roots pass; unticked (false) roots are
            // skipped.
            foreach (var root in ShreddingQueue.Where(x => x.IsSelectedForShredding != false))
            {
                string drive = getDrive(root.Path);
                if (!items.ContainsKey(drive))
                {
                    items.Add(drive, new ItemsForShredding(new List<Models.File>(), new List<Folder>(), new List<Folder>()));
                }
                // A partly ticked root is kept whole in PopulatedRootFolders besides its ticked
                // children; the cast relies on only folders holding the mixed state.
                if (root.IsSelectedForShredding == null)
                {
                    items[drive].PopulatedRootFolders.Add((Folder)root);
                }
                // Example: root folder A partly ticked, with child file b ticked and child folder
                // c unticked, adds A to PopulatedRootFolders and b to FilesForRemoving.
                collectSelected(root, items[drive]);
            }

            // Groups failing ItemsAreValid are dropped; when none remain there is nothing to hand
            // to the shredder.
            var validItems = items.Where(x => x.Value.ItemsAreValid).ToDictionary(x => x.Key, x => x.Value);
            if (validItems.Count == 0)
            {
                return null;
            }
            var operation = m_shredder.getShreddingOperation(validItems);
            if (operation != null)
            {
                // After the run the queue drops whatever was shredded; when the operation posts
                // its events through a context, this runs on that thread.
                operation.ShreddingFinished += refreshShreddingQueue;
            }
            return operation;
        }




        private static string getDrive(string path)
        {
            // Example: C:\Temp\x.txt gives c:\.
            return Path.GetPathRoot(path).ToLower();
        }

        private void observe(FileSystemItem item)
        {
            if (item is Folder)
            {
                m_observer.addObserverOnFolder(item.Path);
            }
            else
            {
                m_observer.addObserverOnFile(item.Path);
            }
        }

        private static void collectSelected(FileSystemItem item, ItemsForShredding items)
        {
            // A ticked item is taken whole without looking below it, so a ticked folder's contents
            // are left to folder shredding.
            if (item.IsSelectedForShredding == true)
            {
                if (item is Folder)
                {
                    items.FoldersForRemoving.Add((Folder)item);
                }
                else
                {
                    items.FilesForRemoving.Add((Models.File)item);
                }
            }
            else if (item.IsSelectedForShredding == null)
            {
                foreach (var child in ((Folder)item).VisibleChildren)
                {
                    collectSelected(child, items);
                }
            }
        }

        private static void removeMissingChildren(Folder folder)
        {
            // Children that were never loaded are null and have nothing to prune.
            if (folder.VisibleChildren == null)
            {
                return;
            }
            // Copied so that RemoveChild can change the child list during the walk.
            foreach (var child in folder.VisibleChildren.ToList())
            {
                if (!child.Exists)
                {
                    folder.RemoveChild(child);
                }
                else if (child is Folder)
                {
                    removeMissingChildren((Folder)child);
                }
            }
        }

        private readonly IShredder               m_shredder;
        private readonly IconCache               m_iconCache;
        private readonly FiletypeCache           m_typeCache;
        private readonly IFileSystemItemObserver m_observer;
    }
}
