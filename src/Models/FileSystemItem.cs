using System;
using FileShredder.UI;

namespace FileShredder.Models
{
    /// <summary>
    /// A queued file or folder, or one loaded below a queued folder.
    /// </summary>
    public abstract class FileSystemItem : ViewModelBase, IComparable<FileSystemItem>
    {
        private bool? m_isSelectedForShredding;
        private string m_type;

        public string Name { get; private set; }
        public string Path { get; private set; }
        public FileSystemItem Parent { get; private set; }
        public int Level { get; private set; }
        /// <summary>
        /// The shell's icon as a WPF image on Windows; typed object so that the models load without WPF.
        /// </summary>
        public object Icon { get; private set; }
        public string Type { get { return m_type ?? GetFileSystemItemType(); } }
        public long? Size { get; protected set; }
        public bool SecureRemovalNotAvailable { get; private set; }

        /// <summary>
        /// Setting it tells the parent, which rolls the state up.
        /// </summary>
        public virtual bool? IsSelectedForShredding
        {
            get
            {
                return m_isSelectedForShredding;
            }
            set
            {
                SetProperty(ref m_isSelectedForShredding, value, "IsSelectedForShredding");
                Parent?.OnChildIsSelectedForShreddingChanged();
            }
        }

        public void UpdateIsSelectedForShreddingThisInstanceOnly(bool? state)
        {
            SetProperty(ref m_isSelectedForShredding, state, "IsSelectedForShredding");
        }

        public virtual void OnChildIsSelectedForShreddingChanged()
        {}

        public abstract bool Exists { get; }

        public abstract int CompareTo(FileSystemItem item);

        protected abstract string GetFileSystemItemType();

        /// <summary>
        /// A root starts ticked; a child takes its parent's state.
        /// </summary>
        protected void init(string path, string name, object icon, string type, bool secureRemovalNotAvailable, FileSystemItem parent)
        {
            Path                      = path;
            Name                      = name;
            Icon                      = icon;
            m_type                    = type;
            SecureRemovalNotAvailable = secureRemovalNotAvailable;
            Parent                    = parent;
            Level                     = parent == null ? 0 : parent.Level + 1;
            m_isSelectedForShredding  = parent == null ? true : parent.IsSelectedForShredding;
        }
    }
}
