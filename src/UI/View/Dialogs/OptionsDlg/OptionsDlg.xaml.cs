/*
 * Dialog window whose code only loads the content its markup defines.
 */
using System.Windows;

namespace FileShredder.UI.View.Dialogs.OptionsDlg
{
    public partial class OptionsDlg : Window
    {
        public OptionsDlg()
        {
            InitializeComponent();
        }
    }
}
