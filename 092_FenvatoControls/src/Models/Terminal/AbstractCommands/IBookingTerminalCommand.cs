/*
 * Extends ITerminalCommand with a read-only flag for provider accessibility.
 */
namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    public interface IBookingTerminalCommand : ITerminalCommand
    {
        bool IsProviderAccessible { get; }
    }
}
