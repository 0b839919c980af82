/*
 * Dialog window whose code only loads the content its markup defines.
 */
using System.Windows;

namespace FileShredder.UI.View.Dialogs.EraseFilesDlg
{
    public partial class EraseFilesDlg : Window
    {
        public EraseFilesDlg()
        {
            InitializeComponent();
        }
    }
}
