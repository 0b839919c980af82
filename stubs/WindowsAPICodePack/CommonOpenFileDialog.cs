// Stand-in for the Windows API Code Pack, which no registry here serves: only what FileShredder
// calls, with the work done by Windows Forms' OpenFileDialog and FolderBrowserDialog.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None   = 0,
        Ok     = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public bool Multiselect { get; set; }
        public bool NavigateToShortcut { get; set; }
        public IEnumerable<string> FileNames { get; private set; } = new string[0];

        public CommonFileDialogResult ShowDialog()
        {
            return ShowDialog(IntPtr.Zero);
        }

        /// <summary>
        /// A folder picker returns one folder, as FolderBrowserDialog picks one.
        /// </summary>
        public CommonFileDialogResult ShowDialog(IntPtr owner)
        {
            var ownerWindow = owner == IntPtr.Zero ? null : new OwnerWindow(owner);
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog(ownerWindow) != DialogResult.OK)
                    {
                        return CommonFileDialogResult.Cancel;
                    }
                    // The Code Pack's folder picker honours Multiselect and can return several
                    // folders; this stub ignores Multiselect for folders.
                    FileNames = new[] { dialog.SelectedPath };
                }
            }
            else
            {
                using (var dialog = new OpenFileDialog { Multiselect = Multiselect, DereferenceLinks = NavigateToShortcut })
                {
                    if (dialog.ShowDialog(ownerWindow) != DialogResult.OK)
                    {
                        return CommonFileDialogResult.Cancel;
                    }
                    FileNames = dialog.FileNames;
                }
            }
            return CommonFileDialogResult.Ok;
        }

        private class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
