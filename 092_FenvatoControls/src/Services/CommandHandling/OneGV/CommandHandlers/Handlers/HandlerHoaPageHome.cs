/*
 * Returns the hotels grid to its first page by publishing a HotelsGridNavigationEvent with
 * PageHome on the UI thread and awaiting that publish.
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
    public class HandlerHoaPageHome : TerminalCommandHandlerBase<CommandHoaPageHome>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHoaPageHome(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHoaPageHome command)
        {
            // The awaited CommandResponse is dropped, so the result is Success whenever the
            // publish completes without an exception.
            await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                new HotelsGridNavigationEvent(NavigationDirection.PageHome));

            return new CommandResult(CommandResponse.Success);
        }
    }
}
