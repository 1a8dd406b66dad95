/*
 * Carries a terminal command object as an IControlEvent; the Obsolete attribute marks the class as
 * not meant for new use.
 */
using System;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Events
{
    [Obsolete]
    public class TerminalCommandEnteredEvent : IControlEvent
    {
        public TerminalCommandEnteredEvent(ITerminalCommand command)
        {
            Command = command;
        }

        /// <summary>
        /// Gets or sets Command
        /// </summary>
        public ITerminalCommand Command { get; private set; }
    }
}
