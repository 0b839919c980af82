using System.Windows;
using FileShredder.Utils;
using FileShredder.UI.View.Dialogs.CustomMessageBoxDlg;
using FileShredder.UI.ViewModels.CustomMessageBoxDlg;

namespace FileShredder.UI.Utils
{
    public static class MessageBox
    {
        /// <summary>
        /// Shows the program's message box, owned by owner. The button clicked is the result.
        /// </summary>
        public static MessageBoxResult Show(IOwnerWindow owner, string title, string message, MessageBoxButton button)
        {
            var dialog = new CustomMessageBoxDlg();
            dialog.DataContext = new CustomMessageBoxViewModel(title, message, button);
            using (new OwnerWindowHelper(dialog, owner))
            {
                dialog.ShowDialog();
            }
            return dialog.Result;
        }
    }
}
