using System.Windows;

namespace FileShredder.UI.View.Dialogs.CustomMessageBoxDlg
{
    public partial class CustomMessageBoxDlg : Window
    {
        public CustomMessageBoxDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button that closed the dialog; None when it was closed otherwise.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            Result = (MessageBoxResult)((FrameworkElement)sender).Tag;
            Close();
        }
    }
}
