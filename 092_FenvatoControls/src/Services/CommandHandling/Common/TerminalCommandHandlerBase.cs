/*
 * Lets typed handlers be called through the non-generic ITerminalCommandHandler interface by
 * casting the command to T.
 */
using System.Threading.Tasks;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public abstract class TerminalCommandHandlerBase<T> : ITerminalCommandHandler<T>, ITerminalCommandHandler where T : ITerminalCommand
    {
        public abstract Task<CommandResult> HandleAsync(T command);
        Task<CommandResult> ITerminalCommandHandler.HandleAsync(ITerminalCommand command)
        {
            // A command that is not of type T throws InvalidCastException here.
            return this.HandleAsync((T)command);
        }
    }
}
