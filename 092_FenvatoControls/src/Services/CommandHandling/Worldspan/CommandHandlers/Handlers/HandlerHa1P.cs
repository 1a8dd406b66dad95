/*
 * Carries out a hotel-availability command by asking the parser to classify its text, then taking
 * one of four paths: selecting a hotel line, updating the current search, starting a new search,
 * or changing the currency of the selected hotel's rates. Every UI effect goes through the event
 * aggregator. Only the currency path also reads and changes state in the hotel and rate data
 * services. It also checks provider access through the search service.
 */
namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Core.Services.SearchParser.Worldspan;
    using DataServices.Helper;
    using Events;
    using Events.ViewModelEvents;
    using Events.ViewModelEvents.EventExtensions;
    using Events.ViewModelEvents.ShellStateEvents;
    using Exceptions;
    using Models.Terminal;
    using Models.Terminal.Commands1P;
    using Common;
    using Data.HotelData.Interfaces;
    using Data.RateData.Interfaces;
    using DataServices.NewSearchBookService.Search;
    using Core.Interfaces;
    using Core.Helpers;
    using DataServices;
    using DataServices.NewSearchBookService;

    public class HandlerHa1P : TerminalCommandHandlerBase<CommandHa1P>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IHotelDataService hotelDataService;
        private readonly IRateDataService rateDataService;
        private readonly ISearchService searchService;
        private readonly IWorldspanHaParser parser;

        public HandlerHa1P(
            IEventAggregator eventAggregator,
            IHotelDataService hotelDataService,
            IRateDataService rateDataService,
            ISearchService searchService,
            IWorldspanHaParser worldspanHaParser = null)
        {
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.rateDataService = rateDataService;
            this.searchService = searchService;
            // When no parser is injected, one is built with two null arguments, so every method
            // below can use the field without a null check.
            parser = worldspanHaParser ?? new WorldspanHaParser(null, null);
        }

        public override async Task<CommandResult> HandleAsync(CommandHa1P command)
        {
            // The parser only classifies the text here; each branch then parses the same text
            // again with its own parse method.
            var type = parser.GetPreliminaryHaCommandType(command.CommandText);

            switch (type)
            {
                case HaCommandParsedType.LineSelect:
                    return await SelectLine(command.CommandText);
                case HaCommandParsedType.ShortSearch:
                    return await UpdateSearchWithNewData(command.CommandText);
                case HaCommandParsedType.LongSearch:
                    return NewSearch(command.CommandText);
                case HaCommandParsedType.CurrencyChange:
                    return await ChangeCurrency(command.CommandText);
                // A classification with no branch here raises ArgumentException instead of
                // returning a CommandResult.
                default:
                    throw new ArgumentException();
            }
        }

        private async Task<CommandResult> SelectLine(string commandText)
        {
            // The parsed line number is forwarded unchanged, and whatever response the UI handler
            // returns becomes the result, so line-number errors are reported by that handler.
            var hotelLine = parser.ParseLineHaCommand(commandText);

            var selectHotelResult =
                    await eventAggregator.PublishOnUiThreadWithResult(new SelectHotelByLineNumberEvent(hotelLine));

            return new CommandResult(selectHotelResult);
        }

        private async Task<CommandResult> UpdateSearchWithNewData(string commandText)
        {
            // Item1 is the hotel line and Item2 the new search parameters; the current selection
            // is cleared before the availability update is requested.
            var result = parser.ParseShortHaCommand(commandText);
            eventAggregator.PublishOnUIThread(new HotelUnselectedEvent());

            var selectHotelResult =
                await eventAggregator.PublishOnUiThreadWithResult(
                    new UpdateHotelsAvailabilityEvent
                    {
                        HotelSelectedLine = result.Item1,
                        NewSearchParameters = result.Item2
                    });

            return new CommandResult(selectHotelResult);
        }

        private CommandResult NewSearch(string commandText)
        {
            // This path does not await anything: it restarts tracking, publishes two events and
            // reports Success at once, so failures while loading never reach this result.
            StatisticTrackingService.AppSearchLifetimeEventTrackingDependency.Restart();
            eventAggregator.PublishOnUIThread(new HotelUnselectedEvent());
            eventAggregator.PublishOnUIThread(new TerminalHotelsLoadRequestedEvent {CommandText = commandText});

            return new CommandResult(CommandResponse.Success);
        }

        private async Task<CommandResult> ChangeCurrency(string commandText)
        {
            // The outer try maps the three known exceptions to response codes; any other exception
            // raised outside the inner try propagates to the caller.
            try
            {
                // Checked before any parsing, so without provider access even a malformed currency
                // command gets NotAvailable instead of InvalidCurrencyCode.
                if (!searchService.CheckProviderAccessibility())
                {
                    return new CommandResult(CommandResponse.NotAvailable,
                        "YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN");
                }

                var parsedCommand = this.parser.ParseCurrencyChangeHaCommand(commandText);
                int? hotelLineNumber = parsedCommand.Item1;
                var currency = parsedCommand.Item2;

                if (string.IsNullOrEmpty(currency))
                {
                    // An empty currency falls back to the agency currency, and to USD when there
                    // is no agency info or agency currency.
                    currency = AgencyInfoHelper.AgencyInfo?.AgencyCurrency ?? "USD";
                }

                // The value 'Default' skips validation. Any other value must be exactly three
                // characters and a case-sensitive prefix of some key in the currency mapping: 'EU'
                // fails on length, and 'EUR' passes only if a key starts with 'EUR'.
                if (currency != "Default" && (
                        currency.Length != 3 || string.IsNullOrEmpty(
                            WorldspanCurrencyList.CurrencyCountryMapping.Keys.FirstOrDefault(
                                el =>
                                    el.StartsWith(currency)))))
                {
                    throw new InvalidCurrencyCodeException();
                }

                if (hotelLineNumber.HasValue)
                {
                    // When a line number was given, that hotel is selected first; a response other
                    // than Success leaves through the exception and becomes the command's result.
                    var response = await eventAggregator.PublishOnUiThreadWithResult(new SelectHotelByLineNumberEvent(hotelLineNumber.Value));

                    if (response != CommandResponse.Success)
                    {
                        throw new SelectHotelByLineNumberFailedException(response);
                    }
                }

                // Checked after the optional line selection, so a command without a line number
                // relies on a hotel that was already selected.
                if (this.hotelDataService.SelectedHotel == null)
                {
                    throw new NonSelectedHotelException();
                }

                eventAggregator.PublishOnUIThread(
                    new SetIsLoadingEvent(true));

                try
                {
                    // A false result from the rate service is reported as an invalid currency, the
                    // same as failing the check above.
                    var success =
                        await rateDataService.ChangeRatesCurrencyForSelectedHotel(currency);

                    if (!success)
                    {
                        throw new InvalidCurrencyCodeException();
                    }

                    // The identifier is read before the currency update, so the reload event names
                    // the hotel that was selected when the change began.
                    var hotelToDisplay = this.hotelDataService.SelectedHotelIdentifier;
                    this.hotelDataService.UpdateSelectedHotelWithCurrency(currency);

                    eventAggregator.PublishOnUIThread(new DisplayedHotelReloadEvent(hotelToDisplay));
                    eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(false));

                    eventAggregator.PublishOnUIThread(
                        new RatesUpdatedEvent());
                }
                catch (InvalidCurrencyCodeException)
                {
                    // Rethrown so the general catch below does not swallow it; the outer catch
                    // turns it into InvalidCurrencyCode.
                    throw;
                }
                catch (Exception exception)
                {
                    // Any other failure is shown as a terminal error message, and the method still
                    // returns Success.
                    this.SearchSessionError(exception.Message);
                }
                finally
                {
                    eventAggregator.PublishOnUIThread(
                        new SetIsLoadingEvent(false));
                }
                return new CommandResult(CommandResponse.Success);
            }
            catch (InvalidCurrencyCodeException)
            {
                return new CommandResult(CommandResponse.InvalidCurrencyCode);
            }
            catch (NonSelectedHotelException)
            {
                return new CommandResult(CommandResponse.HotelIsNotSelected);
            }
            catch (SelectHotelByLineNumberFailedException exp)
            {
                return new CommandResult(exp.Response);
            }
        }

        /// <summary>
        /// Publishes the message and switches loading off; the finally block in ChangeCurrency then
        /// publishes the same loading event again.
        /// </summary>
        private void SearchSessionError(string message)
        {
            eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(message));
            eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(false));
        }
    }
}
