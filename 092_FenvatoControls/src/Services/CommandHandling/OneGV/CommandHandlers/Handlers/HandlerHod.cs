/*
 * Parses a hotel line number and publishes a SelectRateLineEvent with -1 and true. It then awaits
 * the result of selecting the hotel at that line and returns it.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHod : TerminalCommandHandlerBase<CommandHod>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHod(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHod command)
        {
            // When parsing fails, as with "x3", the method returns ParametersAreInvalid before any
            // event is published.
            bool parseSucceeded = int.TryParse(command.Parameters, out int lineNumber);
            
            if (!parseSucceeded)
            {
                return new CommandResult(CommandResponse.ParametersAreInvalid);
            }

            // This event is published without awaiting and before the hotel selection, so it is
            // issued ahead of the SelectHotelByLineNumberEvent.
            eventAggregator.PublishOnUIThread(new SelectRateLineEvent(-1, true));

            CommandResponse response = await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                new SelectHotelByLineNumberEvent(lineNumber));
            
            return new CommandResult(response);
        }
    }
}
