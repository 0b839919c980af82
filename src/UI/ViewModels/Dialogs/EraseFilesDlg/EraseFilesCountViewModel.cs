/*
 * Holds the number of selected items shown on the first page of the erase dialog, before erasing
 * starts.
 */
namespace FileShredder.UI.ViewModels.Dialogs.EraseFilesDlg
{
    class EraseFilesCountViewModel : ViewModelBase
    {
        public EraseFilesCountViewModel(int selectedItemsCount)
        {
            SelectedItemsCount = selectedItemsCount;
        }

        public int SelectedItemsCount
        {
            get
            {
                return m_selectedItemsCount;
            }

            set
            {
                SetProperty(ref m_selectedItemsCount, value, nameof(SelectedItemsCount));
            }
        }
        private int m_selectedItemsCount;
    }
}
