/*
 * Handles the inside-booking terminal command. It first checks that a hotel is selected and that a
 * rate is either selected or addressed by line number. It then either hands PNR-detail entries to
 * a UI event or books the property directly. For a direct booking, the parsed booking info is
 * completed with the rate's codes, the room count, the hotel identity and the search dates, and
 * the loaded hotel's currency decides which prices are sent. Each failed check returns a
 * CommandResult with its own response code, and a successful booking triggers a notification and
 * two window events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models.Entities;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Models.Terminal.Parsers;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;
using Caliburn.Micro;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class Handler01Inside : TerminalCommandHandlerBase<Command01Inside>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IHotelDataService hotelDataService;
        private readonly ISearchService searchService;
        private readonly IRateDataService rateDataService;
        private readonly IBookingService bookingService;
        private readonly IBookingNotifyService bookingNotifyService;
        /// <summary>
        /// Obtained once from the factory in the constructor, so every command handled by this
        /// instance uses the same parser.
        /// </summary>
        private readonly IBookingCommandParser bookingCommandParser;

        public Handler01Inside(
            IEventAggregator eventAggregator,
            IHotelDataService hotelDataService,
            ISearchService searchSercie,
            IRateDataService rateDataService,
            IBookingService bookingService,
            IBookingNotifyService bookingNotifyService,
            IBookingCommandParserFactory bookingCommandParserFactory)
        {
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.rateDataService = rateDataService;
            this.bookingService = bookingService;
            this.bookingNotifyService = bookingNotifyService;
            bookingCommandParser = bookingCommandParserFactory.GetBookingCommandParser();
            searchService = searchSercie;
        }

        public override async Task<CommandResult> HandleAsync(Command01Inside command)
        {
            if (hotelDataService.SelectedHotel == null)
            {
                return new CommandResult(CommandResponse.HotelIsNotSelected);
            }

            // Validity is checked only after a hotel is known to be selected, so a missing hotel
            // is reported first.
            if (!command.IsValid)
            {
                var message = InsideCommandParser.GetInvalidParametersMessage(command.CommandText);

                return new CommandResult(CommandResponse.ParametersAreInvalid, message);
            }

            var hotelId = hotelDataService.SelectedHotel.HotelId;
            var hotelChain = hotelDataService.SelectedHotel.Chain.Code;

            string rateCode;
            string rateAccessCode;
            string corporateDiscount;
            IRateInfoDisplayModel boookedRate;

            // A rate line number addresses the filtered, sorted rate list; a missing line or a
            // blank rate plan type gives RateNotFound. Without a line number the currently
            // selected rate is required.
            if (command.RateLineNumber != null)
            {
                boookedRate = rateDataService.FilteredSortedRates.FirstOrDefault(r => r.LineNumber == command.RateLineNumber);
                rateCode = boookedRate?.RatePlanType;
                rateAccessCode = boookedRate?.RateAccessCode;
                corporateDiscount = boookedRate?.CorporateDiscountNumber;

                if (string.IsNullOrWhiteSpace(rateCode))
                {
                    return new CommandResult(CommandResponse.RateNotFound);
                }
            }
            else
            {
                if (rateDataService.SelectedRate == null)
                {
                    return new CommandResult(CommandResponse.RateIsNotSelected);
                }

                boookedRate = rateDataService.SelectedRate;
                rateCode = boookedRate.RatePlanType;
                rateAccessCode = boookedRate.RateAccessCode;
                corporateDiscount = boookedRate.CorporateDiscountNumber;
            }

            // This branch comes after the rate checks, so a PNR-details entry still needs a
            // selected hotel and a resolvable rate. Prepayment entries are refused, and the rest
            // are answered by whichever subscriber handles LoadPnrTerminalEvent.
            if (bookingCommandParser.IsPnrDetailsCommandEntered(command.CommandText))
            {
                if (InsideCommandParser.IsPnrDetailsPrepayment(command.CommandText))
                {
                    return new CommandResult(CommandResponse.PrepaymentNotAllowed);
                }

                var response = await eventAggregator.PublishOnUiThreadWithResult(new LoadPnrTerminalEvent(command));
                return new CommandResult(response);
            }

            // Values taken from the chosen rate, the command and the selected hotel overwrite
            // whatever the parser set for these fields.
            var bookingInfo = bookingCommandParser.ParseCommand(command.CommandText);
            bookingInfo.RateCode = rateCode;
            bookingInfo.RateAccessCode = rateAccessCode;
            bookingInfo.CorporateDiscountNumber = corporateDiscount;
            bookingInfo.RoomsAmount = command.RoomsNumber;
            bookingInfo.HotelIdentifier = new HotelIdentifier(hotelChain, hotelId);

            // Dates must be set before the currency lookup below, which reports the hotel as not
            // selected if it is not loaded.
            BookingInfoSetDates(bookingInfo);

            HotelInfo loadedHotelInfo = null;
            // A null LoadedHotels collection, a missing key or a null entry all end here with
            // HotelIsNotSelected, even though the hotel data service has a selected hotel.
            if (searchService.LoadedHotels?.TryGetValue(bookingInfo.HotelIdentifier, out loadedHotelInfo) != true || loadedHotelInfo == null)
            {
                return new CommandResult(CommandResponse.HotelIsNotSelected);
            }

            var currency = loadedHotelInfo.Currency;
            // The loaded hotel's currency, not the rate's, decides which prices GetBookingRates
            // books.
            var bookingRates = GetBookingRates(boookedRate, currency);

            var result = await bookingService.BookProperty(bookingInfo, bookingRates);

            // PadRight(1) turns an empty success message into a single space, so the success
            // result carries at least one character of text.
            var commandResult = result.IsSuccess ? new CommandResult(CommandResponse.Success, result.SuccessMessage.PadRight(1)) : new CommandResult(CommandResponse.OtherFailure, result.ErrorMessage);

            // After success the notification runs first (skipped when no notify service is
            // present), then the booking window is closed before the completion event is published
            // with the same booking info.
            if (commandResult.CommandResponse == CommandResponse.Success)
            {
                bookingNotifyService?.Notify(result, bookingInfo);

                eventAggregator.PublishOnUIThread(new BookingWindowCloseEvent());
                eventAggregator.PublishOnUIThread(new BookingWindowCompleteBookingEvent(bookingInfo));
            }

            return commandResult;
        }

        /// <summary>
        /// Copies check-in and check-out from the loaded hotel's search context; if the hotel is
        /// not loaded or has no context, the dates the parser set are left unchanged.
        /// </summary>
        private void BookingInfoSetDates(IBookingInfo bookingInfo)
        {
            HotelInfo loadedHotel = null;

            searchService.LoadedHotels?.TryGetValue(bookingInfo.HotelIdentifier, out loadedHotel);

            if (loadedHotel?.SearchContext != null)
            {
                bookingInfo.CheckinDate = loadedHotel.SearchContext.CheckinDate;
                bookingInfo.CheckoutDate = loadedHotel.SearchContext.CheckoutDate;
            }
        }

        /// <summary>
        /// Chooses which prices and currency are booked and which are treated as displayed, then
        /// fills the USD fields from whichever of them is in USD.
        /// </summary>
        private IRatesBookingInfo GetBookingRates(IRateInfoDisplayModel rateModel, string hotelCurrency)
        {
            var pccCurrency = bookingService.GetUserSettings()?.PccCurrency;
            RatesBookingInfo bookingRates = null;
            Price displayedRate = null;
            Price displayedTotal = null;

            // This branch applies when the hotel currency is the literal "Default" and the rate's
            // currency differs from the user's PCC currency; a missing settings object makes that
            // currency null. Here the rate's own daily price is booked, and the default-currency
            // prices, where present, count as displayed. A missing price value books as 0.
            if (hotelCurrency == "Default" && rateModel.Currency != pccCurrency)
            {
                bookingRates = new RatesBookingInfo
                {
                    BookRate = rateModel.DailyRatePrice.Value.GetValueOrDefault(),
                    BookTotal = rateModel.Total.Value.GetValueOrDefault(),
                    BookCurrency = rateModel.DailyRatePrice.Currency
                };

                displayedRate = rateModel.DailyRatePriceDefaultCurrency ?? rateModel.DailyRatePrice;
                displayedTotal = rateModel.TotalDefaultCurrency ?? rateModel.Total;
            }
            else
            {
                // Otherwise the default-currency prices are booked, falling back to the rate's own
                // prices, and the rate's own prices count as displayed.
                bookingRates = new RatesBookingInfo
                {
                    BookRate = (rateModel.DailyRatePriceDefaultCurrency ?? rateModel.DailyRatePrice).Value.GetValueOrDefault(),
                    BookTotal = (rateModel.TotalDefaultCurrency ?? rateModel.Total).Value.GetValueOrDefault(),
                    BookCurrency = (rateModel.DailyRatePriceDefaultCurrency ?? rateModel.DailyRatePrice).Currency
                };

                displayedRate = rateModel.DailyRatePrice;
                displayedTotal = rateModel.Total;
            }

            // The displayed check runs second and wins when both apply: booking 100 EUR with a 300
            // EUR total while displaying 120 USD and 360 USD gives BookRateUSD 120 and
            // BookTotalUSD 360. If neither currency is USD, the USD fields are not set here.
            if (bookingRates.BookCurrency == "USD")
            {
                bookingRates.BookRateUSD = bookingRates.BookRate;
                bookingRates.BookTotalUSD = bookingRates.BookTotal;
            }

            if (displayedRate.Currency == "USD")
            {
                bookingRates.BookRateUSD = displayedRate.Value;
                bookingRates.BookTotalUSD = displayedTotal.Value;
            }

            return bookingRates;
        }
    }
}
