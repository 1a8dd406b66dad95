using System.Linq;
using Fenvato.Smartpoint.Controls.MultiWindow;
using Fenvato.Smartpoint.Controls.MultiWindow.SidebarMenuButtons;

namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// What the plug-ins ask of the multi-window layout. This program has the classic layout only
    /// (IsMultiWindowLayout is false), where the terminals are tabs of the Smartpoint window.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>
        /// Adds terminals for more entries: in the classic layout each window asked for is a new
        /// terminal tab (a terminal pair) of the current Smartpoint window.
        /// </summary>
        /// <param name="itemType">The kind of window asked for.</param>
        /// <param name="windowCount">How many windows to add.</param>
        public void AddWindowToMultiWindowControl(SmartTileViewItemType itemType, int windowCount = 1)
        {
            for (int i = 0; i < windowCount; i++)
            {
                this.CreateTabItemWithDoubleTE(this.CurrentCloseableTabItem.TETabControl);
            }
        }

        /// <summary>
        /// The window with the given number (from 1) of the current multi-window control; null
        /// without such a control or window.
        /// </summary>
        public SmartTileViewItem GetWindowFromMultiWindowControl(int windowNumber)
        {
            return this.CurrentSmartpointUserControl?.MultiTerminalControl?.Items.ElementAtOrDefault(windowNumber - 1);
        }

        /// <summary>
        /// The window of the current multi-window control that shows <paramref name="teControl"/>;
        /// null without such a control or window.
        /// </summary>
        public SmartTileViewItem GetParentTileViewItem(Controls.TEControl teControl)
        {
            return this.CurrentSmartpointUserControl?.MultiTerminalControl?.Items.FirstOrDefault(i => i.Terminal != null && i.Terminal == teControl);
        }

        /// <summary>
        /// Puts the focus on the terminal of the window with the given number (from 1); nothing
        /// happens without such a window or terminal.
        /// </summary>
        public void SetFocusToTerminal(int windowNumber)
        {
            Controls.TEControl terminal = this.GetWindowFromMultiWindowControl(windowNumber)?.Terminal;
            if (terminal != null)
            {
                this.SetFocusToTEControl(terminal);
            }
        }

        /// <summary>
        /// The Search button of the multi-window layout's side bar in <paramref name="userControl"/>;
        /// null without a multi-window control (the classic layout has no side bar).
        /// </summary>
        public SidebarMenuButton GetSearchSidebarButton(Controls.SmartpointUserControl userControl)
        {
            return userControl?.MultiTerminalControl?.SearchSidebarButton;
        }
    }
}
