/*
 * Connects a terminal control to the application's event aggregator. Lines typed into the terminal
 * and picks from command templates become ITerminalCommand objects through the terminal service.
 * They then run through the command processor, and their results are written back to the terminal
 * as messages. Events from elsewhere, such as hotel or rate selection, grid state, host errors,
 * messages, and preference or PNR loading, update LastEnteredCommand and refresh CommandTemplates.
 * RegisterTerminal has to run before lines are entered, because it supplies the command processor
 * and terminal service that UnregisterTerminal later sets back to null. Messages of type
 * RateCodesIncluded are held in a buffer until loading completes or certain host errors arrive,
 * and are dropped when a search is canceled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Controls.Controls.Terminal;
using Fenvato.Controls.Controls.Terminal.Paragraphs;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.Args;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Models.Terminal.Parsers;
using Fenvato.Controls.Services.ApplicationDispatcher;
using Fenvato.Controls.Services.CommandHandling;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.HotelState;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Services.SearchParser.Exceptions;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.Core;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;
using static Fenvato.Tracking.Telemetry;
using Fenvato.Core.Domain.Pnr;
using Fenvato.Core.Domain;
using Caliburn.Micro;


namespace Fenvato.Controls.ViewModels
{
    /// <summary>
    /// The class declares an IHandle interface for each event type it reacts to, and the Subscribe
    /// call in the constructor routes every matching published event to the Handle overload for
    /// that type.
    /// </summary>
    public class TerminalViewModel : IHandle<HotelGridStateChangedEvent>, IHandle<HotelSelectedEvent>,
        IHandle<RateSelectedEvent>, IHandle<AdvertisementSearchRequestedEvent>, IHandle<HostErrorEvent>,
        IHandle<TerminalErrorMessageEvent>, IHandle<TerminalMessageEvent>, IHandle<HotelUnselectedEvent>,
        IHandle<LoadPreferencesTerminalEvent>, IHandle<LoadPnrTerminalEvent>,
        IHandle<TravelerInformationWindowCloseEvent>,
        IHandle<TerminalCustomMessageEvent>, IHandle<HotelLoadingCompletedEvent>, IHandle<HotelsSearchStartedEvent>,
        IHandle<TerminalCommandFromMapSearchEvent>, IHandle<HotelsSearchCanceledEvent>, INotifyPropertyChanged
    {
        private readonly ISearchService searchService;
        private readonly IBookingService bookingService;
        private readonly IEventAggregator eventAggregator;
        private readonly ITerminalServiceFactory terminalServiceFactory;
        private readonly IModelStateService modelStateService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ISearchCommandFactory searchCommandFactory;
        private readonly IApplicationDispatcherService applicationDispatcherService;
        private readonly ILoggingService loggingService;
        private readonly IStatisticTrackingService statisticTrackingService;

        /// <summary>
        /// This field and terminalService are filled by RegisterTerminal and set to null by
        /// UnregisterTerminal, so code that reaches them directly needs a registered terminal.
        /// </summary>
        private ITerminalCommandProcessor terminalCommandProcessor;
        /// <summary>
        /// Stays null until LaunchParametersInitialized fires; the preferences and PNR handlers
        /// call it without a null check.
        /// </summary>
        private IBookingCommandParser bookingCommandParser;
        private ITerminalService terminalService;

        private string initialCommand;
        /// <summary>
        /// Keeps TryOpenTravelerInfoWindow from publishing the open event again while the window is
        /// considered open; the close event and any command that no longer qualifies reset it.
        /// </summary>
        private bool travelerInfoWindowOpened;
        /// <summary>
        /// Set when a template's text is placed on the terminal line for editing; it is reported
        /// with the tracking event of the next entered line and then cleared.
        /// </summary>
        private bool isPrepopulatedCommand;
        private ITerminal terminal;
        private ITerminalCommand lastEnteredCommand;
        /// <summary>
        /// These two flags are copied from HotelGridStateChangedEvent and passed to
        /// GetCommandTemplates; a grid with zero hotels leaves them unchanged.
        /// </summary>
        private bool canNavigateBackward;
        private bool canNavigateForward;
        /// <summary>
        /// Buffer for RateCodesIncluded messages, filled by ValidateAndDisplayMessage and flushed
        /// or emptied by the loading, cancel and host-error handlers.
        /// </summary>
        private List<TerminalMessageEvent> terminalMessageList;

        public TerminalViewModel(
            ITerminalServiceFactory terminalServiceFactory,
            ISearchService searchService,
            IBookingService bookingService,
            IEventAggregator eventAggregator,
            IModelStateService modelStateService,
            IBookingCommandParserFactory bookingCommandParserFactory,
            ILaunchParametersService launchParametersService,
            ISearchCommandFactory searchCommandFactory,
            IApplicationDispatcherService applicationDispatcherService,
            ILoggingService loggingService,
            IStatisticTrackingService trackingService)
        {
            this.terminalServiceFactory = terminalServiceFactory;
            this.modelStateService = modelStateService;
            this.launchParametersService = launchParametersService;
            this.searchCommandFactory = searchCommandFactory;
            this.applicationDispatcherService = applicationDispatcherService;
            this.loggingService = loggingService;
            statisticTrackingService = trackingService;

            this.searchService = searchService;
            this.bookingService = bookingService;
            this.eventAggregator = eventAggregator;
            TerminalMessageList = new List<TerminalMessageEvent>();
            // The booking command parser can only be built once launch parameters exist, so it is
            // created in this callback rather than in the constructor.
            launchParametersService.LaunchParametersInitialized += (sender, args) =>
            {
                bookingCommandParser = bookingCommandParserFactory.GetBookingCommandParser();
            };

            // After this call the aggregator delivers each published event to the Handle overload
            // whose type matches it.
            this.eventAggregator.Subscribe(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A non-null value is only defined, with the execute flag false, unlike the true passed
        /// for typed lines, and the templates are then refreshed. Assigning null only raises the
        /// change notification, and assigning the current value does nothing at all.
        /// </summary>
        public string InitialCommand
        {
            get => initialCommand;
            set
            {
                if (value == initialCommand)
                {
                    return;
                }

                initialCommand = value;
                OnPropertyChanged(nameof(InitialCommand));
                if (value != null)
                {
                    // Fetches a terminal service on demand, so an initial command can be defined
                    // before RegisterTerminal has run. Once this field is set,
                    // TerminalUnregistered reads false even though no terminal is attached.
                    if (terminalService == null)
                    {
                        terminalService = terminalServiceFactory.GetTerminalService();
                    }

                    LastEnteredCommand = terminalService.DefineCommand(value, false);
                    UpdateCommandTemplates();
                }
            }
        }

        private ReadOnlyCollection<ITerminalCommand> commandTemplates;

        /// <summary>
        /// The setter compares references, and UpdateCommandTemplates always wraps a fresh
        /// collection, so every refresh raises PropertyChanged.
        /// </summary>
        public ReadOnlyCollection<ITerminalCommand> CommandTemplates
        {
            get => commandTemplates;
            set
            {
                if (commandTemplates == value)
                {
                    return;
                }
                commandTemplates = value;
                OnPropertyChanged(nameof(CommandTemplates));
            }
        }

        public ITerminalCommand LastEnteredCommand
        {
            get => lastEnteredCommand;
            private set
            {
                if (lastEnteredCommand == value)
                {
                    return;
                }
                lastEnteredCommand = value;
                OnPropertyChanged(nameof(LastEnteredCommand));
            }
        }

        /// <summary>
        /// These properties are private but still raise PropertyChanged; their values reach the
        /// templates only through UpdateCommandTemplates.
        /// </summary>
        private bool CanNavigateBackward
        {
            get => canNavigateBackward;
            set
            {
                if (Equals(canNavigateBackward, value))
                {
                    return;
                }
                canNavigateBackward = value;
                OnPropertyChanged(nameof(CanNavigateBackward));
            }
        }

        private bool CanNavigateForward
        {
            get => canNavigateForward;
            set
            {
                if (Equals(canNavigateForward, value))
                {
                    return;
                }
                canNavigateForward = value;
                OnPropertyChanged(nameof(CanNavigateForward));
            }
        }

        /// <summary>
        /// Checks only the terminal service, not the terminal or the processor.
        /// </summary>
        private bool TerminalUnregistered => terminalService == null;

        private List<TerminalMessageEvent> TerminalMessageList
        {
            get => terminalMessageList;
            set
            {
                if (terminalMessageList == value)
                {
                    return;
                }

                terminalMessageList = value;
                OnPropertyChanged(nameof(TerminalMessageList));
            }
        }

        /// <summary>
        /// Fetches a fresh processor and service from the factory for every registration, then
        /// attaches the terminal and gives it a key processor from the same factory.
        /// </summary>
        public void RegisterTerminal(ITerminal terminalItem)
        {
            loggingService.LogInfo();
            terminalCommandProcessor = terminalServiceFactory.GetTerminalCommandProcessor();
            terminalService = terminalServiceFactory.GetTerminalService();
            terminal = terminalItem;
            terminal.InitKeyProcessor(terminalServiceFactory.GetKeyProcessor());
        }

        /// <summary>
        /// The services are cleared whichever terminal is passed, but the initial command and
        /// window contents are reset only for the terminal currently attached. Resetting
        /// InitialCommand to null means a later assignment of the same launch entry is no longer
        /// skipped by the equality check in the setter.
        /// </summary>
        public void UnregisterTerminal(ITerminal terminalItem)
        {
            loggingService.LogInfo();
            terminalCommandProcessor = null;
            terminalService = null;

            if (terminalItem == terminal)
            {
                InitialCommand = null;
                terminalItem.ClearTerminalWindow();
                terminal = null;
            }
        }

        /// <summary>
        /// Trims the text and tracks it, then defines it with execution enabled. Text that defines
        /// no command is reported as NotRecognized. An invalid command is rejected with its own
        /// InvalidMessage unless it is a booking command; booking commands go to the processor even
        /// when invalid. A ParseException from processing is logged and republished as
        /// TerminalErrorMessageEvent, which the matching handler shows in the terminal. Other
        /// exceptions propagate to the caller.
        /// </summary>
        public async Task OnTerminalLineEntered(TextEventArgs args)
        {
            AnalyticHelper.Analytic.TerminalEntries++;

            var text = args.Text.Trim();
            loggingService.LogInfo($"Text: {text}");

            statisticTrackingService.TrackEvent(
                new TerminalCommandEventTracking(text, isPrepopulatedCommand));
            // Cleared right after tracking, so the flag describes only the one line it was set
            // for.
            isPrepopulatedCommand = false;

            LastEnteredCommand = terminalService.DefineCommand(text, true);
            if (LastEnteredCommand == null)
            {
                DisplayCommandResult(new CommandResult(CommandResponse.NotRecognized));
                return;
            }

            // Written as two explicit comparisons with false: the command must be invalid and also
            // not implement IBookingTerminalCommand.
            if (LastEnteredCommand.IsValid == false && LastEnteredCommand is IBookingTerminalCommand == false)
            {
                DisplayCommandResult(new CommandResult(CommandResponse.ParametersAreInvalid, LastEnteredCommand.InvalidMessage));
                return;
            }

            try
            {
                await ProcessCommand(LastEnteredCommand);
            }
            catch (ParseException pe)
            {
                Tracker.TrackError(pe, nameof(TerminalViewModel));
                loggingService.LogError(pe);
                loggingService.LogInfo("TerminalErrorMessageEvent has been PublishOnUIThread");
                eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(pe.Message));
            }
        }

        /// <summary>
        /// Every prefix pick is tracked, using the prefix text joined to the command's Command
        /// value. Only the prefix "SP" combined with a booking command does more. If the command
        /// text converts to CommandSp01Inside, that converted command runs with the original
        /// attached as Command01InsideCmd; otherwise the original booking command runs unchanged.
        /// </summary>
        public async Task OnTemplatesPrefixEntered(CommandPrefixEventArgs eventArgs)
        {
            loggingService.LogInfo($"CommandText: {eventArgs.Command.CommandText}");

            statisticTrackingService.TrackEvent(
                new TerminalCommandEventTracking(eventArgs.Text + eventArgs.Command.Command, true));

            if (eventArgs.Text == "SP" && eventArgs.Command is IBookingTerminalCommand command01Inside)
            {
                var command = CommandSp01Inside.From01InsideCommandText(eventArgs.Command.CommandText);
                if (command != null)
                {
                    command.Command01InsideCmd = command01Inside;
                    await ProcessCommand(command);
                }
                else
                {
                    await ProcessCommand(command01Inside);
                }
            }
        }

        /// <summary>
        /// A valid template that needs substitution on the fly runs at once. Any other template
        /// only places its text on the terminal as a command line for the user to finish, marked as
        /// prepopulated.
        /// </summary>
        public async Task OnTemplatesCommandEntered(CommandEventArgs eventArgs)
        {
            loggingService.LogInfo($"CommandText: {eventArgs.Command.CommandText}");

            var command = eventArgs.Command;
            if (command.IsValid && command.RequireTextSubstitutionOnFly)
            {
                statisticTrackingService.TrackEvent(
                    new TerminalCommandEventTracking(command.CommandText, true));
                await ProcessCommand(command);
                return;
            }

            isPrepopulatedCommand = true;
            InsertEnteredLine(command.CommandText, true);
        }

        /// <summary>
        /// Text changes inside a prefix template are checked only for whether the traveler
        /// information window should open; nothing runs.
        /// </summary>
        public void OnTemplatesPrefixTextChanged(CommandEventArgs eventArgs)
        {
            loggingService.LogInfo($"CommandText: {eventArgs.Command.CommandText}");
            TryOpenTravelerInfoWindow(eventArgs.Command);
        }

        /// <summary>
        /// Same traveler-window check as the prefix case, here for a whole-command template.
        /// </summary>
        public void OnTemplatesCommandTextChanged(CommandEventArgs eventArgs)
        {
            loggingService.LogInfo($"CommandText: {eventArgs.Command.CommandText}");
            TryOpenTravelerInfoWindow(eventArgs.Command);
        }

        /// <summary>
        /// Only forwards the input as a TerminalInputEvent for other subscribers on the UI thread.
        /// </summary>
        public void OnTerminalInput()
        {
            loggingService.LogInfo();
            loggingService.LogInfo("TerminalInputEvent has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new TerminalInputEvent());
        }

        /// <summary>
        /// Defines the current line without executing it, just to decide about the traveler window.
        /// Blank lines and a missing terminal stop here, but terminalService is used directly and
        /// must be set.
        /// </summary>
        public void OnTerminalTextChanged()
        {
            loggingService.LogInfo();
            var commandText = terminal?.GetCurrentLineCommand();
            if (string.IsNullOrWhiteSpace(commandText))
            {
                return;
            }

            var command = terminalService.DefineCommand(commandText, false);
            TryOpenTravelerInfoWindow(command);
        }

        /// <summary>
        /// A hotel with a property identifier installs an empty hotel-select command so that
        /// templates for a selected hotel are offered. If the last command is already a
        /// hotel-select command, it is kept and no refresh happens. A missing identifier clears the
        /// command. The null-conditional call leaves LastEnteredCommand null when no terminal
        /// service exists.
        /// </summary>
        public void Handle(HotelSelectedEvent message)
        {
            loggingService.LogInfo($"HotelSelectedEvent. Hotel: {message.HotelIdentifier?.PropertyIdentifier}");

            if (message.HotelIdentifier?.PropertyIdentifier != null)
            {
                if (LastEnteredCommand is IHotelSelectTerminalCommand)
                {
                    return;
                }
                LastEnteredCommand = terminalService?.CreateEmptyTerminalCommand(typeof(IHotelSelectTerminalCommand));
            }
            else
            {
                LastEnteredCommand = null;
            }

            UpdateCommandTemplates();
        }

        public void Handle(HotelUnselectedEvent message)
        {
            loggingService.LogInfo(nameof(HotelUnselectedEvent));
            LastEnteredCommand = null;
            UpdateCommandTemplates();
        }

        /// <summary>
        /// Ignored while unregistered. A null rate plan refreshes the templates while
        /// LastEnteredCommand still holds its previous value, and only then clears it. Otherwise an
        /// empty rate-select command is installed, unless one is already current, in which case
        /// nothing is refreshed.
        /// </summary>
        public void Handle(RateSelectedEvent message)
        {
            loggingService.LogInfo($"RateSelectedEvent. Rate {message?.RatePlan}");

            if (TerminalUnregistered)
            {
                return;
            }

            if (message?.RatePlan == null)
            {
                UpdateCommandTemplates();
                LastEnteredCommand = null;
                return;
            }

            if (LastEnteredCommand is IRateSelectTerminalCommand)
            {
                return;
            }

            LastEnteredCommand = terminalService.CreateEmptyTerminalCommand(typeof(IRateSelectTerminalCommand));
            UpdateCommandTemplates();
        }

        /// <summary>
        /// An empty grid only empties the templates. Otherwise the navigation flags are stored
        /// first, so that the refresh that follows already sees them.
        /// </summary>
        public void Handle(HotelGridStateChangedEvent message)
        {
            loggingService.LogInfo(nameof(HotelGridStateChangedEvent), message);

            if (message.HotelsCount == 0)
            {
                ClearCommandTemplates();
                return;
            }

            CanNavigateBackward = message.CanNavigateBackward;
            CanNavigateForward = message.CanNavigateForward;

            UpdateCommandTemplates();
        }

        /// <summary>
        /// Needs a non-blank property ID or chain code. The factory builds a search text from the
        /// current search parameters and the advertisement data, and that text is inserted as plain
        /// text, so it is not held back while a search is loading.
        /// </summary>
        public void Handle(AdvertisementSearchRequestedEvent message)
        {
            loggingService.LogInfo(nameof(AdvertisementSearchRequestedEvent), message);
            if (string.IsNullOrWhiteSpace(message.PropertyId) == false
                || string.IsNullOrWhiteSpace(message.ChainCode) == false)
            {
                var searchParameters = searchService.CurrentSearchParameters;
                var text = searchCommandFactory.GetSearchRequestByAdvertisementData(
                    searchParameters,
                    message.PropertyId,
                    message.ChainCode,
                    message.Location);
                InsertEnteredLine(text);
            }
        }

        /// <summary>
        /// Calls the terminal directly with both flags false, bypassing the dispatcher and the
        /// loading check that InsertEnteredLine applies.
        /// </summary>
        public void Handle(TerminalCommandFromMapSearchEvent message)
        {
            loggingService.LogInfo($"TerminalCommandFromMapSearchEvent. Command: {message.Command}");

            terminal?.InsertEnteredLine(message.Command, false, false);
        }

        public void Handle(TravelerInformationWindowCloseEvent message)
        {
            loggingService.LogInfo(nameof(TravelerInformationWindowCloseEvent));
            travelerInfoWindowOpened = false;
        }

        /// <summary>
        /// Smartpoint exceptions that carry messages are decided by the first message's key.
        /// DataError and SessionError flush the buffered rate-code messages. ValidationError
        /// flushes them only when the buffer holds rate codes and the search is not a HOU command.
        /// The buffer is then emptied in every case, and each exception message is shown unless its
        /// key is filtered out below. For any other error, a UapiException discards the buffer
        /// unshown and the complete message is displayed when present. Other exception types leave
        /// the buffer in place for HotelLoadingCompletedEvent to flush.
        /// </summary>
        public void Handle(HostErrorEvent errorEvent)
        {
            loggingService.LogInfo($"HostErrorEvent. Errors: {errorEvent.CompleteErrorMessage}");

            var exceptionMessages = (errorEvent.OriginalException as SmartpointException)?.Messages;

            if (exceptionMessages?.Count > 0)
            {
                // Despite the name, this is true when at least one RateCodesIncluded message is
                // waiting in the buffer.
                var isRateExcluded = TerminalMessageList.Any(t => t.MessageType == TerminalMessageType.RateCodesIncluded);
                var isHouCommand = searchService.CurrentSearchParameters?.IsHouCommand() is true;

                // Only the first message decides the flush. For example, with messages
                // [ValidationError "x", RateNotAvailable "y"], one buffered rate-code message and
                // a non-HOU search, the buffered text is shown, and "x" and "y" are both
                // suppressed by the filters below.
                switch (exceptionMessages.First().Key)
                {
                    case SmartpointExceptionType.DataError:
                    case SmartpointExceptionType.SessionError:
                        DisplayErrosFromHRS();
                        break;

                    case SmartpointExceptionType.ValidationError:
                        if (isRateExcluded && isHouCommand is false)
                        {
                            DisplayErrosFromHRS();
                        }
                        break;
                }

                // Shows the buffered messages but does not empty the buffer; the Clear that
                // follows the switch does that.
                void DisplayErrosFromHRS()
                {
                    foreach (var source in TerminalMessageList)
                    {
                        DisplayMessage(source.Message);
                    }
                }

                // Runs whichever case matched, including first keys not listed in the switch, so
                // buffered messages are discarded without being shown in those cases.
                TerminalMessageList.Clear();

                // Kinds that are never displayed here: ValidityError, DataError, RateNotAvailable
                // and NoRateForGuarantee. SessionError appears only for HOU commands, and
                // ValidationError is hidden when rate codes were buffered for a non-HOU search.
                foreach (var message in exceptionMessages)
                {
                    if (message.Key == SmartpointExceptionType.ValidityError
                        || message.Key == SmartpointExceptionType.DataError)
                    {
                        continue;
                    }

                    if (message.Key == SmartpointExceptionType.SessionError && !isHouCommand)
                    {
                        continue;
                    }

                    if (message.Key == SmartpointExceptionType.ValidationError && isRateExcluded && !isHouCommand)
                    {
                        continue;
                    }

                    if (message.Key == SmartpointExceptionType.RateNotAvailable
                        || message.Key == SmartpointExceptionType.NoRateForGuarantee)
                    {
                        continue;
                    }

                    DisplayMessage(message.Value);
                }

                return;
            }

            // A UAPI failure discards buffered rate-code messages unshown; any other
            // non-Smartpoint error keeps them.
            if (errorEvent.OriginalException is UapiException)
            {
                TerminalMessageList.Clear();
            }

            if (!string.IsNullOrEmpty(errorEvent.CompleteErrorMessage))
            {
                DisplayMessage(errorEvent.CompleteErrorMessage);
            }
        }

        /// <summary>
        /// Also the end point for the ParseException raised in OnTerminalLineEntered; null or empty
        /// texts are skipped.
        /// </summary>
        public void Handle(TerminalErrorMessageEvent message)
        {
            loggingService.LogInfo($"TerminalErrorMessageEvent. Error: {message.ErrorMessage}");

            if (!string.IsNullOrEmpty(message.ErrorMessage))
            {
                DisplayMessage(message.ErrorMessage);
            }
        }

        public void Handle(TerminalCustomMessageEvent message)
        {
            loggingService.LogInfo(nameof(TerminalCustomMessageEvent), message);
            CreateCustomTagMessage(message.TextMessage, message.TagType, message.ActionType);
        }

        /// <summary>
        /// Shows each buffered rate-code message in arrival order and then empties the buffer, so a
        /// later host error finds it empty.
        /// </summary>
        public void Handle(HotelLoadingCompletedEvent message)
        {
            loggingService.LogInfo(nameof(HotelLoadingCompletedEvent));
            foreach (var item in TerminalMessageList)
            {
                DisplayMessage(item.Message);
            }

            TerminalMessageList.Clear();
        }

        /// <summary>
        /// A canceled search drops the buffered messages without showing them.
        /// </summary>
        public void Handle(HotelsSearchCanceledEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchCanceledEvent));
            TerminalMessageList.Clear();
        }

        /// <summary>
        /// Passes the message on to ValidateAndDisplayMessage, which decides whether it is shown
        /// now or buffered.
        /// </summary>
        public void Handle(TerminalMessageEvent message)
        {
            loggingService.LogInfo(nameof(TerminalMessageEvent), message);
            ValidateAndDisplayMessage(message);
        }

        /// <summary>
        /// Fills a booking command with the selected hotel's booking preferences. A command
        /// carrying Command01InsideCmd is part of a larger command. Otherwise a Command01Inside is
        /// built from the text after its first two characters, so the text needs at least two
        /// characters. With no selected hotel, or no preferences returned, the result is
        /// PreferencesNotActive. With PNR payment, the preferences' card is cleared and only the
        /// PNR's PaymentInfo is applied first; a PNR without card details gives
        /// CannotPrefillCreditCard. A standalone command then replaces the last terminal line with
        /// its regenerated text, while an embedded one only moves focus to the template end.
        /// </summary>
        public void Handle(LoadPreferencesTerminalEvent message)
        {
            loggingService.LogInfo(nameof(LoadPreferencesTerminalEvent), message.Command);

            var command = message.Command;
            var text = command.CommandText;
            var usePnrPayment = command.UsePnrPayment;
            var bookingCommand = command.Command01InsideCmd;
            var isPartOfCommand = bookingCommand != null;
            bookingCommand = bookingCommand ?? new Command01Inside(text.Substring(2));

            IBookingPreferences preferences = null;
            if (modelStateService.SelectedHotelIdentifier != null)
            {
                // A hotel that is missing from LoadedHotels leaves hotelInfo null, and a null
                // location code is then passed on.
                searchService.LoadedHotels.TryGetValue(modelStateService.SelectedHotelIdentifier, out var hotelInfo);
                preferences = bookingService.GetBookingPreferences(
                    modelStateService.SelectedHotelIdentifier,
                    hotelInfo?.Location?.LocationCode,
                    searchService.CurrentSearchParameters);
            }

            if (preferences == null)
            {
                message.SetResult(CommandResponse.PreferencesNotActive);
                return;
            }

            if (usePnrPayment)
            {
                preferences.CreditCard = null;
                var pnrDetails = bookingService.GetPnrDetails();
                if (pnrDetails == null || !pnrDetails.HasCreditCardDetails)
                {
                    message.SetResult(CommandResponse.CannotPrefillCreditCard);
                    return;
                }
                bookingCommandParser.UpdatePnrDetails(bookingCommand, new PnrDetails
                {
                    PaymentInfo = pnrDetails.PaymentInfo
                });
            }

            bookingCommandParser.SetBookingPreferences(bookingCommand, preferences);
            if (!isPartOfCommand)
            {
                terminal?.ReplaceLastCommand(text, bookingCommand.CommandText);
            }
            else
            {
                terminal?.SetFocusToTheTemplateEnd();
            }
            message.SetResult(CommandResponse.Success);
        }

        /// <summary>
        /// Fills the command from the PNR details. When the command is the last one entered, the
        /// trailing empty line is removed first, and that removal stays in place even if the PNR
        /// turns out to lack card details. The old text is read before UpdatePnrDetails, so
        /// ReplaceLastCommand receives both the old and the regenerated text.
        /// </summary>
        public void Handle(LoadPnrTerminalEvent message)
        {
            loggingService.LogInfo(nameof(LoadPnrTerminalEvent));

            var command = message.Command;
            if (command == LastEnteredCommand)
            {
                terminal?.RemoveLastEmptyLine();
            }

            var pnrDetails = bookingService.GetPnrDetails();
            var text = command.CommandText;
            if (pnrDetails == null || !pnrDetails.HasCreditCardDetails)
            {
                message.SetResult(CommandResponse.CannotPrefillCreditCard);
                return;
            }

            bookingCommandParser.UpdatePnrDetails(command, pnrDetails);
            if (command == LastEnteredCommand)
            {
                terminal?.ReplaceLastCommand(text, command.CommandText);
            }
            else
            {
                terminal?.SetFocusToTheTemplateEnd();
            }
            message.SetResult(CommandResponse.Success);
        }

        /// <summary>
        /// Defines the launch parameters' TerminalEntry as the initial command without executing
        /// it; a value equal to the current one is skipped by the setter. The templates are emptied
        /// afterwards, replacing whatever the setter's refresh produced.
        /// </summary>
        public void Handle(HotelsSearchStartedEvent message)
        {
            loggingService.LogInfo(
                $"HotelsSearchStartedEvent. TerminalEntry: {launchParametersService.LaunchParameters.TerminalEntry}");

            var terminalEntry = launchParametersService.LaunchParameters.TerminalEntry;
            if (string.IsNullOrEmpty(terminalEntry) == false)
            {
                InitialCommand = terminalEntry;
            }

            ClearCommandTemplates();
        }

        /// <summary>
        /// Command lines are dropped silently while the search service is loading, but plain text
        /// is always inserted. Insertion goes through the application dispatcher, and its final
        /// flag is true, unlike in the map-search handler.
        /// </summary>
        public void InsertEnteredLine(string text, bool isCommand = false)
        {
            loggingService.LogInfo($"Text: {text}; IsCommand: {isCommand}");

            if (isCommand && searchService.IsLoading)
            {
                return;
            }

            applicationDispatcherService.Invoke(() =>
            {
                terminal?.InsertEnteredLine(text, isCommand, true);
            });
        }

        public void ClearTerminalWindow()
        {
            loggingService.LogInfo();
            terminal?.ClearTerminalWindow();
        }

        /// <summary>
        /// The window qualifies only for a command that needs traveler information, has non-blank
        /// parameters, and has a selected hotel that is available. The flag is set on the first
        /// qualifying command even when the provider is not accessible, so no event is published
        /// then, and later qualifying commands publish nothing until the flag resets. The
        /// asynchronous publish is not awaited.
        /// </summary>
        private void TryOpenTravelerInfoWindow(ITerminalCommand command)
        {
            loggingService.LogInfo($"Command: {command}");

            if (command?.RequireTravelerInformationDisplay == true &&
                string.IsNullOrWhiteSpace(command.Parameters) == false &&
                modelStateService.SelectedHotelIdentifier != null &&
                modelStateService.IsHotelAvailable)
            {
                if (!travelerInfoWindowOpened)
                {
                    travelerInfoWindowOpened = true;
                    if (((command as IBookingTerminalCommand)?.IsProviderAccessible).GetValueOrDefault())
                    {
                        loggingService.LogInfo("TravelerInformationWindowOpenEvent has been PublishOnUIThreadAsync");
                        eventAggregator.PublishOnUIThreadAsync(new TravelerInformationWindowOpenEvent());
                    }
                }
            }
            else
            {
                travelerInfoWindowOpened = false;
            }

        }

        /// <summary>
        /// Requires a registered processor. A null result shows nothing, and templates are
        /// refreshed only after a Success from a command that asks for it.
        /// </summary>
        private async Task ProcessCommand(ITerminalCommand command)
        {
            loggingService.LogInfo($"Command: {command}");

            CommandResult response = await terminalCommandProcessor.ProcessCommand(command);
            if (response != null)
            {
                DisplayCommandResult(response);

                if (response.CommandResponse == CommandResponse.Success && command.IsInvokingCommandTemplatesUpdate)
                {
                    UpdateCommandTemplates();
                }
            }
        }

        /// <summary>
        /// The result's own message takes priority over the enum description, and a blank text
        /// shows nothing. The listed responses add one to the count of incorrect terminal entries.
        /// </summary>
        private void DisplayCommandResult(CommandResult response)
        {
            loggingService.LogInfo($"Result message: {response.Message}; Result response type: {response.CommandResponse}");

            var messageToDisplay = response.Message ?? response.CommandResponse.ToDescriptionString();
            if (!string.IsNullOrWhiteSpace(messageToDisplay))
            {
                DisplayMessage(messageToDisplay);
            }

            switch (response.CommandResponse)
            {
                case CommandResponse.NotRecognized:
                case CommandResponse.ParametersAreInvalid:
                case CommandResponse.HotelIsNotSelected:
                case CommandResponse.RateNotFound:
                case CommandResponse.HotelNotFound:
                case CommandResponse.NoActiveListToSelect:
                case CommandResponse.KeywordNotFound:
                    AnalyticHelper.Analytic.IncorrectTerminalEntries++;
                    break;
            }
        }

        /// <summary>
        /// Does nothing while unregistered. The terminal scrolls to the end only when the templates
        /// change from an existing empty collection to a non-empty one. For example,
        /// ClearCommandTemplates followed by a refresh returning three templates scrolls, while the
        /// very first refresh does not, because the previous value is still null.
        /// </summary>
        private void UpdateCommandTemplates()
        {
            loggingService.LogInfo();

            if (TerminalUnregistered)
            {
                return;
            }

            var previousTemplates = CommandTemplates;
            var templates = terminalService.GetCommandTemplates(
                LastEnteredCommand,
                CanNavigateBackward,
                CanNavigateForward);
            CommandTemplates = new ReadOnlyCollection<ITerminalCommand>(templates);

            if (previousTemplates != null && previousTemplates.Any() == false && templates != null && templates.Any())
            {
                terminal?.ScrollTerminalToEnd();
            }
        }

        /// <summary>
        /// Uses an empty collection rather than null, which lets the next non-empty refresh trigger
        /// the scroll in UpdateCommandTemplates.
        /// </summary>
        private void ClearCommandTemplates()
        {
            loggingService.LogInfo();
            CommandTemplates = new ReadOnlyCollection<ITerminalCommand>(new List<ITerminalCommand>());
        }

        /// <summary>
        /// Null messages and empty texts are ignored. RateCodesIncluded messages are held in the
        /// buffer, and every other type is shown at once.
        /// </summary>
        private void ValidateAndDisplayMessage(TerminalMessageEvent message)
        {
            loggingService.LogInfo($"Message: {message?.Message}");

            if (message == null || string.IsNullOrEmpty(message.Message))
            {
                return;
            }

            switch (message.MessageType)
            {
                case TerminalMessageType.RateCodesIncluded:
                    TerminalMessageList.Add(message);
                    break;

                default:
                    DisplayMessage(message.Message);
                    break;
            }
        }

        private void DisplayMessage(string message)
        {
            loggingService.LogInfo();
            terminal?.DisplayMessage(message);
        }

        /// <summary>
        /// TagType None gives a plain CommandParagraph and Hyperlink gives a built hyperlink
        /// paragraph. Any other tag type leaves the paragraph null, and null is what reaches the
        /// terminal.
        /// </summary>
        private void CreateCustomTagMessage(string message, TagType tagType, TerminalCustomActionType actionType)
        {
            loggingService.LogInfo();
            ParagraphBase paragraph = null;

            switch (tagType)
            {
                case TagType.None:
                    paragraph = new CommandParagraph(message);
                    break;
                case TagType.Hyperlink:
                    paragraph = CreateHyperlinkParagraph(message, actionType);
                    break;
            }

            terminal?.DisplayCustomTagMessage(paragraph);
        }

        /// <summary>
        /// Makes the text between the first '{' and the last '}' clickable and keeps the text
        /// before and after as highlighted runs. For example, "Click {here} now" has '{' at 6 and
        /// '}' at 11, giving start 7 and end 11. The link is Substring(7, 4) = "here", the prefix
        /// is Substring(0, 6) = "Click ", and the suffix is Substring(12, 4) = " now". When '{' is
        /// missing or is the first character, start is at most 1 and the whole message, braces
        /// included, becomes the link.
        /// </summary>
        private ParagraphBase CreateHyperlinkParagraph(string tagMessage, TerminalCustomActionType actionType)
        {
            loggingService.LogInfo();

            var hyperlink = new Hyperlink
            {
                Cursor = Cursors.Hand,
                Background = new BrushConverter().ConvertFromString("#ffee74") as Brush
            };

            var result = new CustomTagMessageParagraph(string.Empty);

            var start = tagMessage.IndexOf('{') + 1;
            var end = tagMessage.LastIndexOf('}');

            if (start > 1 && end < tagMessage.Length)
            {
                var hyperlinkText = tagMessage.Substring(start, end - start);
                hyperlink.Inlines.Add(hyperlinkText);
                result.Inlines.Add(new Run(tagMessage.Substring(0, start - 1)) { Background = new BrushConverter().ConvertFromString("#ffee74") as Brush });
                result.Inlines.Add(hyperlink);
                result.Inlines.Add(new Run(tagMessage.Substring(end + 1, tagMessage.Length - (end + 1))) { Background = new BrushConverter().ConvertFromString("#ffee74") as Brush });
            }
            else
            {
                hyperlink.Inlines.Add(tagMessage);
                result.Inlines.Add(hyperlink);
            }

            // The click handler captures actionType, so each paragraph raises its own
            // TerminalCustomActionEvent for other subscribers to act on.
            hyperlink.Click += (sender, e) =>
                {
                    loggingService.LogInfo($"TerminalCustomActionEvent has been PublishOnUIThreadAsync. actionType: {actionType}");
                    eventAggregator.PublishOnUIThread(new TerminalCustomActionEvent(actionType));
                };

            return result;
        }

        /// <summary>
        /// Raises PropertyChanged for the given name. The property setters call it only after their
        /// equality checks, so unchanged values raise nothing.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
