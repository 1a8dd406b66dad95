/*
 * Handles the hotel-list command. Every call first clears the hotel selection, then classifies the
 * text. Depending on the class it starts a new search, updates the search modifiers, moves the
 * grid to its first page, or sets the grid currency. Only the currency path returns the UI's
 * response; the others report Success once their event is published.
 */
namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers
{
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;

    using Fenvato.Controls.Events;
    using Fenvato.Controls.Events.ViewModelEvents;
    using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
    using Fenvato.Controls.Models.Terminal;
    using Fenvato.Controls.Models.Terminal.Commands1P;
    using Fenvato.Controls.Services.CommandHandling.Common;
    using Fenvato.DataServices.Helper;

    using Core.Services.SearchParser.Worldspan;

    using global::Caliburn.Micro;
    using Core.Helpers;

    public class HandlerHl1P : TerminalCommandHandlerBase<CommandHl1P>
    {
		private readonly IEventAggregator eventAggregator;
        private readonly Regex currencyChangePattern = new Regex("^HL\\*?\\/E-?(?<currency>[A-Z]*)$", RegexOptions.IgnoreCase);

        public HandlerHl1P(IEventAggregator eventAggregator)
		{
			this.eventAggregator = eventAggregator;
		}

        public override async Task<CommandResult> HandleAsync(CommandHl1P command)
		{
			this.eventAggregator.PublishOnUIThread(new HotelUnselectedEvent());
			var type = this.GetHlCommandType(command);

			switch (type)
			{
				case HlCommandType.NewSearch:
					StatisticTrackingService.AppSearchLifetimeEventTrackingDependency.Restart();
					this.eventAggregator.PublishOnUIThread(new TerminalHotelsLoadRequestedEvent { CommandText = command.CommandText });
					break;
				case HlCommandType.UpdateModifiers:
					this.eventAggregator.PublishOnUIThread(new UpdateHotelSearchEvent(command.CommandText));
					break;
				case HlCommandType.GoToBeginning:
					this.eventAggregator.PublishOnUIThread(new HotelsGridNavigationEvent(NavigationDirection.PageHome));
					break;
                case HlCommandType.CurrencyChange:
                    // Classification already proved the pattern matches, so the group exists; an
                    // empty capture falls back to the agency currency, then to USD.
                    string currency = this.currencyChangePattern.Match(command.CommandText).Groups["currency"]?.Value;

                    if (string.IsNullOrEmpty(currency))
                    {
                        currency = AgencyInfoHelper.AgencyInfo?.AgencyCurrency ?? "USD";
                    }

                    var response = await this.eventAggregator.PublishOnUiThreadWithResult(new HotelsGridSetCurrencyEvent(currency));
                    return new CommandResult(response);
            }

			return new CommandResult(CommandResponse.Success);
		}

		private HlCommandType GetHlCommandType(CommandHl1P command)
		{
            // Tested first, so a currency command never reaches the parameter checks below.
            if (this.currencyChangePattern.IsMatch(command.CommandText))
            {
                return HlCommandType.CurrencyChange;
            }

			// Null, empty or whitespace-only parameters mean the first page. A lone '*' means full
			// list, which HandleAsync has no case for, so it publishes nothing beyond the unselect
			// and returns Success.
			switch (command.Parameters?.Trim())
			{
				case null:
				case "":
					return HlCommandType.GoToBeginning;
				case "*":
					return HlCommandType.FullListDisplay;
			}

			// Parameters are present but the tokenized main part is blank, so only modifiers were
			// given and the current search is updated instead of replaced.
			if (string.IsNullOrWhiteSpace(CommandTokenizer1P.TokenizeCommand(command.CommandText).MainPart))
			{
				return HlCommandType.UpdateModifiers;
			}

			return HlCommandType.NewSearch;
		}
	}
}
