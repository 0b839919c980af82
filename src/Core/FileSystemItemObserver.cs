/*
 * Watches folders and single files for created, deleted or renamed entries, and raises the shared
 * ItemsChanged flag when any watcher fires. Each add call creates FileSystemWatcher instances and
 * keeps them in a list guarded by one lock. stopAndClear disables and disposes them all and resets
 * the flag, so the observer can be reused for a new set of paths. Once set, the flag stays true
 * until stopAndClear, so it tells whether something changed since the last reset but not what
 * changed.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FileShredder.Core
{
    public class FileSystemItemObserver : IFileSystemItemObserver
    {
        public bool          ItemsChanged             { get; private set; }


        public FileSystemItemObserver(IShreddingQueueManager shreddingQueueManager)
        {
            ItemsChanged = false;
            if(shreddingQueueManager == null)
            {
                throw new ArgumentException();
            }
            m_locker        = new Object();
            m_watchersList  = new List<FileSystemWatcher>();
        }



        public void addObserverOnFolder(string path)
        {
	        try
	        {   
                // Holding the lock across both calls keeps stopAndClear from running between them;
                // the nested lock in addObserver takes the same monitor, which is reentrant, so it
                // does not block.
                lock (m_locker)
                {
                    // A folder is watched twice: its contents recursively, and the folder itself
                    // through its parent directory filtered by its own name, so renaming or
                    // deleting the folder itself also sets the flag. The parent comes first, so a
                    // folder without one, such as a drive root, leaves no watcher behind.
                    addObserver(Path.GetDirectoryName(path), Path.GetFileName(path), false);
                    addObserver(path, @"*.*", true);
                }
            }
            catch (Exception)
            {
		        // Any failure, including a path that does not exist, reaches the caller as a bare
		        // ArgumentException without the original exception.
		        throw new ArgumentException();
	        }
        }

        public void addObserverOnFile(string path)
        {
	        try
	        {		        
		        // A file is watched through its parent directory with its own name as the filter,
		        // so only events for that name are seen.
		        addObserver(Path.GetDirectoryName(path), Path.GetFileName(path), false);
            }
            catch (Exception)
            {
		        throw new ArgumentException();
	        }
        }

        public void stopAndClear()
        {
            ItemsChanged = false;
            lock(m_locker)
            {
                foreach (var watcher in m_watchersList)
                {
                    watcher.EnableRaisingEvents = false;
                    watcher.Dispose();
                }
                m_watchersList.Clear();
            }
        }





        private void addObserver(string path, string filter, bool includeSubdirectories)
        {
            lock(m_locker)
            {
			    FileSystemWatcher watcher = new FileSystemWatcher(path, filter);
			    // Only name changes are tracked, so edits to contents or attributes raise no
			    // events.
			    watcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName);
			    watcher.Changed              += OnChanged;
			    watcher.Created              += OnChanged;
			    watcher.Deleted              += OnChanged;
			    watcher.Renamed              += OnChanged;
			    watcher.IncludeSubdirectories = includeSubdirectories;
			    watcher.EnableRaisingEvents   = true;
                
                m_watchersList.Add(watcher);
            }
        }


        /// <summary>
        /// Runs on a watcher's thread-pool thread for an event from any watcher; it only sets the
        /// flag and ignores which path changed.
        /// </summary>
        private void OnChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            ItemsChanged = true;
        }



        private Object                  m_locker;
        private List<FileSystemWatcher> m_watchersList;
    }
}
