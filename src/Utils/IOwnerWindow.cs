using System;

namespace FileShredder.Utils
{
    /// <summary>
    /// A window that owns the program's dialogs.
    /// </summary>
    public interface IOwnerWindow
    {
        /// <summary>
        /// The window's handle, IntPtr.Zero when it has none.
        /// </summary>
        IntPtr ownerWindowHandle();
    }
}
