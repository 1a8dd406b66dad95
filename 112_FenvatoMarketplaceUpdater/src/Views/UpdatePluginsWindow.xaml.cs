namespace Fenvato.Marketplace.Updater.Views
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using Fenvato.Marketplace.Updater.ViewModels;

    /// <summary>
    /// Window that lists the plugin updates
    /// </summary>
    public partial class UpdatePluginsWindow : Window
    {
        private const int MF_BYPOSITION = 0x400;
        private const int MF_DISABLED = 0x2;

        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll", EntryPoint = "GetMenuItemCount")]
        private static extern int GetMenuItemCount(IntPtr hmenu);

        [DllImport("user32.dll", EntryPoint = "RemoveMenu")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        [DllImport("user32.dll", EntryPoint = "DrawMenuBar")]
        private static extern int DrawMenuBar(IntPtr hwnd);

        public UpdatePluginsWindow()
        {
            InitializeComponent();
            // Every close attempt, including the one from the Cancel command, passes through this
            // handler and may be refused.
            Closing += OnUpdatePluginsWindowClosing;
        }

        /// <summary>
        /// Prevents the window from closing while there are mandatory installations
        /// </summary>
        private void OnUpdatePluginsWindowClosing(object sender, CancelEventArgs e)
        {
            UpdatePluginsViewModel viewModel = DataContext as UpdatePluginsViewModel;
            if (viewModel != null)
            {
                // Any non-selectable pending installation keeps the window open until the
                // installation has run. CanPostpone in the view model applies the same rule.
                if (viewModel.windowWorker == null && viewModel.Helper.PendingInstallations.Any(i => !i.IsSelectable))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Keeps the view model's selected updates in step with the updates selected in the list
        /// </summary>
        private void OnUpdatesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdatePluginsViewModel viewModel = DataContext as UpdatePluginsViewModel;
            if (viewModel != null)
            {
                foreach (UpdateInfo update in e.RemovedItems)
                {
                    viewModel.UpdatesSelectedValues.Remove(update);
                }

                foreach (UpdateInfo update in e.AddedItems)
                {
                    viewModel.UpdatesSelectedValues.Add(update);
                }
            }
        }

        /// <summary>
        /// Removes the last two items of the system menu
        /// </summary>
        private void UpdatePluginsWindowSourceInitialized(object sender, EventArgs e)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            IntPtr handle = helper.Handle;
            // Passing 0 as revert returns the window's own copy of the system menu, which can be
            // modified.
            IntPtr menu = GetSystemMenu(handle, 0);
            // Both positions come from the count taken before any removal. With 7 items, position
            // 6 is removed and then position 5. Removing in the other order would leave position
            // count - 1 out of range.
            int count = GetMenuItemCount(menu);
            RemoveMenu(menu, count - 1, MF_DISABLED | MF_BYPOSITION);
            RemoveMenu(menu, count - 2, MF_DISABLED | MF_BYPOSITION);
            // Redraws the menu bar so the shortened system menu takes effect.
            DrawMenuBar(handle);
        }
    }
}
