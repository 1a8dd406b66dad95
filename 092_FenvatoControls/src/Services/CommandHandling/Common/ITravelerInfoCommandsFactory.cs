/*
 * Supplies traveler info commands: one by its Type, the full set keyed by Type, a default active
 * command, and the list of supported Types.
 */
using System;
using System.Collections.Generic;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public interface ITravelerInfoCommandsFactory
    {
        ITerminalCommand GetTravelerInfoCommandByType(Type commandType);

        Dictionary<Type, TravelerInfoCommand> GetCommandsSet();

        ITerminalCommand GetDefaultActiveCommand();

        List<Type> GetSuportedCommands();
    }
}
