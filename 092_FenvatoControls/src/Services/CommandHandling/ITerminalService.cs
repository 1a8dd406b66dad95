/*
 * Defines a command from text with a flag for whether it was entered, lists command templates
 * given backward and forward navigation flags, and creates empty commands from a Type.
 */
using System;
using System.Collections.Generic;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Services.CommandHandling
{
    public interface ITerminalService
    {
        ITerminalCommand DefineCommand(string commandText, bool entered);

        List<ITerminalCommand> GetCommandTemplates(ITerminalCommand command, bool canNavigateBackward, bool canNavigateForward);

        ITerminalCommand CreateEmptyTerminalCommand(Type type);
    }
}
