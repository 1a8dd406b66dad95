/*
 * Hands out the three terminal parts: the command service, the command processor and the key
 * processor.
 */
using Fenvato.Controls.Controls.Terminal.KeyProcessing;

namespace Fenvato.Controls.Services.CommandHandling
{
    public interface ITerminalServiceFactory
    {
        ITerminalService GetTerminalService();
        ITerminalCommandProcessor GetTerminalCommandProcessor();
        ITerminalKeyProcessor GetKeyProcessor();
	}
}
