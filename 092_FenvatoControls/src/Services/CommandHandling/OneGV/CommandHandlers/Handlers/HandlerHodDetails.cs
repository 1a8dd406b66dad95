/*
 * Shows a hotel description section. The parameters become the keyword of a ShowDescriptionEvent
 * published on the UI thread, and the awaited CommandResponse is returned together with an
 * optional error message.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    using Fenvato.Controls.Models.Terminal.Commands1GV;

    public class HandlerHodDetails : TerminalCommandHandlerBase<CommandHodDetails>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHodDetails(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHodDetails command)
        {
            string descKeyword = command.Parameters;
            
            CommandResponse response = await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                new ShowDescriptionEvent {DescriptionKeyword = descKeyword});
            
            // Only KeywordNotFound gets a message. For parameters "POOL" it reads "Keyword not
            // found: POOL", and any other response carries a null message.
            var errorMessage =
                response == CommandResponse.KeywordNotFound ? $"Keyword not found: {descKeyword}" : null;
            
            return new CommandResult(response, errorMessage);
        }
    }
}
