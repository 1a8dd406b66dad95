using System;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Helpers.Core
{
    /// <summary>
    /// Arguments of the <see cref="CoreHelper"/> notifications (Smartpoint ready, plug-ins loaded,
    /// user emulated, work area changed, ...); the sender tells which terminal raised it.
    /// </summary>
    public class CoreHelperEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets whether a subscriber handled the notification itself (its own sign-on
        /// window, its own sign-off), so the program does not.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Raised by <see cref="CoreHelper.InvokePluginCommand(string, Dictionary{string, object}, Common.IPlugin)"/>
    /// before the command runs: the command and its parameters, with the calling plug-in's name
    /// under the key "PluginName".
    /// </summary>
    public class InvokePluginCommandEventArgs : EventArgs
    {
        public InvokePluginCommandEventArgs(string command, Dictionary<string, object> parameters)
        {
            this.Command = command;
            this.Parameters = parameters;
        }

        public string Command { get; private set; }

        public Dictionary<string, object> Parameters { get; private set; }
    }
}
