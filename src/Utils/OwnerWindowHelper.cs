using System;
using System.Windows;
using System.Windows.Interop;

namespace FileShredder.Utils
{
    /// <summary>
    /// While it lives, the owner's window owns the dialog, which opens centred on it and stays
    /// in front of it.
    /// </summary>
    public class OwnerWindowHelper : IDisposable
    {
        public OwnerWindowHelper(Window dialog, IOwnerWindow owner)
        {
            m_helper = new WindowInteropHelper(dialog);
            if (owner != null)
            {
                m_helper.Owner = owner.ownerWindowHandle();
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        public void Dispose()
        {
            m_helper.Owner = IntPtr.Zero;
        }

        private readonly WindowInteropHelper m_helper;
    }
}
