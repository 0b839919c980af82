/*
 * Looks up a file's type name once per extension, case-insensitively, and asks the shell only on
 * the first miss for that extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace FileShredder.Utils
{
    /// <summary>
    /// The shell's type names, kept per file extension. Null on any failure.
    /// </summary>
    public class FiletypeCache
    {
        private readonly Dictionary<string, string> m_types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string GetFiletype(string path)
        {
            string extension = Path.GetExtension(path);
            string type;
            // Null results are stored too, so a failed lookup is not retried for that extension.
            if (!m_types.TryGetValue(extension, out type))
            {
                type = loadType(path);
                m_types[extension] = type;
            }
            return type;
        }

        private static string loadType(string path)
        {
            try
            {
                var info = new Win32.SHFILEINFO();
                // With SHGFI_USEFILEATTRIBUTES the shell answers from the name and the given
                // attributes without opening the file; a zero return means failure.
                if (Win32.SHGetFileInfo(path, 0, ref info, (uint)Marshal.SizeOf(info), Win32.SHGFI_TYPENAME | Win32.SHGFI_USEFILEATTRIBUTES) == IntPtr.Zero)
                {
                    return null;
                }
                return info.szTypeName;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
