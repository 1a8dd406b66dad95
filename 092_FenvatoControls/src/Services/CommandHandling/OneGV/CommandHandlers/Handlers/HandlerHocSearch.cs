/*
 * Checks a hotel search command's currency and parameters, restarts search-lifetime tracking, and
 * asks the UI to load hotels for the command text.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.DataServices.Helper;
using Fenvato.Tracking;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHocSearch : TerminalCommandHandlerBase<CommandHocSearch>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHocSearch(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHocSearch command)
        {
            const int maxCurrencyLength = 3;
            // A null currency is allowed. Otherwise it must be exactly three characters: "USD"
            // passes, while "US" returns InvalidCurrencyCode.
            if (command.Currency != null && command.Currency.Length != maxCurrencyLength)
            {
                return new CommandResult(CommandResponse.InvalidCurrencyCode);
            }

            int textValue;
            // Parameters of three characters or fewer must parse as an integer. "12" passes, but
            // "AB" returns InvalidColumnRequested. Longer text skips this check.
            if ((command.Parameters.Length <= maxCurrencyLength) && !int.TryParse(command.Parameters, out textValue))
            {
                return new CommandResult(CommandResponse.InvalidColumnRequested);
            }

            // Tracking restarts only after both checks pass, so a rejected command leaves the
            // timer running.
            StatisticTrackingService.AppSearchLifetimeEventTrackingDependency.Restart();

            // The load request is not awaited, so Success means the request was sent, not that
            // hotels loaded.
            eventAggregator.PublishOnUIThread(new TerminalHotelsLoadRequestedEvent { CommandText = command.CommandText });

            return new CommandResult(CommandResponse.Success);
        }
    }
}
