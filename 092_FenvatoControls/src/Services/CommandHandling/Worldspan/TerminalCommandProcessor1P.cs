/*
 * Runs a terminal command by asking the handler factory for the matching handler, awaiting it, and
 * then announcing the command on the UI thread.
 */
using System.Threading.Tasks;
using Fenvato.Controls.Events;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Factory;
using Caliburn.Micro;

namespace Fenvato.Controls.Services.CommandHandling.Worldspan
{
    public class TerminalCommandProcessor1P : ITerminalCommandProcessor
    {
        private readonly ICommandHandlerFactory commandHandlerFactory;

        private readonly IEventAggregator eventAggregator;

        public TerminalCommandProcessor1P(
            ICommandHandlerFactory commandHandlerFactory,
            IEventAggregator eventAggregator)
        {
            this.commandHandlerFactory = commandHandlerFactory;
            this.eventAggregator = eventAggregator;
        }

        public async Task<CommandResult> ProcessCommand(ITerminalCommand command)
        {
            // The factory chooses a handler for each command, and that handler's result is what
            // this method returns.
            var result = await commandHandlerFactory.GetCommandHandler(command).HandleAsync(command);
            // Published only after the handler finishes. If HandleAsync throws, the exception
            // propagates and no TerminalCommandEnteredEvent is sent.
            eventAggregator.PublishOnUIThread(new TerminalCommandEnteredEvent(command));

            return result;
        }
    }
}
