/*
 * Turns a bound collection of FileSystemItem into a sorted view for the tree list.
 */
using System;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FileShredder.Models;

namespace FileShredder.UI.Converters
{
    // Class used for sorting TreeListViewItems with List interface based model in the TreeListView
    public class NodeSortConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects three values: the source collection, the name of the property to sort by,
            // and a ListSortDirection.
            if (values.Length != 3 || values[0] == null)
            {
                return null;
            }

            ObservableCollection<FileSystemItem> foSourceCollection = values[0] as ObservableCollection<FileSystemItem>;
            // If the source is not an ObservableCollection<FileSystemItem> or no property name is
            // given, the source is returned unsorted.
            if (foSourceCollection != null && values[1] != null)
            {
                // A new CollectionViewSource is made on each call, so each conversion returns its
                // own view and leaves the source collection untouched.
                var foCollectionViewSource = new CollectionViewSource { Source = foSourceCollection };
                ICollectionView loView = foCollectionViewSource.View;
                // DeferRefresh holds back the refresh until the block is disposed, so clearing and
                // adding the sort description cause a single re-sort; values[2] must be a
                // ListSortDirection, or the cast throws.
                using (loView.DeferRefresh())
                {
                    loView.SortDescriptions.Clear();
                    loView.SortDescriptions.Add(new SortDescription(values[1] as string, (ListSortDirection)values[2]));
                }

                return loView;
            }

            return values[0];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
