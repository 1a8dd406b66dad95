/*
 * Selects a rate line of the currently selected hotel from an integer parameter and returns the UI
 * handler's response. The parameter is checked before the selection, so text that is not an
 * integer reports ParametersAreInvalid even when no hotel is selected. A valid number with no
 * selected hotel reports HotelIsNotSelected.
 */
namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers
{
    using System.Threading.Tasks;

    using Fenvato.Controls.Events;
    using Fenvato.Controls.Events.ViewModelEvents;
    using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
    using Fenvato.Controls.Models.Terminal;
    using Fenvato.Controls.Models.Terminal.Commands1P;
	using Fenvato.Controls.Services.CommandHandling.Common;
	using Fenvato.Controls.Services.Data.HotelData.Interfaces;

	using global::Caliburn.Micro;

	public class HandlerHr1P : TerminalCommandHandlerBase<CommandHr1P>
	{
		private readonly IEventAggregator eventAggregator;
		private readonly IHotelDataService hotelDataService;

		public HandlerHr1P(IEventAggregator eventAggregator, IHotelDataService hotelDataService)
		{
			this.eventAggregator = eventAggregator;
			this.hotelDataService = hotelDataService;
		}

		public override async Task<CommandResult> HandleAsync(CommandHr1P command)
		{
			int selectedRateLineNumber;

			if (!int.TryParse(command.Parameters, out selectedRateLineNumber))
			{
				return new CommandResult(CommandResponse.ParametersAreInvalid);
			}

			if (this.hotelDataService.SelectedHotel == null)
			{
				return new CommandResult(CommandResponse.HotelIsNotSelected);
			}

			// The parsed number is passed as given with false, whereas the details command
			// publishes -1 with true.
			var result = await this.eventAggregator.PublishOnUiThreadWithResult(new SelectRateLineEvent(selectedRateLineNumber, false));

			return new CommandResult(result);
		}
	}
}
