using System;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal
{
    /// <summary>
    /// Event arguments of events which may require invocation of command from another control on current page
    /// </summary>
    public class CommandEventArgs : EventArgs
    {
        #region Construction

        /// <summary>
        /// The command may be null; nothing here checks it.
        /// </summary>
        public CommandEventArgs(ITerminalCommand command)
        {
            Command = command;
        }

        #endregion Construction

        #region Properties
        /// <summary>
        /// Terminal command being issued
        /// </summary>
        public ITerminalCommand Command { get; set; }

        #endregion Properties
    }
}
