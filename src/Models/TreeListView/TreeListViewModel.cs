/*
 * View model for the tree list of items to shred. It listens to changes in the root collection,
 * hooks PropertyChanged on each added item, and keeps the tri-state SelectAllItems in step with
 * the items' IsSelectedForShredding values. Setting SelectAllItems to true or false pushes that
 * value to every root. Each time items are added, a new collection view is built over the roots
 * and the last sort is applied to it again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Data;
using FileShredder.UI.Command;
using FileShredder.UI;

namespace FileShredder.Models.TreeListView
{
    public class TreeListViewModel : ViewModelBase, ITreeListViewModel
    {
        private ListSortDirection   m_sortDirection;
        private string              m_sortPropertyName;
        /// <summary>
        /// Starts as true, the all-selected state, until the items report otherwise.
        /// </summary>
        private bool?               m_selectAllItems = true;
        private bool                m_isVisibleCheckBoxSelectAll;
        ObservableCollection<FileSystemItem>    m_rootItemsToShred;
        ICollectionView                         m_currentFolderContent;


        public TreeListViewModel()
        {
            RootItemsToShred    = new ObservableCollection<FileSystemItem>();
            SortTreeListByParamsCommand = new SortTreeListViewCommand(this);
        }

        public void setRootItemsToShred(ObservableCollection<FileSystemItem> itemsToShred)
        {
            RootItemsToShred = itemsToShred;
            // Items already in the collection are handled as if they had just been added.
            if (itemsToShred.Count > 0)
            {
                // A copy of the list is passed as NewItems, so the handler works on a fixed
                // snapshot.
                OnSelectCollectionChanged(itemsToShred, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<FileSystemItem>(itemsToShred)));
            }
        }

        public void SortTreeListByParams(string propertyName, ListSortDirection direction)
        {
            // Nothing happens before a view exists or while no column has been chosen, which is
            // the case when the first view is built.
            if (propertyName == null || propertyName.Length == 0 || CurrentFolderContent == null)
            {
                return;
            }

            SortDirection       = direction;
            SortPropertyName    = propertyName;

            // DeferRefresh makes the clear and the add cause one re-sort instead of two; only one
            // sort column is kept.
            using (CurrentFolderContent.DeferRefresh())
            {
                CurrentFolderContent.SortDescriptions.Clear();
                CurrentFolderContent.SortDescriptions.Add(new SortDescription(propertyName, direction));

            }
        }



        private void OnSelectCollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            if (eventArgs == null)
            {
                return;
            }
            if (eventArgs.OldItems != null)
            {
                foreach (FileSystemItem fsi in eventArgs.OldItems)
                {
                    fsi.PropertyChanged -= OnSelectPropertyChanged;
                }
            }
            // Any change without new items, such as a Remove or a Reset, hides the select-all
            // checkbox even if items remain.
            if (eventArgs.NewItems == null)
            {
                IsVisibleCheckBoxSelectAll = false;
                return;
            }
            IsVisibleCheckBoxSelectAll = true;
            // The state is computed before the new items are hooked, reading the whole collection
            // as it is now.
            SetStateSelectAllByChildrenItems();

            // Each addition replaces the old view with a new one, and the setter reapplies the
            // stored sort.
            CurrentFolderContent = new CollectionViewSource { Source = RootItemsToShred }.View;
            foreach (FileSystemItem fsi in eventArgs.NewItems)
            {
                fsi.PropertyChanged += OnSelectPropertyChanged;
            }

            
        }

        private void OnSelectPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs == null)
            {
                return;
            }
            if (eventArgs.PropertyName == "IsSelectedForShredding")
            {
                SetStateSelectAllByChildrenItems();
            }
        }

        private void SetStateSelectAllByChildrenItems()
        {
            if(RootItemsToShred.Count == 0)
            {
                return;
            }
            // For example, true, true, null gives null; an empty collection leaves SelectAllItems
            // unchanged.
            bool?   newState = RootItemsToShred[0].IsSelectedForShredding;
            foreach (var item in RootItemsToShred)
            {
                if(item.IsSelectedForShredding != newState)
                {
                    newState = null;
                    SelectAllItems = newState;
                    return;
                }
            }
            SelectAllItems = newState;
        }



        public ListSortDirection SortDirection
        {
            get { return m_sortDirection; }
            set { SetProperty(ref m_sortDirection, value, "SortDirection"); }
        }

        public string SortPropertyName
        {
            get { return m_sortPropertyName; }
            set { SetProperty(ref m_sortPropertyName, value, "SortPropertyName"); }
        }

        public bool IsVisibleCheckBoxSelectAll
        {
            get { return m_isVisibleCheckBoxSelectAll; }
            set { SetProperty(ref m_isVisibleCheckBoxSelectAll, value, "IsVisibleCheckBoxSelectAll"); }
        }

        public bool? SelectAllItems
        {
            get
            {
                return m_selectAllItems;
            }
            set
            {
                // Null, the mixed state, is only stored. True or false is written to every root
                // item, and when an item raises PropertyChanged for IsSelectedForShredding,
                // OnSelectPropertyChanged recomputes this value.
                SetProperty(ref m_selectAllItems, value, "SelectAllItems");
                if (value == null)
                {
                    return;
                }
                foreach (FileSystemItem item in RootItemsToShred)
                {
                    item.IsSelectedForShredding = value;
                }
            }
        }

        public ObservableCollection<FileSystemItem> RootItemsToShred
        {
            get
            {
                return m_rootItemsToShred;
            }
            private set
            {
                // The previous collection is unhooked before the swap, so its later changes no
                // longer reach this model.
                if (m_rootItemsToShred != null)
                {
                    m_rootItemsToShred.CollectionChanged -= OnSelectCollectionChanged;
                }
                SetProperty(ref m_rootItemsToShred, value, "RootItemsToShred");
                // Subscribes to the collection being assigned, after the previous one was
                // unsubscribed.
                m_rootItemsToShred.CollectionChanged += OnSelectCollectionChanged;
            }
        }

        public ICollectionView CurrentFolderContent
        {
            get
            {
                return m_currentFolderContent;
            }
            private set
            {
                SetProperty(ref m_currentFolderContent, value, "CurrentFolderContent");
                // The stored sort is applied again because a new view starts without sort
                // descriptions.
                SortTreeListByParams(SortPropertyName, SortDirection);
            }
        }

        public ICommand SortTreeListByParamsCommand { get; private set; }
    }
}
