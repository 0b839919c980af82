/*
 * Contract for the view model behind the tree list of items to shred: the root items, a sortable
 * view of them, the current sort column and direction, and a command that applies a sort.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using FileShredder.UI.Command;
using System.Windows.Input;

namespace FileShredder.Models.TreeListView
{
    public interface ITreeListViewModel
    {
        void SortTreeListByParams(string propertyName, ListSortDirection direction);

        ListSortDirection                   SortDirection       { get; set; }
        string                              SortPropertyName    { get; set; }
        ObservableCollection<FileSystemItem>RootItemsToShred    { get; }
        ICollectionView                     CurrentFolderContent{ get; }
        ICommand                            SortTreeListByParamsCommand { get; }
    }
}
