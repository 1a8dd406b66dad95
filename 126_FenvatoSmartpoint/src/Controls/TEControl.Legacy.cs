namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// The names the older windows and plug-ins use for members of the terminal control.
    /// </summary>
    public partial class TEControl
    {
        /// <summary>
        /// Gets the number of commands kept in the shared command history.
        /// </summary>
        internal static int numberOfUsedCommands
        {
            get { return NumberOfUsedCommands; }
        }

        /// <summary>
        /// Gets the position in the shared command history.
        /// </summary>
        internal static int userCommandIndex
        {
            get { return UserCommandIndex; }
        }

        /// <summary>
        /// Gets the shared command history.
        /// </summary>
        internal static string[] usedCommands
        {
            get { return UsedCommands; }
        }

        /// <summary>
        /// Gets or sets the tab the terminal is in.
        /// </summary>
        public CloseableTabItem ParentSmartpointContainer
        {
            get { return (CloseableTabItem)this.GetValue(ParentSmartpointContainerProperty); }
            set { this.SetValue(ParentSmartpointContainerProperty, value); }
        }

        /// <summary>
        /// Gets whether the terminal has a host connection.
        /// </summary>
        public bool Connected
        {
            get { return this.Connection != null; }
        }

        /// <summary>
        /// Gets or sets the button bar under the terminal (older windows); null where the terminal
        /// has its search expander instead.
        /// </summary>
        public TEButtonBar ButtonBar { get; set; }

        /// <summary>
        /// Empties the button bar under the terminal, when it has one.
        /// </summary>
        public void ClearButtonBar()
        {
            if (this.ButtonBar != null)
            {
                this.ButtonBar.Clear();
            }
        }
    }
}
