/*
 * Handles the hotel-details command by looking at its parameters. An integer selects that hotel
 * line, and blank parameters open the Amenities tab. A '*'-prefixed keyword asks the UI for a
 * matching description. The UI's response becomes the result, and a keyword that is not found or
 * malformed parameters are turned into their own response codes.
 */
namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers
{
	using System.Linq;

	using Fenvato.Controls.Events;
	using Fenvato.Controls.Events.ViewModelEvents;
	using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
	using Fenvato.Controls.Exceptions;
	using Fenvato.Controls.Models.Terminal;
	using Fenvato.Controls.Models.Terminal.Commands1P;
	using Fenvato.Controls.Services.CommandHandling.Common;

	using global::Caliburn.Micro;

	public class HandlerHd1P : TerminalCommandHandlerBase<CommandHd1P>
    {
		private readonly IEventAggregator eventAggregator;

		public HandlerHd1P(IEventAggregator eventAggregator)
		{
			this.eventAggregator = eventAggregator;
		}

		public override async System.Threading.Tasks.Task<CommandResult> HandleAsync(CommandHd1P command)
		{
			try
			{
				int hotelLine;

				if (int.TryParse(command.Parameters, out hotelLine))
				{
					// The rate line is published as -1 with true before the hotel at the parsed
					// line is selected.
					this.eventAggregator.PublishOnUIThread(new SelectRateLineEvent(-1, true));
					var result = await this.eventAggregator.PublishOnUiThreadWithResult(new SelectHotelByLineNumberEvent(hotelLine));

					return new CommandResult(result);
				}

				if (string.IsNullOrWhiteSpace(command.Parameters))
				{
					var result =
						await this.eventAggregator.PublishOnUiThreadWithResult(
							new ShowDetailsEvent { TabToShow = HotelDetailsTabType.Amenities });

					return new CommandResult(result);
				}

				// Parameters that are neither an integer nor blank must start with '*'; otherwise
				// the result is ParametersAreInvalid.
				if (!command.Parameters.StartsWith("*"))
				{
					throw new InvalidParametersException();
				}

				var descriptionKeyword = command.Parameters.TrimStart('*');
				// Leading zeros are dropped, but an all-zero or empty keyword becomes '0': '*007'
				// gives '7', '*000' gives '0', and a bare '*' gives '0' because All is true on an
				// empty string.
				descriptionKeyword = descriptionKeyword.All(c => c == '0') ? "0" : descriptionKeyword.TrimStart('0');

				var showDescriptionEvent = new ShowDescriptionEvent { DescriptionKeyword = descriptionKeyword };

				var response = await this.eventAggregator.PublishOnUiThreadWithResult(showDescriptionEvent);

				// A not-found response is turned into an exception so the catch below can add the
				// keyword to the result message.
				if (response == CommandResponse.KeywordNotFound)
				{
					throw new KeywordNotFoundException(descriptionKeyword);
				}

				return new CommandResult(response);
			}
			catch (KeywordNotFoundException exp)
			{
				var message = exp.Message;
				string res = $"Keyword not found: {message}";
				return new CommandResult(CommandResponse.KeywordNotFound, res);
			}
			catch (InvalidParametersException)
			{
				return new CommandResult(CommandResponse.ParametersAreInvalid);
			}
		}
    }
}
