/*
 * Handles the H0 terminal command of the "1P" terminal, which either opens PNR details or books
 * the selected hotel with a chosen rate. For a PNR details request, the work goes to the UI
 * through an event and its response is returned. Otherwise the booking details are parsed from the
 * text, and the hotel, stay dates and rate fields are filled in from the hotel, search and rate
 * services before the booking service is called. Known exceptions on this path become
 * CommandResult values, and a successful booking publishes completion and close events.
 */
using Caliburn.Micro;
using System;
using System.Linq;
using System.Threading.Tasks;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Exceptions;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1P;
using Fenvato.Controls.Models.Terminal.Parsers;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Interfaces;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;

namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers
{
    public class HandlerH01P : TerminalCommandHandlerBase<CommandH01P>
    {
        private readonly IEventAggregator eventAggregator;

        private readonly IHotelDataService hotelDataService;

        private readonly IRateDataService rateDataService;

        private readonly IBookingService bookingService;

        private readonly ISearchService searchService;

        private readonly IBookingCommandParser bookingCommandParser;

        public HandlerH01P(
            IEventAggregator eventAggregator,
            IHotelDataService hotelDataService,
            IRateDataService rateDataService,
            IBookingService bookingService,
            ISearchService searchService,
            IBookingCommandParserFactory bookingCommandParserFactory)
        {
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.rateDataService = rateDataService;
            this.bookingService = bookingService;
            this.searchService = searchService;
            // The parser is taken once here and kept for the handler's lifetime, so every
            // HandleAsync call uses the same parser.
            bookingCommandParser = bookingCommandParserFactory.GetBookingCommandParser();
        }

        public override async Task<CommandResult> HandleAsync(CommandH01P command)
        {
            try
            {
                // The PNR details check runs before any validity checks, so such a request is
                // served even when no hotel or rate is selected.
                if (bookingCommandParser.IsPnrDetailsCommandEntered(command.CommandText))
                {
                    if (!command.IsProviderAccessible)
                    {
                        return new CommandResult(CommandResponse.NotAvailable, "YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN");
                    }
                    // Waits for the UI-thread handling of LoadPnrTerminalEvent to return a
                    // CommandResponse, which becomes the result with no message.
                    var pnrDetailsResult = await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(new LoadPnrTerminalEvent(command));

                    return new CommandResult(pnrDetailsResult, null);
                }

                // For an invalid command these checks pick the most specific answer in order: a
                // missing hotel, then a missing rate when no rate line number was typed, then the
                // command's own message. If none applies, execution still continues to the booking
                // path below.
                if (!command.IsValid)
                {
                    if (hotelDataService.SelectedHotel == null)
                    {
                        return new CommandResult(CommandResponse.HotelIsNotSelected);
                    }

                    if (!command.RateLineNumber.HasValue && rateDataService.SelectedRate == null)
                    {
                        return new CommandResult(CommandResponse.RateIsNotSelected);
                    }

                    if (!string.IsNullOrEmpty(command.InvalidMessage))
                    {
                        return new CommandResult(CommandResponse.ParametersAreInvalid, command.InvalidMessage);
                    }
                }

                var bookingInfo = GetBookingInfo(command);

                // An empty RatesBookingInfo is passed alongside the parsed booking information.
                var bookingResult = await bookingService.BookProperty(bookingInfo, new RatesBookingInfo());

                if (!bookingResult.IsSuccess)
                {
                    // Thrown here so that the catch below turns a failed result into OtherFailure
                    // carrying the service's error message.
                    throw new BookingFailureException(bookingResult.ErrorMessage);
                }

                command.ChangeInvokingCommandTemplatesUpdate(true);
                // PadRight(1) makes the message at least one character long, so an empty success
                // message becomes a single space and longer ones stay unchanged.
                var successResult = new CommandResult(CommandResponse.Success, bookingResult.SuccessMessage.PadRight(1));
                // These events are published only after the booking succeeded, completion first
                // and close second.
                eventAggregator.PublishOnUIThread(new BookingWindowCompleteBookingEvent(bookingInfo));
                eventAggregator.PublishOnUIThread(new BookingWindowCloseEvent());

                return successResult;
            }
            catch (NonSelectedHotelException)
            {
                return new CommandResult(CommandResponse.HotelIsNotSelected);
            }
            catch (RateNotFoundException)
            {
                return new CommandResult(CommandResponse.RateNotFound);
            }
            catch (RateIsNotSelectedException)
            {
                return new CommandResult(CommandResponse.RateIsNotSelected);
            }
            catch (CreditCardInfoInvalidException)
            {
                return new CommandResult(CommandResponse.ParametersAreInvalid, "INVLD CREDIT CARD");
            }
            catch (SignedOffException)
            {
                return new CommandResult(CommandResponse.OtherFailure, "YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN");
            }
            catch (BookingFailureException bfe)
            {
                return new CommandResult(CommandResponse.OtherFailure, bfe.Message);
            }
            catch (InvalidParametersException)
            {
                return new CommandResult(CommandResponse.ParametersAreInvalid);
            }
        }

        /// <summary>
        /// Builds the booking information in a fixed order: the hotel check, then payment
        /// preferences and card validation, then the rate lookup, then parsing. Because card
        /// validation runs before the rate lookup, a command with both a bad card and a missing
        /// rate reports the card.
        /// </summary>
        private IBookingInfo GetBookingInfo(CommandH01P command)
        {
            if (hotelDataService.SelectedHotel == null)
            {
                throw new NonSelectedHotelException();
            }

            var hotelId = hotelDataService.SelectedHotel.HotelId;
            var hotelIdentifier = new HotelIdentifier(hotelDataService.SelectedHotel.Chain.Code, hotelId);
            var additionalAttributes = bookingService.BookingModifiers;
            var bookingPreferences = GetBookingPreferences(command, hotelIdentifier);
            var rateInfo = GetRateInfo(command);
            // The parse with preferences runs only when preferences were fetched and are not
            // empty. Otherwise the plain parse runs with the same booking modifiers.
            var bookingInfo = bookingPreferences != null && !bookingPreferences.IsEmpty()
                ? bookingCommandParser.ParseCommandWithBookingPreferences(
                    command.CommandText,
                    bookingPreferences,
                    additionalAttributes)
                : bookingCommandParser.ParseCommand(command.CommandText, additionalAttributes);
            if (bookingInfo == null)
            {
                throw new InvalidParametersException();
            }

            var parameters = searchService.CurrentSearchParameters;
            // These assignments overwrite whatever the parser put in these fields. The hotel comes
            // from the selected hotel, the dates from the current search parameters, and the rate
            // fields from GetRateInfo.
            bookingInfo.HotelIdentifier = hotelIdentifier;
            bookingInfo.CheckinDate = parameters.CheckinDate;
            bookingInfo.CheckoutDate = parameters.CheckoutDate;
            bookingInfo.RateCode = rateInfo.RatePlanType;
            bookingInfo.RateAccessCode = rateInfo.RateAccessCode;
            bookingInfo.CorporateDiscountNumber = rateInfo.CorporateDiscountNumber;

            return bookingInfo;
        }

        private IRateInfoDisplayModel GetRateInfo(CommandH01P command)
        {
            string rateCode;
            string rateAccessCode;
            string corporateDiscountNumber;

            if (!command.RateLineNumber.HasValue)
            {
                if (rateDataService.SelectedRate == null)
                {
                    throw new RateIsNotSelectedException();
                }

                rateCode = rateDataService.SelectedRate.RatePlanType;
                rateAccessCode = rateDataService.SelectedRate.RateAccessCode;
                corporateDiscountNumber = rateDataService.SelectedRate.CorporateDiscountNumber;
            }
            else
            {
                var filteredRateModel = rateDataService.FilteredSortedRates.FirstOrDefault(r => r.LineNumber == command.RateLineNumber);
                rateCode = filteredRateModel?.RatePlanType;
                if (string.IsNullOrWhiteSpace(rateCode))
                {
                    throw new RateNotFoundException();
                }

                rateAccessCode = filteredRateModel.RateAccessCode;
                corporateDiscountNumber = filteredRateModel.CorporateDiscountNumber;
            }

            return new RateInfoDisplayModel
            {
                RatePlanType = rateCode,
                RateAccessCode = rateAccessCode,
                CorporateDiscountNumber = corporateDiscountNumber
            };
        }

        /// <summary>
        /// Return booking preferences that used on payment commands.
        /// </summary>
        /// <param name="command">Command.</param>
        /// <param name="hotelIdentifier">Hotel identifier.</param>
        /// <returns>Booking preferences object.</returns>
        /// <exception cref="CreditCardInfoInvalidException">Occurs when errors when validating credit card information.</exception>
        private IBookingPreferences GetBookingPreferences(CommandH01P command, IHotelIdentifier hotelIdentifier)
        {
            // Preferences are fetched only when PNR details exist and report interactive word
            // files. A null details object counts as false, which leaves the preferences null.
            var isInteractiveWordFilesPnrUsed = bookingService.GetPnrDetailsUnhandledExceptions()?.HasInteractiveWordFiles ?? false;
            var bookingPreferences = isInteractiveWordFilesPnrUsed
                ? bookingService.GetBookingPreferences(hotelIdentifier, null,
                    searchService.CurrentSearchParameters)
                : null;

            // A command recognized as paying with an IATA number skips card validation. Any other
            // command must pass the card check against the preferences, which may be null.
            if (!H0CommandParser.IsPaymentIataNumber(command.CommandText) &&
                !H0CommandParser.IsCreditCardInfoValid(command.CommandText, bookingPreferences))
            {
                throw new CreditCardInfoInvalidException();
            }

            return bookingPreferences;
        }
    }
}
