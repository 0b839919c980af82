using System;
using System.ComponentModel;
using System.Windows.Input;
using FileShredder.Models.TreeListView;

namespace FileShredder.UI.Command
{
    /// <summary>
    /// Sorts the tree list by a column header's property name: ascending for a new column, the
    /// other way for the column already sorted.
    /// </summary>
    public class SortTreeListViewCommand : ICommand
    {
        public SortTreeListViewCommand(ITreeListViewModel treeListViewModel)
        {
            m_treeListViewModel = treeListViewModel;
        }

        public event EventHandler CanExecuteChanged { add {} remove {} }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// parameter holds what MultipleCommandParameters gathers: the column's property name and
        /// the list's current SortDirection.
        /// </summary>
        public void Execute(object parameter)
        {
            var values = parameter as object[];
            if (values == null || values.Length != 2 || !(values[1] is ListSortDirection))
            {
                return;
            }
            string propertyName = values[0] as string;
            var    direction    = ListSortDirection.Ascending;
            if (propertyName == m_treeListViewModel.SortPropertyName && (ListSortDirection)values[1] == ListSortDirection.Ascending)
            {
                direction = ListSortDirection.Descending;
            }
            m_treeListViewModel.SortTreeListByParams(propertyName, direction);
        }

        private readonly ITreeListViewModel m_treeListViewModel;
    }
}
