/*
 * Handles a terminal command by asking the UI thread, through the event aggregator, to open the
 * traveler info view for that command.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public class HandlerProcessTravelerInfo : ITerminalCommandHandler<ITerminalCommand>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerProcessTravelerInfo(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public async Task<CommandResult> HandleAsync(ITerminalCommand command)
        {
            // The published event carries the command, and its result says whether the view
            // opened.
            var openViewModelResult = await eventAggregator.PublishOnUiThreadWithResult<bool>(
                new OpenTravelerInfoViewModelEvent(command));
            // The result is Success either way; an explanatory message is attached only when the
            // view did not open.
            return new CommandResult(CommandResponse.Success,
                openViewModelResult
                    ? null
                    : "Traveler information can be displayed when showing rates");
        }
    }
}
