/*
 * Runs a terminal command through the handler the factory picks for it. It then publishes a
 * TerminalCommandEnteredEvent for that command and returns the handler's result.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Services.CommandHandling.OneGV
{
    public class TerminalCommandProcessor : ITerminalCommandProcessor
    {
        private readonly ICommandHandlerFactory commandHandlerFactory;
        private readonly IEventAggregator eventAggregator;

        public TerminalCommandProcessor(ICommandHandlerFactory commandHandlerFactory, IEventAggregator eventAggregator)
        {
            this.commandHandlerFactory = commandHandlerFactory;
            this.eventAggregator = eventAggregator;
            this.eventAggregator.Subscribe(this);
        }

        public async Task<CommandResult> ProcessCommand(ITerminalCommand command)
        {
            // Unknown commands still get a handler, because the factory falls back to a
            // not-implemented handler.
            var result = await commandHandlerFactory.GetCommandHandler(command).HandleAsync(command);

            // The event is published after the handler finishes, whatever response it gave. If the
            // handler throws, nothing is published.
            eventAggregator.PublishOnUIThread(new TerminalCommandEnteredEvent(command));
            return result;
        }
    }
}
