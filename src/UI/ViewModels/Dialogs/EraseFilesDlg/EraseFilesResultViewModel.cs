/*
 * Holds the completion message shown on the last page of the erase dialog.
 */
namespace FileShredder.UI.ViewModels.Dialogs.EraseFilesDlg
{
    class EraseFilesResultViewModel : ViewModelBase
    {
        public EraseFilesResultViewModel(string resultTxt)
        {
            m_resultTxt = resultTxt;
        }

        public string ResultText
        {
            get
            {
                return m_resultTxt;
            }

            set
            {
                SetProperty(ref m_resultTxt, value, nameof(ResultText));
            }
        }

        private string m_resultTxt;
    }
}
