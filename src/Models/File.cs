/*
 * Models one file for the queue or for a folder's loaded contents. Its size is read from disk when
 * it is built, icon and type name come from the optional caches, and existence is checked on disk
 * on each read.
 */
using System;
using System.IO;
using FileShredder.Utils;

namespace FileShredder.Models
{
    public class File : FileSystemItem
    {
        public File(string path, bool secureRemovalNotAvailable = false, IconCache iconCache = null, FiletypeCache typeCache = null)
        {
            load(path, secureRemovalNotAvailable, iconCache, typeCache, null);
        }

        public File(string path, FileSystemItem parent, bool secureRemovalNotAvailable = false, IconCache iconCache = null, FiletypeCache typeCache = null)
        {
            // The parent overload requires one, since init derives Level and the starting tick
            // state from it.
            if (parent == null)
            {
                throw new ArgumentNullException();
            }
            load(path, secureRemovalNotAvailable, iconCache, typeCache, parent);
        }

        /// <summary>
        /// Files sort after folders, and by name among files.
        /// </summary>
        public override int CompareTo(FileSystemItem item)
        {
            if (item is Folder)
            {
                return 1;
            }
            // Among files, order is by Name, using the string's culture-aware CompareTo.
            return Name.CompareTo(item.Name);
        }

        public override bool Exists
        {
            get
            {
                // Checked on disk on every read, so it turns false as soon as the file has been
                // shredded.
                return System.IO.File.Exists(Path);
            }
        }

        protected override string GetFileSystemItemType()
        {
            return "File";
        }

        private void load(string path, bool secureRemovalNotAvailable, IconCache iconCache, FiletypeCache typeCache, FileSystemItem parent)
        {
            var info = new FileInfo(path);
            // FileInfo.Length throws when the file is missing, so building a model needs the file
            // to exist.
            Size = info.Length;
            init(path, info.Name, iconCache?.GetFileIcon(path), typeCache?.GetFiletype(path), secureRemovalNotAvailable, parent);
        }
    }
}
