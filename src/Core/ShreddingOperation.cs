/*
 * Resolves a shredding method for each listed file and folder, then on one background thread
 * overwrites and deletes the files before emptying and removing the folders, all through one
 * CShredder. A running file number is shared between top-level files and files found inside
 * folders, and each report goes through a ProgressCalculator. Events go through the context
 * captured by start, so start must be called on the thread that should receive them. Neither stop
 * flag is ever reset, so stop and Dispose end this operation and its shredder for good.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using FileShredder.Models;
using FileShredderWrap;

namespace FileShredder.Core
{
    /// <summary>
    /// Shreds the listed files, then the contents of the listed folders, on a worker thread.
    /// Events are raised through the SynchronizationContext that was current at start.
    /// </summary>
    public class ShreddingOperation : IShreddingOperation
    {
        public ShreddingOperation(CShredder shredder, Dictionary<string, ItemsForShredding> items, ReadOnlyDictionary<string, CDriveInfo> drivesInfo)
        {
            m_shredder   = shredder;
            m_items      = items;
            m_drivesInfo = drivesInfo;
        }

        public int ItemsForRemovingCount
        {
            // Each listed folder counts as one item, whatever it contains, and
            // PopulatedRootFolders are not counted. Example: two files and one folder on c:\ plus
            // one file on d:\ give 4.
            get { return m_items.Values.Sum(x => x.FilesForRemoving.Count + x.FoldersForRemoving.Count); }
        }

        public int FailedItems { get; private set; }

        public event Action<ShreddingStateChange> StatusChanged;
        public event Action ShreddingFinished;

        public void start(Dictionary<CDriveType, CAlgorithmType> selectedAlgorithms)
        {
            // On the WPF UI thread this is the dispatcher's context, so handlers run there; when
            // it is null, raise calls them on the worker thread.
            m_context = SynchronizationContext.Current;
            m_worker  = new Thread(() => run(selectedAlgorithms));
            // A background thread does not keep the process alive once every foreground thread has
            // ended.
            m_worker.IsBackground = true;
            m_worker.Start();
        }

        public void stop()
        {
            // The flag ends run and shredFolder between files; the shredder's own stop cuts the
            // current file short at its next block.
            m_stopped = true;
            m_shredder.stop();
        }

        public void Dispose()
        {
            stop();
            // Waits for run to return, so the shredder is not disposed in the middle of a write;
            // m_worker is null when start was never called.
            m_worker?.Join();
            m_shredder.Dispose();
        }

        /// <summary>
        /// The method for an item: none where secure removal is not available or the drive is
        /// unknown, else the selected one for the drive type, else the default of Settings.
        /// </summary>
        internal CAlgorithmType getAlgorithm(string drive, FileSystemItem item, Dictionary<CDriveType, CAlgorithmType> selectedAlgorithms)
        {
            CDriveInfo    driveInfo;
            CAlgorithmType algorithm;
            // A flagged item, a missing drive table or a drive absent from it all give CNo, which
            // makes CShredder delete without overwriting.
            if (item.SecureRemovalNotAvailable || m_drivesInfo == null || !m_drivesInfo.TryGetValue(drive, out driveInfo))
            {
                return CAlgorithmType.CNo;
            }
            // Example: a drive known as CHDD with {CHDD: CGost} selected gives CGost; with no CHDD
            // entry the Settings default is used.
            if (selectedAlgorithms != null && selectedAlgorithms.TryGetValue(driveInfo.DriveType, out algorithm))
            {
                return algorithm;
            }
            return new Settings().SelectedAlgorithms[driveInfo.DriveType];
        }

        private void run(Dictionary<CDriveType, CAlgorithmType> selectedAlgorithms)
        {
            // Methods are resolved for every item before the first write, so no lookup happens
            // between files.
            var  files    = m_items.SelectMany(x => x.Value.FilesForRemoving.Select(f => Tuple.Create(f, getAlgorithm(x.Key, f, selectedAlgorithms)))).ToList();
            var  folders  = m_items.SelectMany(x => x.Value.FoldersForRemoving.Select(f => Tuple.Create(f, getAlgorithm(x.Key, f, selectedAlgorithms)))).ToList();
            // Only the top-level file and folder counts are given; files found inside folders
            // still take numbers from the same index.
            var  progress = new ProgressCalculator((uint)files.Count, (uint)folders.Count);
            // Running file number for GetProgress, increased here and, by reference, inside
            // shredFolder.
            uint index    = 0;

            foreach (var file in files)
            {
                if (m_stopped)
                {
                    break;
                }
                // The result is ignored; a file that survives shows up later through Exists.
                shredFile(file.Item1.Path, file.Item2, progress, index++);
            }
            foreach (var folder in folders)
            {
                if (m_stopped)
                {
                    break;
                }
                shredFolder(folder.Item1.Path, folder.Item2, progress, ref index);
            }

            // Only listed items are counted, so a remaining folder counts once however many of its
            // files remain. Example: three files with one left plus one folder left give 2.
            FailedItems = files.Count(x => x.Item1.Exists) + folders.Count(x => x.Item1.Exists);
            // Raised after a stop as well, so listeners see the end of every run.
            raise(() => ShreddingFinished?.Invoke());
        }

        /// <summary>
        /// Depth first: subfolders, then the folder's files, then the folder itself once empty.
        /// </summary>
        private void shredFolder(string path, CAlgorithmType algorithm, ProgressCalculator progress, ref uint index)
        {
            try
            {
                // Subfolders come first, so this folder is empty by the time its own delete runs.
                foreach (var directory in Directory.GetDirectories(path))
                {
                    // An exception inside a subfolder is caught in that call, so the loop goes on
                    // to the next sibling.
                    shredFolder(directory, algorithm, progress, ref index);
                }
                foreach (var file in Directory.GetFiles(path))
                {
                    if (m_stopped)
                    {
                        return;
                    }
                    shredFile(file, algorithm, progress, index++);
                }
                // The non-recursive delete throws when anything remains, such as a file the
                // shredder could not remove; the catch then leaves the folder in place.
                Directory.Delete(path, false);
            }
            catch (Exception)
            {}
        }

        private void shredFile(string path, CAlgorithmType algorithm, ProgressCalculator progress, uint index)
        {
            // A 0 report marks the file as started before its first block is written.
            reportStatus(path, progress.GetProgress(index, 0));
            // CShredder's percent for this file, from 0 to 100, is passed with the file's number
            // to GetProgress to form the overall figure.
            m_shredder.shredFile(path, algorithm, percent => reportStatus(path, progress.GetProgress(index, percent)));
        }

        private void reportStatus(string path, double progress)
        {
            // The overall figure is truncated to a whole number.
            var state = new ShreddingStateChange(path, (int)progress);
            raise(() => StatusChanged?.Invoke(state));
        }

        private void raise(Action action)
        {
            if (m_context != null)
            {
                // Post queues the call and returns at once, so handlers run later on the captured
                // context while the worker goes on.
                m_context.Post(_ => action(), null);
            }
            else
            {
                action();
            }
        }

        private readonly CShredder                              m_shredder;
        private readonly Dictionary<string, ItemsForShredding>  m_items;
        private readonly ReadOnlyDictionary<string, CDriveInfo> m_drivesInfo;
        private SynchronizationContext                          m_context;
        private Thread                                          m_worker;
        /// <summary>
        /// Written by stop on the caller's thread and read by the worker, hence volatile.
        /// </summary>
        private volatile bool                                   m_stopped;
    }
}
