using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Controls.MultiWindow
{
    /// <summary>
    /// The windows (tiles) of a multi-window layout, numbered from 1 in their order. The classic
    /// layout of this program has none (SmartpointUserControl.MultiTerminalControl is null).
    /// </summary>
    public class MultiTerminalControl
    {
        public ObservableCollection<SmartTileViewItem> Items { get; } = new ObservableCollection<SmartTileViewItem>();

        /// <summary>
        /// The Search button of the layout's side bar.
        /// </summary>
        public SidebarMenuButtons.SidebarMenuButton SearchSidebarButton { get; set; }
    }

    /// <summary>
    /// One window of a multi-window layout, with its contextual toolbar.
    /// </summary>
    public class SmartTileViewItem
    {
        /// <summary>
        /// The window's number (from 1) in the layout.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// The terminal the window shows; null for a window without one.
        /// </summary>
        public TEControl Terminal { get; set; }

        public ObservableCollection<SmartToolbarButtonBase> ContextualToolbar { get; } = new ObservableCollection<SmartToolbarButtonBase>();
    }
}
