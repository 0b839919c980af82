/*
 * Main window that wires the shredder, both caches and the queue manager into its view model, and
 * serves as owner for the program's dialogs.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using FileShredder.Core;
using FileShredder.UI.ViewModels;
using FileShredder.Utils;

namespace FileShredder.UI.View
{
    public partial class MainWindow : Window, IOwnerWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainViewModel(new ShreddingQueueManager(new Shredder(), new IconCache(), new FiletypeCache()), this);
        }

        public IntPtr ownerWindowHandle()
        {
            // The handle stays zero until the native window exists.
            return new WindowInteropHelper(this).Handle;
        }
    }
}
