/*
 * Handles the preferences variant of the inside command. It checks that a hotel is selected and
 * that a rate is either selected or addressed by a valid line number, then publishes
 * LoadPreferencesTerminalEvent on the UI thread and returns the response its subscriber produces
 * as the command result.
 */
using System.Linq;
using System.Threading.Tasks;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Caliburn.Micro;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerSp01Inside : TerminalCommandHandlerBase<CommandSp01Inside>
    {
        private readonly IHotelDataService hotelDataService;
        private readonly IRateDataService rateDataService;
        private readonly IEventAggregator eventAggregator;

        public HandlerSp01Inside(
            IEventAggregator eventAggregator,
            IHotelDataService hotelDataService,
            IRateDataService rateDataService)
        {
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.rateDataService = rateDataService;
        }

        public override async Task<CommandResult> HandleAsync(CommandSp01Inside command)
        {
            if (hotelDataService.SelectedHotel == null)
            {
                return new CommandResult(CommandResponse.HotelIsNotSelected);
            }

            // The rate found by line number is only validated, not used or passed on; a missing
            // line or a blank rate plan type gives RateNotFound.
            if (command.RateLineNumber != null)
            {
                var rate = rateDataService.FilteredSortedRates
                    .FirstOrDefault(r => r.LineNumber == command.RateLineNumber.Value);

                if (string.IsNullOrWhiteSpace(rate?.RatePlanType))
                {
                    return new CommandResult(CommandResponse.RateNotFound);
                }
            }
            else if (rateDataService.SelectedRate == null)
            {
                // Without a line number, a selected rate is required instead.
                return new CommandResult(CommandResponse.RateIsNotSelected);
            }

            // Unlike Handler01Inside, there is no command validity check or PNR handling here; the
            // subscriber receives the whole command.
            var response = await eventAggregator.PublishOnUiThreadWithResult(new LoadPreferencesTerminalEvent(command));

            return new CommandResult(response);
        }
    }
}
