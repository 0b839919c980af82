/*
 * Shows the progress of a running shredding operation and reports its end to the dialog. The
 * constructor subscribes to the operation's status and finish events and then starts it with the
 * selected algorithms, so the operation begins as soon as this page is created. Status events
 * update the current path and the percentage. The finish event sets Progress to 100 and marks the
 * page finished, then runs the finish command with the operation's failed-item count. interrupt
 * asks the operation to stop.
 */
using System.Collections.Generic;
using System.Windows.Input;

using FileShredderWrap;
using FileShredder.Core;

namespace FileShredder.UI.ViewModels.Dialogs.EraseFilesDlg
{
    public class EraseFilesProgressViewModel : ViewModelBase
    {
        public EraseFilesProgressViewModel(IShreddingOperation shreddingOperation, Dictionary<CDriveType, CAlgorithmType> selectedAlgorithms, ICommand finishCommand)
        {
            if (shreddingOperation != null)
            {
                m_shreddingOperation = shreddingOperation;
                // Handlers are attached before start, so events raised as soon as the operation
                // starts are not missed.
                m_shreddingOperation.StatusChanged += onOperationStatusChanged;
                m_shreddingOperation.ShreddingFinished += onOperationEnd;

                // The algorithm map goes to the operation as given, which can be null when the
                // options view model was missing.
                m_shreddingOperation.start(selectedAlgorithms);
            }

            // With a null operation nothing starts, and Progress stays at 0 with no finish report.
            m_finishCommand = finishCommand;

            Progress = 0;
            CurrentRemovingFile = "";
            m_operationFinished = false;
        }

        private void onShreddingInterrupted()
        {
            Progress = 100;
            OperationFinished = true;
        }

        public string CurrentRemovingFile
        {
            get
            {
                return m_currentRemovingFile;
            }

            set
            {
                SetProperty(ref m_currentRemovingFile, value, nameof(CurrentRemovingFile));
            }
        }
        public int Progress
        {
            get
            {
                return m_progress;
            }

            set
            {
                SetProperty(ref m_progress, value, nameof(Progress));
            }
        }
        public bool OperationFinished
        {
            get
            {
                return m_operationFinished;
            }

            set
            {
                SetProperty(ref m_operationFinished, value, nameof(OperationFinished));
            }
        }
        public void interrupt()
        {
            m_shreddingOperation?.stop();
        }

        /// <summary>
        /// Progress is forced to 100 whatever the last status reported, so the bar reads full at
        /// the end.
        /// </summary>
        private void onOperationEnd()
        {
            Progress = 100;
            OperationFinished = true;

            // The dialog view model casts this argument to int to choose the result text.
            m_finishCommand?.Execute(m_shreddingOperation.FailedItems);
        }
        
        private void onOperationStatusChanged(ShreddingStateChange state)
        {
            CurrentRemovingFile = state.PathInProgress;
            Progress = state.Progress;
        }

        private int m_progress;
        private string m_currentRemovingFile;
        private bool m_operationFinished;

        private IShreddingOperation m_shreddingOperation;

        private readonly ICommand m_finishCommand;
    }
}
