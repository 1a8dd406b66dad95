/*
 * Shows progress for a BackgroundWorker that the caller supplies, and reports the result through
 * the shared MainWindowViewModel instance. The constructor wires up the view model and starts the
 * worker at once. On success the window closes after a one-second pause; on error it switches to
 * the second tab, lets the user close it and records the error message. Closing the window early
 * asks a busy worker to cancel. Once the native handle exists, the last two entries are removed
 * from the system menu.
 */
namespace Fenvato.Marketplace.Updater
{
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.ComponentModel;
    using System.Threading;
    using System;
    using System.Windows.Interop;
    using Fenvato.Marketplace.Updater.ViewModels;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// MF_BYPOSITION makes RemoveMenu treat its position argument as a zero-based index rather
        /// than a command ID.
        /// </summary>
        private const int MF_BYPOSITION = 0x400;
        private const int MF_DISABLED = 0x00000002;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hmenu);

        [DllImport("user32.dll")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        [DllImport("user32.dll")]
        private static extern int DrawMenuBar(IntPtr hwnd);

        public MainWindow(BackgroundWorker worker)
        {
            this.InitializeComponent();
            SourceInitialized += new EventHandler(Window1_SourceInitialized);
            DataContext = MainWindowViewModel.Instance;
            MainWindowViewModel.Instance.SyncContext = this;
            Closing += (sender, e) =>
            {
                if (worker != null)
                {
                    if (worker.IsBusy)
                    {
                        worker.CancelAsync();
                        worker.Dispose();
                    }
                }
            };
            worker.RunWorkerCompleted += (o, e) =>
                {
                    if (e.Error == null && MainWindowViewModel.Instance.HasSomeError == false)
                    {
                        Thread.Sleep(1000);
                        this.Close();
                    }
                    else
                    {
                        this.mainTabs.SelectedIndex = 1;
                        MainWindowViewModel.Instance.CanClose = true;
                        if (e.Error != null)
                        {
                            MainWindowViewModel.Instance.AddInstallPerformed(new InstalledOperationData { Status = InstalledOperationStatus.Error, Reason = e.Error.Message });
                        }
                    }
                };

            //start the asynchronous operation and close once we are done
            worker.RunWorkerAsync();
        }

        private void Window1_SourceInitialized(object sender, EventArgs e)
        {
            var helper = new WindowInteropHelper(this);
            var hwnd = helper.Handle;
            IntPtr systemMenu = GetSystemMenu(hwnd, 0);
            int menuItems = GetMenuItemCount(systemMenu);
            // With n items, positions n-1 and n-2 are the last two; removing n-1 first keeps n-2
            // pointing at the same item.
            RemoveMenu(systemMenu, menuItems - 1, MF_BYPOSITION | MF_DISABLED);
            RemoveMenu(systemMenu, menuItems - 2, MF_BYPOSITION | MF_DISABLED);
            DrawMenuBar(hwnd);
        }
    }
}
