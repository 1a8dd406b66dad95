/*
 * Moves the hotels grid one page back by publishing a HotelsGridNavigationEvent with PagePrevious
 * on the UI thread and awaiting that publish.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Events.ViewModelEvents;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHoaPageUp : TerminalCommandHandlerBase<CommandHoaPageUp>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHoaPageUp(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHoaPageUp command)
        {
            // Whatever CommandResponse the publish yields is ignored, so Success is returned once
            // the await finishes without throwing.
            await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                new HotelsGridNavigationEvent(NavigationDirection.PagePrevious));

            return new CommandResult(CommandResponse.Success);
        }
    }
}
