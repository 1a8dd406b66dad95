/*
 * Handles a hotel search entry that may instead be a currency switch. When the whole command text
 * matches the currency pattern, the code is sent to the hotels grid and the awaited response is
 * returned. Otherwise the search service validates the text and, if it is valid, a hotel load is
 * requested after the search lifetime tracker restarts. The load path returns Success without
 * waiting for the load.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHou : TerminalCommandHandlerBase<CommandHou>
    {
        /// <summary>
        /// The match ignores case, so "HOU/VUSD" yields currencyCode "USD" and "hou/$usd" yields
        /// "usd". The code must be three or four letters, may be followed by trailing whitespace,
        /// and nothing else may come after it.
        /// </summary>
        private static readonly Regex CurrencyHou =
            new Regex("^HOU/[V|\\$](?<currencyCode>[A-Z]{3,4})(\\s*)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private readonly IEventAggregator eventAggregator;
        private readonly ISearchService searchService;

        public HandlerHou(IEventAggregator eventAggregator, ISearchService searchService)
        {
            this.eventAggregator = eventAggregator;
            this.searchService = searchService;
        }

        public override async Task<CommandResult> HandleAsync(CommandHou command)
        {
            var matches = CurrencyHou.Match(command.CommandText);
            if (matches.Success)
            {
                string currency = matches.Groups["currencyCode"].Value;
                CommandResponse response = await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                    new HotelsGridSetCurrencyEvent(currency));
                return new CommandResult(response);
            }

            // The validator's message is passed back with ParametersAreInvalid, and no load is
            // requested.
            if (!searchService.ValidateSearchTerminalEntry(command.CommandText, out var terminalErrorMessageText))
            {
                return new CommandResult(CommandResponse.ParametersAreInvalid, terminalErrorMessageText);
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
