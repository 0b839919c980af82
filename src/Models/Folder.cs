/*
 * A tree node for a directory in the selection view. Its children are read from disk only on first
 * access to Children and kept after that. The tri-state shredding selection flows down from a
 * folder to its loaded descendants, and up from children through
 * OnChildIsSelectedForShreddingChanged, where mixed children give null. Each child is created with
 * this folder as its parent and inherits its secure-removal flag and caches.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using FileShredder.Utils;
using FileShredderWrap;

namespace FileShredder.Models
{
	public class Folder : FileSystemItem
    {
		private IconCache iconCache;
		private FiletypeCache filetypeCache;
		ObservableCollection<FileSystemItem> m_children;
		bool? m_isExpanderVisible;
		bool m_isChildVisible;

		public Folder(string path, bool secureRemovalNotAvailable = false, IconCache iconCache = null, FiletypeCache typeCache = null)
		{
			// The name comes from DirectoryInfo, so a root path such as C:\ keeps the root itself
			// as its name.
			var info = new DirectoryInfo(path);
			this.iconCache = iconCache;
			filetypeCache = typeCache;			
			init(path, info.Name, ((iconCache != null) ? iconCache.GetFolderIcon(path) : null), "Folder", secureRemovalNotAvailable, null);
		}

		public Folder(string path, FileSystemItem parent, bool secureRemovalNotAvailable = false, IconCache iconCache = null, FiletypeCache typeCache = null)
		{
			if (parent == null)
			{
				throw new ArgumentNullException();
			}
			var info = new DirectoryInfo(path);
			this.iconCache = iconCache;
			filetypeCache = typeCache;
			init(path, info.Name, ((iconCache != null) ? iconCache.GetFolderIcon(path) : null), "Folder", secureRemovalNotAvailable, parent);
		}

		public override int CompareTo(FileSystemItem item)
		{
			// Folders sort before files; two folders compare by name using the culture-aware
			// string comparison.
			if (item is File)
			{
				return -1;
			}
			Folder otherFolder = item as Folder;
			
			return Name.CompareTo(otherFolder.Name);
		}

		public ObservableCollection<FileSystemItem> Children
		{
			get
			{
				if (m_children == null)
				{
					// Only the first access reads the disk; later changes on disk are not picked
					// up here.
					m_children = GetChildren(Path);
				}
				return m_children;
			}
		}

		public ObservableCollection<FileSystemItem> VisibleChildren
		{
			get
			{
				return m_children;
			}
			// The assigned value is ignored; setting only raises PropertyChanged so that bound
			// views read m_children again, which stays null until Children has been read.
			set
			{
				OnPropertyChanged("VisibleChildren");
			}
		}

		public void RemoveChild(FileSystemItem itemToRemove)
		{
			Children.Remove(itemToRemove);
		}




		private ObservableCollection<FileSystemItem> GetChildren(string path)
        {
			var children = new ObservableCollection<FileSystemItem>();

			try
			{
				DirectoryInfo dir = new DirectoryInfo(path);
                if (!dir.Exists)
                {
                    return children;
                }
                // A root path already ends in a backslash, so none is added: C:\ plus Windows
                // gives C:\Windows, while C:\Data plus Logs gives C:\Data\Logs.
                string slash = dir.Parent == null ? "" : "\\";
                try
				{
					// Subfolders are listed before files, and a failure reading one kind still
					// lets the other be listed.
					foreach (var item in dir.GetDirectories())
					{
						Folder folder = new Folder(path + slash + item.Name, this, SecureRemovalNotAvailable, iconCache, filetypeCache);
						children.Add(folder);
					}
				}
				catch (Exception){}
				
				try
				{
					foreach (var item in dir.GetFiles())
					{
						File file = new File(path + slash + item.Name, this, SecureRemovalNotAvailable, iconCache, filetypeCache);
						children.Add(file);
					}
				}
				catch (Exception){}
			}
			catch (Exception){ }
			return children;
		}


        public override bool? IsSelectedForShredding
        {
            get
            {
                return base.IsSelectedForShredding;
            }
            set
            {
                base.IsSelectedForShredding = value;
                // The new state is pushed down only through children that are already loaded;
                // folders not yet expanded are not touched.
                UpdateChildrenIsSelectedForShredding(base.IsSelectedForShredding);
            }
        }

        public override void OnChildIsSelectedForShreddingChanged()
        {
            if (m_children == null || m_children.Count == 0)
            {
                return;
            }
            // For example, children true, true, false give null, and all true give true. Only
            // loaded children count; an unloaded or empty folder keeps its own state and does not
            // notify its parent.
            bool? previousState = m_children[0].IsSelectedForShredding;

            foreach (var child in m_children)
            {
                if (previousState != child.IsSelectedForShredding)
                {
                    previousState = null;
                    break;
                }
            }

            UpdateIsSelectedForShreddingThisInstanceOnly(previousState);

            if (Parent != null)
            {
                Parent.OnChildIsSelectedForShreddingChanged();
            }
        }

        public void UpdateChildrenIsSelectedForShredding(bool? state)
        {
            if(m_children == null)
            {
                return;
            }
            foreach (var child in m_children)
            {
                // Subfolders are handled recursively, so the whole loaded subtree takes the state.
                child.UpdateIsSelectedForShreddingThisInstanceOnly(state);
                if(child is Folder)
                {
                    (child as Folder).UpdateChildrenIsSelectedForShredding(state);
                }
            }
        }


        public override bool Exists
        {
            get
            {
                return System.IO.Directory.Exists(Path);
            }
        }


        protected override string GetFileSystemItemType()
        {
            return "Folder";
        }


        public bool AreChildrenPopulated { get; private set; }


        public bool? IsExpanderVisible
        {
            get
            {
                // Computed on the first read and then cached; assigning null forces a fresh check
                // on the next read.
                return m_isExpanderVisible ?? (m_isExpanderVisible = IsFolderHasChildItem());
            }
            set
            {
                m_isExpanderVisible = value;
            }
        }

        private bool IsFolderHasChildItem()
        {
            try
            {
                // Any() stops at the first entry, so a large folder is not listed in full; an
                // unreadable folder counts as having no children.
                return System.IO.Directory.EnumerateFileSystemEntries(Path).Any();
            }
            catch(Exception)
            {}
            return false;
        }

        public bool IsChildVisible
        {
            get
            {
                return m_isChildVisible;
            }
            set
            {
                // Showing the children marks them as populated for good; hiding them does not
                // clear the flag.
                if (value)
                {
                    AreChildrenPopulated = true;
                }
                // Reading Children here loads them from disk if needed and then notifies the view,
                // on both show and hide.
                VisibleChildren = Children;
                SetProperty(ref m_isChildVisible, value, "IsChildVisible");
            }
        }
    }
}
