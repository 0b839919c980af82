/*
 * View model for the main window. It holds the shredding queue manager, shows the queue in a tree
 * list, and offers commands to add files or folders, open the options dialog, and erase the queued
 * items. A single options view model is created in the constructor and reused, so algorithm
 * choices saved there last for the whole session and are handed to each erase dialog. Adding items
 * opens the common file dialog, owned by the main window when it has a handle. Any exception while
 * adding is shown in the custom message box. Erasing first checks whether the queue has changed,
 * then runs the erase dialog modally around a disposable shredding operation.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;

using FileShredder.Core;
using FileShredder.Utils;
using FileShredder.UI.Command;
using FileShredder.UI.ViewModels.Dialogs.OptionsDlg;
using FileShredder.UI.View.Dialogs.OptionsDlg;
using FileShredder.UI.ViewModels.CustomMessageBoxDlg;
using FileShredder.UI.View.Dialogs.CustomMessageBoxDlg;
using FileShredder.Models.TreeListView;
using System.Drawing;

namespace FileShredder.UI.ViewModels
{
    internal class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Not readonly, because it is passed by ref to Utils.AddItemsToQueue.
        /// </summary>
        private IShreddingQueueManager m_shreddingQueueManager;
        private OptionsDialogViewModel m_optionsViewModel;
        private Point m_cursorPos;

        public IOwnerWindow OwnerWindow { get; private set; }

        public MainViewModel(IShreddingQueueManager shreddingQueueManager, IOwnerWindow owner)
        {
            OwnerWindow = owner;

            m_shreddingQueueManager = shreddingQueueManager;

            TreeListView = new TreeListViewModel();
            // The tree's root items are the manager's ShreddingQueue.
            TreeListView.setRootItemsToShred(shreddingQueueManager.ShreddingQueue);

            AddFilesCommand = new Command.Command(this.AddFiles);
            AddFoldersCommand = new Command.Command(this.AddFolders);
            OptionsCommand = new Command.Command(this.OnOptions);
            // Unlike the other commands, this one has a predicate, so WPF re-checks
            // CanEraseSelectedItems on each requery and enables or disables the erase button.
            EraseSelectedItemsCommand = new CommandWithState(this.EraseSelectedItems, this.CanEraseSelectedItems);

            // Settings are read once here through the options view model's initFromSettings; each
            // later opening reuses this object.
            m_optionsViewModel = new OptionsDialogViewModel(new Models.Dialogs.OptionsDlg.OptionsModel(m_shreddingQueueManager?.getDrivesInfo()));
            m_cursorPos = System.Windows.Forms.Cursor.Position;
        }

        public ICommand EraseSelectedItemsCommand { get; private set; }
        public ICommand AddFilesCommand { get; private set; }
        public ICommand AddFoldersCommand { get; private set; }
        public ICommand OptionsCommand { get; private set; }
        public TreeListViewModel TreeListView { get; private set; }

        private void ShowMessageBox(string title, string message, IOwnerWindow owner)
        {
            var loCustomMessageBox = new View.Dialogs.CustomMessageBoxDlg.CustomMessageBoxDlg();
            loCustomMessageBox.DataContext = new CustomMessageBoxViewModel(title, message);
            // The OwnerWindowHelper scope spans the modal ShowDialog, so it is disposed only after
            // the box closes; the box is shown with its single default OK button.
            using (new OwnerWindowHelper(loCustomMessageBox, OwnerWindow))
            {
                loCustomMessageBox.ShowDialog();
            }
        }

        private void AddFiles(object obj)
        {
            try
            {
                var loCommonOpenFileDlg = new CommonOpenFileDialog();
                loCommonOpenFileDlg.IsFolderPicker = false;
                loCommonOpenFileDlg.Multiselect = true;
                // With NavigateToShortcut off, picking a shortcut returns the shortcut file itself
                // and not its target.
                loCommonOpenFileDlg.NavigateToShortcut = false;
                CommonFileDialogResult loDialogRes = CommonFileDialogResult.None;

                IntPtr lpOwnerHandle = OwnerWindow.ownerWindowHandle();
                // A zero handle means there is no owner window, so the dialog is shown unowned.
                if (lpOwnerHandle != IntPtr.Zero)
                {
                    loDialogRes = loCommonOpenFileDlg.ShowDialog(lpOwnerHandle);
                }
                else
                {
                    loDialogRes = loCommonOpenFileDlg.ShowDialog();
                }

                if (loDialogRes == CommonFileDialogResult.Ok)
                {
                    // The third argument is true here and false in AddFolders, which is the only
                    // difference between the two calls.
                    FileShredder.Utils.Utils.AddItemsToQueue(loCommonOpenFileDlg.FileNames.ToList(), ref m_shreddingQueueManager, true, OwnerWindow);
                }
            }
            catch (Exception e)
            {
                ShowMessageBox(Translations.TranslationsManager.GetTranslation("Shredding Information"), e.Message, OwnerWindow);
            }
        }

        private void AddFolders(object obj)
        {
            try
            {
                var loCommonOpenFileDlg = new CommonOpenFileDialog();
                loCommonOpenFileDlg.IsFolderPicker = true;
                loCommonOpenFileDlg.Multiselect = true;
                loCommonOpenFileDlg.NavigateToShortcut = false;
                CommonFileDialogResult loDialogRes = CommonFileDialogResult.None;

                IntPtr lpOwnerHandle = OwnerWindow.ownerWindowHandle();
                if (lpOwnerHandle != IntPtr.Zero)
                {
                    loDialogRes = loCommonOpenFileDlg.ShowDialog(lpOwnerHandle);
                }
                else
                {
                    loDialogRes = loCommonOpenFileDlg.ShowDialog();
                }

                if (loDialogRes == CommonFileDialogResult.Ok)
                {
                    FileShredder.Utils.Utils.AddItemsToQueue(loCommonOpenFileDlg.FileNames.ToList(), ref m_shreddingQueueManager, false, OwnerWindow);
                }
            }
            catch (Exception e)
            {
                ShowMessageBox(Translations.TranslationsManager.GetTranslation("Shredding Information"), e.Message, OwnerWindow);
            }
        }

        private bool CanEraseSelectedItems(object obj)
        {
            // Compared with != false, so a bool? value of null, as well as true, lets the command
            // run; the queue must also have at least one root item.
            return TreeListView.SelectAllItems != false && TreeListView.RootItemsToShred.Count > 0;
        }

        private void OnOptions(object obj)
        {
            var loOptionsDlg = new OptionsDlg();
            EventHandler loRequestClose = (s, e) => { loOptionsDlg.Close(); };
            // The handler is attached for this opening only and removed once the dialog returns,
            // so the shared view model does not keep handlers that would close windows that are
            // already closed.
            m_optionsViewModel.RequestClose += loRequestClose;
            loOptionsDlg.DataContext = m_optionsViewModel;

            using (new OwnerWindowHelper(loOptionsDlg, OwnerWindow))
            {
                loOptionsDlg.ShowDialog();
            }
            m_optionsViewModel.RequestClose -= loRequestClose;

            // A dialog closed by its title bar button drops the pending choices, as Cancel does.
            foreach (var loDriveViewModel in m_optionsViewModel.DrivesAlgorithms)
            {
                loDriveViewModel.discardSelection();
            }
        }

        private void EraseSelectedItems(object obj)
        {
            // The question is asked only when the queue has changed. Yes refreshes the queue and
            // returns without erasing, so the user has to press erase again; No goes on with the
            // erase.
            if (m_shreddingQueueManager.hasQueueChanged() &&
                FileShredder.UI.Utils.MessageBox.Show(OwnerWindow,
                                                      Translations.TranslationsManager.GetTranslation("Shredding Information"),
                                                      Translations.TranslationsManager.GetTranslation("Please note that one of the folders in your queue has recently changed.\\nDo you wish to refresh and review the queue again?"),
                                                      System.Windows.MessageBoxButton.YesNo)
                ==
                System.Windows.MessageBoxResult.Yes)
            {
                m_shreddingQueueManager.refreshShreddingQueue();
                return;
            }

            // The operation is disposed when the erase dialog closes, including after an
            // interrupted run; a null operation means there is nothing to erase.
            using (IShreddingOperation loShreddOp = m_shreddingQueueManager.getShreddingOperation())
            {
                if (loShreddOp == null)
                {
                    return;
                }

                var eraseFileDlg = new View.Dialogs.EraseFilesDlg.EraseFilesDlg();
                // The current per-drive choices from the shared options view model; it is null if
                // that view model is missing.
                var eraseFileViewModel = new ViewModels.Dialogs.EraseFilesDlg.EraseFilesDialogViewModel(loShreddOp, m_optionsViewModel?.SelectedAlgorithms);
                // The dialog and its view model are local to this call, so this handler is not
                // detached.
                eraseFileViewModel.RequestClose += (s, e) => { eraseFileDlg.Close(); };
                eraseFileDlg.DataContext = eraseFileViewModel;

                using (new OwnerWindowHelper(eraseFileDlg, OwnerWindow))
                {
                    eraseFileDlg.ShowDialog();
                }
            }
        }
    }
}
