/*
 * Handles a hotel-list request. It rejects a currency that is given but is not exactly three
 * characters long, then restarts the search lifetime tracker and asks the UI thread to load hotels
 * from the raw command text. The method returns Success as soon as the load event is published,
 * without waiting for the load itself.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Events.ViewModelEvents;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHoa : TerminalCommandHandlerBase<CommandHoa>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHoa(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHoa command)
        {
            // A null Currency passes, while a present value of another length, such as "EURO",
            // fails before any tracking or event happens.
            if (command.Currency != null && command.Currency.Length != 3)
            {
                return new CommandResult(CommandResponse.InvalidCurrencyCode);
            }

            DataServices.Helper.StatisticTrackingService.AppSearchLifetimeEventTrackingDependency.Restart();
            eventAggregator.PublishOnUIThread(new TerminalHotelsLoadRequestedEvent
                                              {
                                                  CommandText = command.CommandText
                                              });

            return new CommandResult(CommandResponse.Success);
        }
    }
}
