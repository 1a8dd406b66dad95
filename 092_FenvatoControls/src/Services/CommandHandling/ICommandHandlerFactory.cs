/*
 * Chooses a handler for a command, returned as the non-generic ITerminalCommandHandler.
 */
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Services.CommandHandling.Common;

namespace Fenvato.Controls.Services.CommandHandling
{
    public interface ICommandHandlerFactory
    {
        ITerminalCommandHandler GetCommandHandler(ITerminalCommand command);
    }
}
