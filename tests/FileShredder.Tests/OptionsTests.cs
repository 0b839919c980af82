/*
 * Tests of the options dialog's view model over the drives the shredder reports: the methods
 * offered, Save passing the choice on, Cancel dropping it, and both closing the dialog. xUnit
 * builds a new instance for each test, so m_options and m_closed start fresh every time.
 */
using System.Linq;
using FileShredder.Core;
using FileShredder.Models.Dialogs.OptionsDlg;
using FileShredder.UI.ViewModels.Dialogs.OptionsDlg;
using FileShredderWrap;
using Xunit;

namespace FileShredder.Tests
{
    public class OptionsTests
    {
        private readonly OptionsDialogViewModel m_options = new OptionsDialogViewModel(new OptionsModel(new ShreddingQueueManager(new Shredder()).getDrivesInfo()));
        private int m_closed;

        public OptionsTests()
        {
            // Counts RequestClose events so each test can assert that the dialog asked to close
            // exactly once.
            m_options.RequestClose += (s, e) => ++m_closed;
        }

        [Fact]
        public void OneRemovableRowOffersFourMethodsAndSaveKeepsTheDefault()
        {
            // Single() requires the test machine to report exactly one drive row, and it must be
            // of removable type.
            var row = m_options.DrivesAlgorithms.Single();
            Assert.Equal(CDriveType.CRemovable, row.DriveType);
            // SequenceEqual also checks order, so the four methods must be listed in this order.
            Assert.True(new[] { CAlgorithmType.CZero1Iteration, CAlgorithmType.CZero5Iterations, CAlgorithmType.CZero7Iterations, CAlgorithmType.CZero33Iterations }.SequenceEqual(row.Algorithms.Keys));
            Assert.Equal(new Settings().SelectedAlgorithms[CDriveType.CRemovable], row.SelectedAlgorithm);

            m_options.SaveCommand.Execute(null);

            Assert.Equal(new Settings().SelectedAlgorithms[CDriveType.CRemovable], m_options.SelectedAlgorithms[CDriveType.CRemovable]);
        }

        [Fact]
        public void SaveHandsOnTheChoiceAndCloses()
        {
            m_options.DrivesAlgorithms[0].SelectedAlgorithm = CAlgorithmType.CZero7Iterations;
            Assert.Equal(CAlgorithmType.CZero7Iterations, m_options.DrivesAlgorithms[0].SelectedAlgorithm);
            m_options.SaveCommand.Execute(null);

            Assert.Equal(CAlgorithmType.CZero7Iterations, m_options.SelectedAlgorithms[CDriveType.CRemovable]);
            Assert.Equal(1, m_closed);
        }

        [Fact]
        public void CancelForgetsTheChoiceAndCloses()
        {
            var before = m_options.SelectedAlgorithms[CDriveType.CRemovable];
            m_options.DrivesAlgorithms[0].SelectedAlgorithm = CAlgorithmType.CZero33Iterations;
            m_options.CancelCommand.Execute(null);

            Assert.Equal(before, m_options.SelectedAlgorithms[CDriveType.CRemovable]);
            Assert.Equal(1, m_closed);

            // Saving after Cancel still gives the old value, so Cancel reset the row's edit and
            // did not merely hold it back from SelectedAlgorithms.
            m_options.SaveCommand.Execute(null);
            Assert.Equal(before, m_options.SelectedAlgorithms[CDriveType.CRemovable]);
        }
    }
}
