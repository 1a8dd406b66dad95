namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// The UI helper under its older name (<c>App.UIHelper</c>). Creating it makes it the shared
    /// <see cref="UI.UIHelper.Instance"/>, so both names reach the same windows and terminals.
    /// </summary>
    public class UIHelperClass : UI.UIHelper
    {
        public UIHelperClass()
        {
            EnableTestMode(this);
        }

        /// <summary>
        /// Raised when a program window is created (the older name of OnCreateSmartpointWindow).
        /// </summary>
        public event System.EventHandler<System.EventArgs> CreateSmartpointWindow
        {
            add { this.OnCreateSmartpointWindow += value; }
            remove { this.OnCreateSmartpointWindow -= value; }
        }

        /// <summary>
        /// Raised when a terminal window changes its connection (the older name of
        /// OnTerminalConnectionChanged).
        /// </summary>
        public event System.EventHandler<Common.TerminalConnectionChangedArgs> TerminalConnectionChanged
        {
            add { this.OnTerminalConnectionChanged += value; }
            remove { this.OnTerminalConnectionChanged -= value; }
        }

        /// <summary>
        /// The menu bar of the terminal window that holds <paramref name="terminal"/>.
        /// </summary>
        public System.Windows.Controls.Menu GetMenuInContentWindow(Controls.TEControl terminal)
        {
            return terminal == null || terminal.SmartpointUserControl == null ? null : terminal.SmartpointUserControl.SmartTerminalMenu;
        }

        /// <summary>
        /// Adds a tab with a split screen (two terminals) to <paramref name="tabControl"/> of an
        /// older terminal window and numbers the tabs again.
        /// </summary>
        public CloseableTabItem CreateTabItemWithDoubleTE(TETabControl tabControl)
        {
            var tabItem = new CloseableTabItem { ParentSmartpointContainer = tabControl };
            var doubleTEControl = new DoubleTEControl { ParentSmartpointContainer = tabItem };
            tabItem.Content = doubleTEControl;
            tabItem.Header = Core.CoreHelper.Instance.SOM;
            tabControl.Items.Add(tabItem);
            this.RenameAllTabItemsInTEControl(tabControl);
            return tabItem;
        }

        /// <summary>
        /// Puts the window <paramref name="smartWindowId"/> (every window when it is empty) where
        /// the saved window locations say; the locations are those of the current layout, so
        /// <paramref name="layoutTemplate"/> only names it.
        /// </summary>
        public void RestoreWindowLocations(string layoutTemplate, string smartWindowId)
        {
            if (string.IsNullOrEmpty(smartWindowId))
            {
                this.RestoreWindowLocations();
                return;
            }

            foreach (Common.ISmartpointWindow window in this.SmartpointWindows)
            {
                if (window.SmartWindowID == smartWindowId)
                {
                    this.RestoreWindowLocations(window);
                }
            }
        }

        /// <summary>
        /// Shows an error message in the current terminal, without going to the host.
        /// </summary>
        public void ShowErrorMessageInTerminal(string message)
        {
            this.ShowMessageInTerminal(message, this.CurrentTEControl);
        }
    }
}
