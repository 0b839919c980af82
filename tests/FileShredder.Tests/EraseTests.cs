/*
 * End-to-end tests of shredding: a whole queued run through the erase dialog's view model, how the
 * method is picked per drive, one file overwritten and checked through a hard link, stopping a run
 * part-way, and the progress arithmetic. Each test works in its own TempFolder, and the tests that
 * run on other threads wait on polls or events with 20-second limits.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FileShredder.Core;
using FileShredder.Models.Dialogs.OptionsDlg;
using FileShredder.UI.ViewModels.Dialogs.EraseFilesDlg;
using FileShredder.UI.ViewModels.Dialogs.OptionsDlg;
using FileShredderWrap;
using Xunit;

namespace FileShredder.Tests
{
    public class EraseTests : TempFolder
    {
        [Fact]
        public async Task EraseRemovesTheTickedItemsAndEmptiesTheQueue()
        {
            // Two files ticked one by one plus a folder holding one nested file give the three
            // selected items the count view is expected to show.
            var manager = new ShreddingQueueManager(new Shredder());
            manager.addItemToQueue(CreateFile("a.txt", 3000), true);
            manager.addItemToQueue(CreateFile("b.txt"), true);
            CreateFile("folder/sub/c.txt", 5000);
            manager.addItemToQueue(System.IO.Path.Combine(Path, "folder"), false);
            // Options built from the machine's real drives supply the per-drive method choice the
            // dialog runs with.
            var options = new OptionsDialogViewModel(new OptionsModel(manager.getDrivesInfo()));

            using (IShreddingOperation operation = manager.getShreddingOperation())
            {
                var dialog = new EraseFilesDialogViewModel(operation, options.SelectedAlgorithms);
                Assert.Equal(3, ((EraseFilesCountViewModel)dialog.CurrentViewModel).SelectedItemsCount);

                // Started off the test's SynchronizationContext, so the events come on the worker.
                await Task.Run(() => dialog.EraseCommand.Execute(null));

                // The switch to the result view is polled for, since it may come from the worker
                // after EraseCommand returns.
                Assert.True(WaitFor(() => dialog.CurrentViewModel is EraseFilesResultViewModel));
                Assert.Equal("The selected files and folders have been successfully shredded.", ((EraseFilesResultViewModel)dialog.CurrentViewModel).ResultText);
            }
            // Checked after the operation is disposed: the temp folder itself remains, but
            // everything queued in it is gone and the queue is empty.
            Assert.Empty(Directory.GetFileSystemEntries(Path));
            Assert.Empty(manager.ShreddingQueue);
        }

        [Fact]
        public void TheMethodComesFromTheSelectionThenTheSettingsDefaultAndNoneWithoutSecureRemoval()
        {
            // n:\\ is not in this map, and the third assert expects CNo for it.
            var drives = new ReadOnlyDictionary<string, CDriveInfo>(new Dictionary<string, CDriveInfo>
            {
                { "r:\\", new CDriveInfo { DriveType = CDriveType.CRemovable } },
                { "h:\\", new CDriveInfo { DriveType = CDriveType.CHDD } }
            });
            // Only the removable type has a chosen method, so the HDD drive falls back to the
            // Settings default, which this test expects to be CZero.
            var selected  = new Dictionary<CDriveType, CAlgorithmType> { { CDriveType.CRemovable, CAlgorithmType.CZero33Iterations } };
            var operation = new ShreddingOperation(new CShredder(), new Dictionary<string, ItemsForShredding>(), drives);
            var file      = new Models.File(CreateFile("a.txt"));

            Assert.Equal(CAlgorithmType.CZero33Iterations, operation.getAlgorithm("r:\\", file, selected));
            Assert.Equal(CAlgorithmType.CZero, operation.getAlgorithm("h:\\", file, selected));
            Assert.Equal(CAlgorithmType.CNo, operation.getAlgorithm("n:\\", file, selected));
            // A file built with true as its second argument is expected to get CNo even on the
            // removable drive, which has a chosen method.
            Assert.Equal(CAlgorithmType.CNo, operation.getAlgorithm("r:\\", new Models.File(file.Path, true), selected));
        }

        [Fact]
        public void AFileIsOverwrittenInPlaceBeforeItIsDeleted()
        {
            // 3 * 1024 * 1024 + 10 = 3,145,738 bytes, every one of which is read back through the
            // link afterwards.
            string path = CreateFile("a.bin", 3 * 1024 * 1024 + 10);
            string link = System.IO.Path.Combine(Path, "link.bin");
            // A hard link keeps the file's data after the shredder deletes its own name.
            Process.Start("ln", "\"" + path + "\" \"" + link + "\"").WaitForExit();
            var progress = new List<double>();

            Assert.True(new CShredder().shredFile(path, CAlgorithmType.CZeroOnce, progress.Add));

            Assert.False(System.IO.File.Exists(path));
            // Despite the CZeroOnce name, the pass is expected to leave 0xFF in every byte,
            // replacing the 0xAB fill from CreateFile.
            Assert.All(System.IO.File.ReadAllBytes(link), b => Assert.Equal(0xFF, b));
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public async Task StopLeavesTheRestAndCountsItAsFailed()
        {
            var manager = new ShreddingQueueManager(new Shredder());
            for (int i = 0; i < 4; ++i)
            {
                // Four 4 MiB files at 33 passes each keep the run going long enough for stop() to
                // come before it finishes.
                manager.addItemToQueue(CreateFile(i + ".bin", 4 * 1024 * 1024), true);
            }
            // Both drive types map to the slowest method, so the choice holds whatever drive the
            // temp folder is on.
            var slowest  = new Dictionary<CDriveType, CAlgorithmType> { { CDriveType.CHDD, CAlgorithmType.CZero33Iterations }, { CDriveType.CRemovable, CAlgorithmType.CZero33Iterations } };
            var running  = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();

            using (IShreddingOperation operation = manager.getShreddingOperation())
            {
                // The first StatusChanged, whatever its state, marks the run as under way.
                operation.StatusChanged     += state => running.Set();
                operation.ShreddingFinished += finished.Set;
                await Task.Run(() => operation.start(slowest));
                Assert.True(running.Wait(20000));
                operation.stop();

                Assert.True(finished.Wait(20000));
                // Items left unshredded by the stop count as failed, so at least one failure is
                // expected, and some files remain on disk.
                Assert.True(operation.FailedItems > 0);
            }
            Assert.NotEmpty(Directory.GetFiles(Path));
        }

        [Fact]
        public void ProgressFollowsTheExampleOfProgressCalculator()
        {
            var calculator = new ProgressCalculator(8, 2);
            for (uint i = 0; i < 8; ++i)
            {
                // Each of the first eight indices at 100 adds 100/28 ≈ 3.57, so index 7 reaches
                // 28.57, which is also where index 8 starts at 0; index 8 at 100 then adds 17.86
                // and index 9 another 13.39.
                Assert.Equal(100.0 / 28 * (i + 1), calculator.GetProgress(i, 100), 2);
            }
            Assert.Equal(28.57, calculator.GetProgress(8, 0), 2);
            Assert.Equal(46.43, calculator.GetProgress(8, 100), 2);
            Assert.Equal(59.82, calculator.GetProgress(9, 100), 2);
            // A skipped index gives the last value again.
            Assert.Equal(59.82, calculator.GetProgress(11, 50), 2);
        }
    }
}
