/*
 * A generic handler takes its own command type; the non-generic base takes any ITerminalCommand,
 * which is the type ICommandHandlerFactory returns.
 */
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using System.Threading.Tasks;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public interface ITerminalCommandHandler<in T> : ITerminalCommandHandler
    where T : ITerminalCommand
    {
        Task<CommandResult> HandleAsync(T command);
    }

    public interface ITerminalCommandHandler
    {
        Task<CommandResult> HandleAsync(ITerminalCommand command);
    }
}
