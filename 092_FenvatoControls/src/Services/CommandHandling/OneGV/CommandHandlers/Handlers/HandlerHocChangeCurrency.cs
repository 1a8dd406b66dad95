/*
 * Changes the currency of the selected hotel's rates. After checking the code length and that a
 * hotel is selected, it shows the loading state and asks the rate data service to convert the
 * rates. On success it updates the selected hotel, requests a reload of the displayed hotel and
 * announces updated rates. An exception becomes a terminal error message, and the finally block
 * clears the loading state on every path that set it.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHocChangeCurrency : TerminalCommandHandlerBase<CommandHocChangeCurrency>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IHotelDataService hotelDataService;
        private readonly IRateDataService rateDataService;

        public HandlerHocChangeCurrency(IEventAggregator eventAggregator,
                                        IHotelDataService hotelDataService,
                                        IRateDataService rateDataService)
        {
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.rateDataService = rateDataService;
        }

        public override async Task<CommandResult> HandleAsync(CommandHocChangeCurrency command)
        {
            string currency = command.Parameters;

            // Only a three-character code goes further, and its letters or case are not checked
            // here.
            if (currency.Length != 3)
            {
                return new CommandResult(CommandResponse.InvalidCurrencyCode);
            }

            // This check runs before the loading indicator is switched on, so this early return
            // leaves the indicator untouched.
            if (hotelDataService.SelectedHotel == null)
                return new CommandResult(CommandResponse.HotelIsNotSelected);

            eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(true));
            bool isCurrencyChanged = false;

            try
            {
                isCurrencyChanged = await rateDataService.ChangeRatesCurrencyForSelectedHotel(currency);

                if (isCurrencyChanged)
                {
                    if (currency != "Default")
                    {
                        eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Hotel rates in converted currency are not guaranteed."));
                    }

                    // This identifier is read before UpdateSelectedHotelWithCurrency runs, and it
                    // is the value that DisplayedHotelReloadEvent receives.
                    IHotelIdentifier selectedHotelIdentifier = hotelDataService.SelectedHotelIdentifier;
                    hotelDataService.UpdateSelectedHotelWithCurrency(currency);
                    eventAggregator.PublishOnUIThread(new DisplayedHotelReloadEvent(selectedHotelIdentifier));
                    eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(false));
                    eventAggregator.PublishOnUIThread(new RatesUpdatedEvent());
                }
            }
            catch (Exception exception)
            {
                // If ChangeRatesCurrencyForSelectedHotel itself throws, isCurrencyChanged stays
                // false. If a later step throws after that call returned true, the flag keeps true
                // and the result is still Success.
                this.SearchSessionError(exception.Message);
            }
            finally
            {
                eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(false));
            }

            // A true flag maps to Success. A false flag, whether the service returned false or
            // threw, maps to RequestedCurrencyIsInvalidValue.
            return new CommandResult(isCurrencyChanged ? CommandResponse.Success : CommandResponse.RequestedCurrencyIsInvalidValue);
        }

        /// <summary>
        /// Shows the message in the terminal and clears the loading state, and the finally block in
        /// HandleAsync clears it once more afterwards.
        /// </summary>
        private void SearchSessionError(string message)
        {
            eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(message));
            eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(false));
        }
    }
}
