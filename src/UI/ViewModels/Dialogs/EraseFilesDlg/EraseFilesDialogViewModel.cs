/*
 * Runs the erase dialog as a three-page flow that swaps CurrentViewModel. It starts on the count
 * page; Erase switches to the progress page, which starts the operation; when the operation ends,
 * the progress page runs m_finishCommand with the failed-item count, and onFinish switches to the
 * result page. OperationInProgress and OperationFinished track which stage the dialog is in, and
 * they decide what the Cancel and Erase buttons do. After the operation finishes, the Erase button
 * is relabelled Ok and closes the dialog. RequestClose asks the owner to close the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using FileShredderWrap;
using FileShredder.UI.Command;
using FileShredder.UI.Utils;
using FileShredder.Translations;
using FileShredder.Core;

namespace FileShredder.UI.ViewModels.Dialogs.EraseFilesDlg
{
    class EraseFilesDialogViewModel : ViewModelBase
    {
        public EraseFilesDialogViewModel(IShreddingOperation operation, Dictionary<CDriveType, CAlgorithmType> selectedAlgorithms)
        {
            CancelCommand = new Command.Command(onCancelClicked);
            EraseCommand = new Command.Command(onEraseClicked);
            m_finishCommand = new Command.Command(onFinish);

            m_shreddingOperation = operation;
            m_selectedAlgorithms = selectedAlgorithms;

            // With a null operation, no page is set and CurrentViewModel stays null.
            if (m_shreddingOperation != null)
            {
                CurrentViewModel = new EraseFilesCountViewModel(m_shreddingOperation.ItemsForRemovingCount);
            }

            ColoredButtonText = TranslationsManager.GetTranslation("Erase Now");
            DialogTitle = TranslationsManager.GetTranslation("Erase Files");

            OperationInProgress = false;
            OperationFinished = false;
        }
        
        /// <summary>
        /// Raised with a null sender and null args; the owner closes the window in its handler.
        /// </summary>
        public event EventHandler RequestClose;

        public ICommand CancelCommand { get; private set; }
        public ICommand EraseCommand { get; private set; }
        public ViewModelBase CurrentViewModel
        {
            get
            {
                return m_currentViewModel;
            }

            set
            {
                SetProperty(ref m_currentViewModel, value, nameof(CurrentViewModel));
            }
        }
        public string DialogTitle
        {
            get
            {
                return m_dialogTitle;
            }

            set
            {
                SetProperty(ref m_dialogTitle, value, nameof(DialogTitle));
            }
        }
        public bool OperationInProgress
        {
            get
            {
                return m_operationInProgress;
            }

            set
            {
                SetProperty(ref m_operationInProgress, value, nameof(OperationInProgress));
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
        public string ColoredButtonText
        {
            get
            {
                return m_coloredButtonText;
            }

            set
            {
                SetProperty(ref m_coloredButtonText, value, nameof(ColoredButtonText));
            }
        }

        private void onCancelClicked(object parameter)
        {
            // Only the progress page can be interrupted; on the count and result pages the cast
            // gives null and nothing is stopped.
            var currentViewModel = CurrentViewModel as EraseFilesProgressViewModel;
            currentViewModel?.interrupt();

            // Cancel closes the dialog only from the count page; while erasing it only asks the
            // operation to stop, and after completion only the Ok button closes the dialog.
            if (!OperationInProgress && !OperationFinished)
            {
                RequestClose.Invoke(null, null);
            }
        }

        private void onEraseClicked(object parameter)
        {
            // After completion this button reads Ok, and it closes the dialog instead of erasing
            // again.
            if (OperationFinished)
            {
                RequestClose.Invoke(null, null);
                return;
            }

            // The progress page starts the operation in its constructor, so switching pages is
            // what begins the shredding.
            CurrentViewModel = new EraseFilesProgressViewModel(m_shreddingOperation, m_selectedAlgorithms, m_finishCommand);
            OperationInProgress = true;
        }

        private void onFinish(object parameter)
        {
            // A null parameter is ignored, and the dialog stays on the progress page.
            if (parameter == null)
            {
                return;
            }

            DialogTitle = TranslationsManager.GetTranslation("Shredding has completed");
            OperationInProgress = false;
            OperationFinished = true;

            // The parameter is the operation's FailedItems, boxed; a value that is not an int
            // makes the cast throw.
            var failedItemsCount = (int)parameter;
            string resultTxt = "";

            // 0 failures gives the plain success text; 3 failures gives the longer text that
            // points to the remaining files; a negative count leaves the result text empty.
            if (failedItemsCount == 0)
            {
                // all files deleted, everything was deleted sucessfully
                resultTxt = TranslationsManager.GetTranslation("The selected files and folders have been successfully shredded.");
            }
            else if (failedItemsCount > 0)
            {
                resultTxt = TranslationsManager.GetTranslation("The selected files and folders have been successfully shredded.\\nPlease note that remaining files couldn't be deleted during the operation because they were either locked, restricted or system files. Please review the remaining files in the Shredding queue and try again.");
            }

            ColoredButtonText = TranslationsManager.GetTranslation("Ok");
            CurrentViewModel = new EraseFilesResultViewModel(resultTxt);
        }

        private ViewModelBase m_currentViewModel;
        private bool m_operationInProgress;
        private bool m_operationFinished;
        /// <summary>
        /// Passed to each progress page so that the page can report its end back to onFinish.
        /// </summary>
        private ICommand m_finishCommand;

        private IShreddingOperation m_shreddingOperation;

        private string m_coloredButtonText;
        private string m_dialogTitle;

        private readonly Dictionary<CDriveType, CAlgorithmType> m_selectedAlgorithms;
    }
}
