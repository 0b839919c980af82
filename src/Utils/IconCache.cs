/*
 * Turns shell icon handles into frozen WPF images, fetching one per file extension and a single
 * image shared by every folder. Lookups are case-insensitive by extension, and any failure yields
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace FileShredder.Utils
{
    /// <summary>
    /// The shell's small icons as WPF images, kept per file extension and once for folders.
    /// Null on any failure.
    /// </summary>
    public class IconCache
    {
        private readonly Dictionary<string, object> m_fileIcons = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private object m_folderIcon;

        public object GetFolderIcon(string path)
        {
            // The first folder's icon is reused for every folder; a null result is not kept, so
            // the next call tries again.
            return m_folderIcon ?? (m_folderIcon = loadIcon(path));
        }

        public object GetFileIcon(string path)
        {
            string extension = Path.GetExtension(path);
            object icon;
            if (!m_fileIcons.TryGetValue(extension, out icon))
            {
                icon = loadIcon(path);
                // Unlike the folder icon, a null file icon is stored and never retried.
                m_fileIcons[extension] = icon;
            }
            return icon;
        }

        private static object loadIcon(string path)
        {
            try
            {
                var info = new Win32.SHFILEINFO();
                if (Win32.SHGetFileInfo(path, 0, ref info, (uint)Marshal.SizeOf(info), Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON) == IntPtr.Zero || info.hIcon == IntPtr.Zero)
                {
                    return null;
                }
                // The bitmap is copied out of the handle, which the caller owns under SHGFI_ICON
                // and so releases next.
                var image = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                Win32.DestroyIcon(info.hIcon);
                // A frozen image is read-only and may be used from any thread.
                image.Freeze();
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
