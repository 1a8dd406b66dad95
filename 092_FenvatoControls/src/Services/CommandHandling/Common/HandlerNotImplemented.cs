/*
 * Fallback handler that reports any terminal command as an OtherFailure result with the message
 * "Not Implemented", without doing any work.
 */
using System.Threading.Tasks;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public class HandlerNotImplemented : ITerminalCommandHandler<ITerminalCommand>
    {
        public async Task<CommandResult> HandleAsync(ITerminalCommand command)
        {
            return new CommandResult(CommandResponse.OtherFailure, "Not Implemented");
        }
    }
}
