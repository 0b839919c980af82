/*
 * Tests of the shredding queue manager against real files in a temporary folder: adding paths, the
 * tick state of folder trees and what it means for an operation, noticing changes on disk, and how
 * the sort command sets its direction.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using FileShredder.Core;
using FileShredder.Models;
using FileShredder.Models.TreeListView;
using FileShredder.UI.Command;
using Xunit;

namespace FileShredder.Tests
{
    public class QueueTests : TempFolder
    {
        /// <summary>
        /// Each test gets a fresh manager over a real Shredder, as xUnit builds one instance per
        /// test.
        /// </summary>
        private readonly ShreddingQueueManager m_manager = new ShreddingQueueManager(new Shredder());

        [Fact]
        public void AddingQueuesEachPathOnceTickedAndRefusesAMissingOne()
        {
            string first = CreateFile("a.txt");
            m_manager.addItemToQueue(first, true);
            m_manager.addItemToQueue(CreateFile("b.txt"), true);
            m_manager.addItemToQueue(CreateFolder("folder"), false);
            // Adding first again is expected to change nothing: the queue still holds three items.
            m_manager.addItemToQueue(first, true);

            // A path that does not exist makes addItemToQueue throw ArgumentException, the case
            // AddItemsToQueue in Utils catches.
            Assert.Throws<ArgumentException>(() => m_manager.addItemToQueue(System.IO.Path.Combine(Path, "missing.txt"), true));
            Assert.Equal(new[] { "a.txt", "b.txt", "folder" }, m_manager.ShreddingQueue.Select(x => x.Name));
            // The entry added with isFiles false is a Folder.
            Assert.IsType<Folder>(m_manager.ShreddingQueue[2]);
            Assert.All(m_manager.ShreddingQueue, x => Assert.True(x.IsSelectedForShredding));
        }

        [Fact]
        public void TicksRollUpToTheRootAndPushDownAndDecideWhatIsErased()
        {
            CreateFile("root/a1.txt");
            CreateFile("root/sub/b1.txt");
            CreateFile("root/sub/b2.txt");
            m_manager.addItemToQueue(System.IO.Path.Combine(Path, "root"), false);
            var root = (Folder)m_manager.ShreddingQueue[0];
            // Each folder is made child-visible before its Children are read.
            root.IsChildVisible = true;
            var sub = (Folder)root.Children.Single(x => x.Name == "sub");
            sub.IsChildVisible = true;

            // Unticking one of sub's two files makes sub and root tri-state (null) rather than
            // false.
            sub.Children.Single(x => x.Name == "b1.txt").IsSelectedForShredding = false;
            Assert.Null(sub.IsSelectedForShredding);
            Assert.Null(root.IsSelectedForShredding);
            using (var operation = m_manager.getShreddingOperation())
            {
                // With b1.txt unticked the operation counts 2, matching the two files still
                // ticked, a1.txt and b2.txt.
                Assert.Equal(2, operation.ItemsForRemovingCount);
            }

            // Ticking sub pushes true down to both its files and, with a1.txt still ticked, rolls
            // root up to true.
            sub.IsSelectedForShredding = true;
            Assert.All(sub.Children, x => Assert.True(x.IsSelectedForShredding));
            Assert.True(root.IsSelectedForShredding);

            root.IsSelectedForShredding = false;
            // With nothing ticked, getShreddingOperation gives null instead of an empty operation.
            Assert.Null(m_manager.getShreddingOperation());
        }

        [Fact]
        public void AChangeOnDiskIsNoticedAndRefreshDropsWhatIsGone()
        {
            string file = CreateFile("a.txt");
            m_manager.addItemToQueue(file, true);
            m_manager.addItemToQueue(CreateFolder("folder"), false);

            CreateFile("folder/new.txt");
            // A file created inside a queued folder is expected to be noticed within 20 seconds.
            Assert.True(TempFolder.WaitFor(m_manager.hasQueueChanged));

            System.IO.File.Delete(file);
            // Waits a second before refreshing so the deletion has time to be seen.
            Thread.Sleep(1000);
            m_manager.refreshShreddingQueue();

            Assert.Equal(new[] { "folder" }, m_manager.ShreddingQueue.Select(x => x.Name));
            // Refreshing removes the deleted file and also clears the changed flag.
            Assert.False(m_manager.hasQueueChanged());
        }

        [Fact]
        public void SortingANewColumnIsAscendingAndTheSameColumnTurnsAround()
        {
            var list    = new SortedList { SortPropertyName = "Name", SortDirection = ListSortDirection.Ascending };
            var command = new SortTreeListViewCommand(list);

            // A new column starts ascending whatever direction is passed; after that, each call on
            // Size flips the direction.
            command.Execute(new object[] { "Size", ListSortDirection.Descending });
            Assert.Equal(ListSortDirection.Ascending, list.SortDirection);
            command.Execute(new object[] { "Size", ListSortDirection.Ascending });
            Assert.Equal(ListSortDirection.Descending, list.SortDirection);
            command.Execute(new object[] { "Size", ListSortDirection.Descending });
            Assert.Equal(ListSortDirection.Ascending, list.SortDirection);
            Assert.Equal("Size", list.SortPropertyName);
        }

        /// <summary>
        /// Takes the sort as TreeListViewModel does; its collection view needs WPF.
        /// </summary>
        private class SortedList : ITreeListViewModel
        {
            public void SortTreeListByParams(string propertyName, ListSortDirection direction)
            {
                SortPropertyName = propertyName;
                SortDirection    = direction;
            }

            public ListSortDirection SortDirection { get; set; }
            public string SortPropertyName { get; set; }
            public ObservableCollection<FileSystemItem> RootItemsToShred { get { return null; } }
            public ICollectionView CurrentFolderContent { get { return null; } }
            public ICommand SortTreeListByParamsCommand { get { return null; } }
        }
    }
}
