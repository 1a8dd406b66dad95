/*
 * Single entry that runs any terminal command and yields its CommandResult asynchronously.
 */
using System.Threading.Tasks;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Services.CommandHandling
{
    public interface ITerminalCommandProcessor
    {
        Task<CommandResult> ProcessCommand(ITerminalCommand command);
    }
}
