/*
 * P/Invoke declarations for three Windows DLLs: file icon and type-name lookup from shell32, icon
 * release from user32, and INI-file reading and writing from kernel32.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace FileShredder.Utils
{
    public static class Win32
    {
        /// <summary>
        /// Flags for SHGetFileInfo's uFlags, combined with bitwise OR; for example SHGFI_ICON |
        /// SHGFI_SMALLICON gives 0x101 and asks for the small icon.
        /// </summary>
        public const uint SHGFI_ICON              = 0x100;
        public const uint SHGFI_TYPENAME          = 0x400;
        public const uint SHGFI_SMALLICON         = 0x1;
        /// <summary>
        /// With this flag SHGetFileInfo does not touch the file and works from the path and
        /// dwFileAttributes, so the path need not exist.
        /// </summary>
        public const uint SHGFI_USEFILEATTRIBUTES = 0x10;

        /// <summary>
        /// Field order and the fixed 260- and 80-character buffers must match the native struct
        /// SHGetFileInfo fills; cbFileInfo is its marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int    iIcon;
            public uint   dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// An icon handle that SHGetFileInfo returns in hIcon under SHGFI_ICON has to be released
        /// through DestroyIcon.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern bool WritePrivateProfileString(string section, string key, string value, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string filePath);
    }
}
