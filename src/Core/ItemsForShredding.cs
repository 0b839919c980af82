/*
 * Carries the files and folders chosen for removal, together with the root folders whose children
 * were loaded, as one value.
 */
using System.Collections.Generic;
using FileShredder.Models;

namespace FileShredder.Core
{
    public struct ItemsForShredding
    {
        public ItemsForShredding(List<File> filesForRemoving, List<Folder> foldersForRemoving, List<Folder> populatedRootFolders)
        {
            FilesForRemoving      = filesForRemoving;
            FoldersForRemoving    = foldersForRemoving;
            PopulatedRootFolders  = populatedRootFolders;
        }

        /// <summary>
        /// PopulatedRootFolders is not checked; for example, no files and one folder is valid,
        /// while a default struct with null lists is not.
        /// </summary>
        public bool          ItemsAreValid        { get { return FilesForRemoving != null && FoldersForRemoving != null && (FilesForRemoving.Count > 0 || FoldersForRemoving.Count > 0); } }

        public List<File>    FilesForRemoving     { get; }
        public List<Folder>  FoldersForRemoving   { get; }
        public List<Folder>  PopulatedRootFolders { get; }
    }
}
