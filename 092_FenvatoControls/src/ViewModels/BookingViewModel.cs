/*
 * Runs the hotel booking form: it reacts to event-aggregator messages that open, close or cancel
 * the booking window, fills one shared BookingDetailsDisplayModel from the chosen rate, PNR data,
 * booking preferences and command modifiers, checks it per form of payment, and submits it through
 * the booking service. Opening goes from a Handle overload through HandleOpening and the
 * UpdateDisplay overloads to SortCreditCards and Display. Booking goes from Book through Validate
 * and BookProperty to close and complete events on success, or error messages on failure. The
 * rate, hotel, identifier and dates captured at opening are read again by Book, GetBookingRates
 * and the average-rate handler, so a window must be opened before it is booked. The card-entry
 * handlers share WarningErrorMessages, adding and removing fixed message strings and setting it to
 * null once it is empty.
 */
namespace Fenvato.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Caliburn.Micro;
    using global::Fenvato.Controls.Common;
    using global::Fenvato.Controls.Controls.Sorters;
    using global::Fenvato.Controls.Enums;
    using global::Fenvato.Controls.Events;
    using global::Fenvato.Controls.Events.ViewModelEvents;
    using global::Fenvato.Controls.Helpers;
    using global::Fenvato.Controls.Models;
    using global::Fenvato.Controls.Models.Booking;
    using global::Fenvato.Controls.Models.Interfaces;
    using global::Fenvato.Controls.Services.Data.HotelData.Interfaces;
    using Core.Domain;
    using Core.Domain.Booking;
    using Core.Exceptions;
    using Core.Helpers;
    using Core.Interfaces;
    using Core.Interfaces.Hub;
    using Core.Interfaces.Models;
    using Core.Services;
    using Core.Services.Interfaces;
    using Core.Services.SearchParser.Worldspan;
    using DataServices.Helper;
    using DataServices.NewSearchBookService.Book;
    using DataServices.NewSearchBookService.Search;
    using Factories.Interfaces;
    using global::Fenvato.Tracking.Interfaces;
    using static global::Fenvato.Tracking.Telemetry;
    
    
    /// <summary>
    /// The constructor subscribes the instance to the aggregator, so every IHandle method below
    /// runs when a matching message is published; the Book, Clear, Cancel and selection-changed
    /// methods are the entry points called from the view.
    /// </summary>
    public class BookingViewModel : PropertyChangedBase, IHandle<BookingWindowOpenEvent>, IHandle, IHandleWithTask<BookingWindowOpenExtendedEvent>, IHandle<BookingWindowCloseEvent>, IHandle<HotelSelectedEvent>, IHandle<RateSelectedEvent>, IHandle<HotelGridStateChangedEvent>, IHandle<HotelsLoadMoreRequestedEvent>, IHandle<TravelerInfoCopyEvent>, IHandle<HotelUnselectedEvent>, IHandle<ShowAverageRatesChangedEvent>, IDisposable
    {
        #region Fields

        /// <summary>
        /// MaskCorporateDiscount keeps the first two characters of a corporate discount number and
        /// replaces every later character with this one.
        /// </summary>
        private const char MaskCharacter = 'X';
        /// <summary>
        /// WarningErrorMessages is searched for this exact text when the warning is added and when
        /// it is removed, so both sides must use this same constant.
        /// </summary>
        private const string CreditcardLengthValidationWarningMessage = "Invalid - Credit Card - Check Card Type or Number";
        /// <summary>
        /// IsDelayedBookingInProgress turns on only after this much time; a booking that ends
        /// sooner cancels the pending delay, and the delayed flag never appears.
        /// </summary>
        private const int DelayForBookingInProgressInMilliseconds = 1000;
        /// <summary>
        /// Added to and removed from WarningErrorMessages by exact text match, like the card length
        /// warning.
        /// </summary>
        private const string NotValidExpDate = "Invalid - Credit Card - Check Expiration Date";
        private readonly IEventAggregator eventAggregator;
        private readonly IBookingInfoFactory bookingInfoFactory;
        private readonly IBookingService bookingService;
        private readonly IBookingNotifyService bookingNotifyService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ISearchService searchService;
        private readonly IHotelDataService hotelDataService;
        private readonly IHotelRetailStateService hotelRetailStateService;
        private readonly IProvidersFactory providersFactory;
        private readonly IHotelDisplayInfoFactory hotelDisplayInfoFactory;
        private readonly ILoggingService loggingService;
        private readonly ICreditCardsProvider creditCardsProvider;
        /// <summary>
        /// Holds the corporate discount item that was selected before Book unmasked it, so that a
        /// failed booking can restore it. Only the CorporateDiscountId key is ever written, and
        /// HandleMaskedValues(true) always writes it before HandleMaskedValues(false) reads it
        /// through the indexer.
        /// </summary>
        private readonly Dictionary<ModifierType, TextWithSourceDisplayModel> maskedFormValues = new Dictionary<ModifierType, TextWithSourceDisplayModel>();
        /// <summary>
        /// Debounces card number typing: CardNumberChanged restarts it, so OnTimerTick runs once,
        /// one second after the last change, and then stops the timer.
        /// </summary>
        private readonly DispatcherTimer timer;
        /// <summary>
        /// Assigned only by InitDefaultData; until then it is null, and every read uses a
        /// null-conditional, so the table-driven values are just skipped.
        /// </summary>
        private IDefaultTableData defaultTableData;
        /// <summary>
        /// Captured by HandleOpening and read later by Book, UpdateDisplay and the average-rate
        /// handler; it stays null until the first window opens.
        /// </summary>
        private IRateInfoDisplayModel currentRateInfo;
        private IHotelIdentifier hotelIdentifier;
        private HotelInfoDisplayModel currentHotel;
        private bool isBookingInProgress;
        /// <summary>
        /// True while PaymentTypeSelectionChanged rebuilds the forms-of-payment list, so a
        /// FormOfPaymentSelectionChanged call that arrives during the rebuild returns at once and
        /// does not clear the payment details.
        /// </summary>
        private bool isPaymentTypeChangeInProgress;
        /// <summary>
        /// Replaced on each switch of IsBookingInProgress to true; cancelling it stops an earlier
        /// pending delayed flag from being set late.
        /// </summary>
        private CancellationTokenSource delayCancellationTokenSource;
        /// <summary>
        /// Check-in and check-out come either from the hotel's search context or from the extended
        /// open event; when present, Book copies them over whatever the factory put in the booking
        /// info.
        /// </summary>
        private DateTime? checkinDate;
        private DateTime? checkoutDate;
        private BookingDetailsDisplayModel bookingDetails;
        private ObservableCollection<string> warningErrorMessages;
        private ObservableCollection<string> errorMessages;
        private bool isVisible;
        private bool isSuccessfulBooking;
        private string hotelInfoText;
        private bool isDelayedBookingInProgress;

        #endregion


        /// <summary>
        /// Receives all services by injection, creates an empty BookingDetails, wires the
        /// launch-parameter and timer callbacks, and subscribes to the aggregator last among the
        /// service wiring.
        /// </summary>
        public BookingViewModel(
            IEventAggregator eventAggregator, 
            IBookingInfoFactory bookingInfoFactory, 
            IBookingService bookingService, 
            IBookingNotifyService bookingNotifyService,
            ILaunchParametersService launchParametersService, 
            ISearchService searchService, 
            IHotelDataService hotelDataService, 
            IHotelRetailStateService hotelRetailStateService, 
            IProvidersFactory providersFactory, 
            IHotelDisplayInfoFactory hotelDisplayInfoFactory,
            ILoggingService loggingService,
            ICreditCardsProvider creditCardsProvider)
        {
            this.eventAggregator = eventAggregator;
            this.bookingInfoFactory = bookingInfoFactory;
            this.bookingService = bookingService;
            this.searchService = searchService;
            this.hotelDataService = hotelDataService;
            this.hotelRetailStateService = hotelRetailStateService;
            this.providersFactory = providersFactory;
            this.hotelDisplayInfoFactory = hotelDisplayInfoFactory;
            this.loggingService = loggingService;
            // BookingDetails must exist before the LaunchParametersInitialized handler below can
            // run, because that handler writes straight into it.
            BookingDetails = new BookingDetailsDisplayModel();
            this.bookingNotifyService = bookingNotifyService;
            this.creditCardsProvider = creditCardsProvider;

            // Through the NeedClose setter, this copies the initial state's CloseAfterBooking flag
            // into the service's current state when the two differ.
            NeedClose = this.hotelRetailStateService.InitialState.CloseAfterBooking;
            this.launchParametersService = launchParametersService;
            // Launch parameters may arrive after construction, so the provider code is copied into
            // BookingDetails whenever they are initialized; when LaunchParameters is null,
            // GdsProvider becomes null.
            this.launchParametersService.LaunchParametersInitialized += (sender, args) =>
            {
                BookingDetails.GdsProvider =
                    this.launchParametersService.LaunchParameters?.GdsProvider;
            };
            this.providersFactory = providersFactory;
            this.eventAggregator.Subscribe(this);
            // A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so
            // OnTimerTick can touch bound properties directly.
            timer=new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += OnTimerTick;
        }
        /// <summary>
        /// The setter compares references and raises a change notification only when a different
        /// instance is assigned.
        /// </summary>
        public BookingDetailsDisplayModel BookingDetails 
        { 
            get
            {
                return this.bookingDetails;
            }

            set
            {
                if (this.bookingDetails == value)
                {
                    return;
                }
                
                this.bookingDetails = value; 
                this.NotifyOfPropertyChange("BookingDetails");
            } 
        }

        /// <summary>
        /// Null means no warnings are shown; the show and hide helpers create the collection on the
        /// first warning and set it back to null after removing the last one.
        /// </summary>
        public ObservableCollection<string> WarningErrorMessages
        {
            get
            {
                return this.warningErrorMessages;
            }

            set
            {
                if (this.warningErrorMessages == value)
                {
                    return;
                }

                this.warningErrorMessages = value;
                this.NotifyOfPropertyChange("WarningErrorMessages");
            }
        }

        /// <summary>
        /// Replaced as a whole by Validate, by Book on failure, and set to null by Display, Clear
        /// and similar resets, instead of being edited in place.
        /// </summary>
        public ObservableCollection<string> ErrorMessages
        {
            get
            {
                return this.errorMessages;
            }

            set
            {
                if (this.errorMessages == value)
                {
                    return;
                }

                this.errorMessages = value;
                this.NotifyOfPropertyChange("ErrorMessages");
            }
        }

        public bool IsVisible 
        { 
            get
            {
                return this.isVisible;
            }

            set
            {
                if (Equals(this.isVisible, value))
                {
                    return;
                }
                
                this.isVisible = value; 
                this.NotifyOfPropertyChange("IsVisible");
            } 
        }

        public bool IsSuccessfulBooking
        {
            get
            {
                return this.isSuccessfulBooking;
            }
            
            set
            {
                if (Equals(this.isSuccessfulBooking, value))
                {
                    return;
                }
                
                this.isSuccessfulBooking = value; 
                this.NotifyOfPropertyChange("IsSuccessfulBooking");
            }
        }

        /// <summary>
        /// Besides storing the flag, the setter cancels any pending delayed flag, turns the book
        /// button off while a booking runs and back on after it, and starts or clears the delayed
        /// flag. For example, true at 0 ms and false at 400 ms cancels the token before the 1000 ms
        /// delay ends, so IsDelayedBookingInProgress stays false.
        /// </summary>
        public bool IsBookingInProgress 
        { 
            get
            {
                return this.isBookingInProgress;
            }

            set
            {
                if (Equals(this.isBookingInProgress, value))
                {
                    return;
                }

                // Cancelling before a new source is made stops a delay scheduled by an earlier
                // true value from setting the delayed flag after this change.
                this.delayCancellationTokenSource?.Cancel();
                this.BookingDetails.IsBookButtonEnabled = !value;
                this.isBookingInProgress = value; 
                this.NotifyOfPropertyChange("IsBookingInProgress");
                if (value)
                {
                    this.delayCancellationTokenSource = new CancellationTokenSource();
                    // The continuation receives the token, so it is skipped when the token is
                    // cancelled before the delay finishes, and the flag is not set.
                    Task.Delay(DelayForBookingInProgressInMilliseconds)
                        .ContinueWith(
                            task => this.IsDelayedBookingInProgress = true,
                            this.delayCancellationTokenSource.Token);
                }
                else
                {
                    this.IsDelayedBookingInProgress = false;
                }
            }
        }

        public string HotelInfoText
        {
            get
            {
                return this.hotelInfoText;
            }

            private set
            {
                if (string.Equals(this.hotelInfoText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.hotelInfoText = value;
                this.NotifyOfPropertyChange("HotelInfoText");
            }
        }

        /// <summary>
        /// Only IsBookingInProgress sets this, one second after a booking starts; it lets the view
        /// tell a long booking from a short one.
        /// </summary>
        public bool IsDelayedBookingInProgress
        {
            get
            {
                return this.isDelayedBookingInProgress;
            }

            private set
            {
                if (Equals(this.isDelayedBookingInProgress, value))
                {
                    return;
                }

                this.isDelayedBookingInProgress = value;
                this.NotifyOfPropertyChange("IsDelayedBookingInProgress");
            }
        }

        /// <summary>
        /// True only when the launch parameters exist and GdsProvider equals "1P" exactly; when
        /// parameters are missing, it compares null and gives false. Many branches below choose
        /// source types, default table data and IATA handling from this flag.
        /// </summary>
        public bool IsWorldspanProvider => this.launchParametersService.LaunchParameters?.GdsProvider == "1P";

        public HotelRetailState CurrentState => this.hotelRetailStateService.CurrentState;

        /// <summary>
        /// Has no field of its own: the getter reads CurrentState.CloseAfterBooking each time, and
        /// the setter writes there only when the value differs.
        /// </summary>
        public bool NeedClose
        {
            get
            {
                return this.hotelRetailStateService.CurrentState.CloseAfterBooking;
            }

            set
            {
                if (Equals(this.NeedClose, value) == true)
                {
                    return; 
                }
                    
                if (this.hotelRetailStateService.CurrentState.CloseAfterBooking != value)
                {
                    this.hotelRetailStateService.CurrentState.CloseAfterBooking = value;
                    this.NotifyOfPropertyChange(() => this.NeedClose);
                }

                this.NotifyOfPropertyChange("NeedClose");
            }
        }

        /// <summary>
        /// Shows the form and clears both message lists; HandleOpening calls it last, after every
        /// field has been filled.
        /// </summary>
        public void Display()
        {
            this.loggingService.LogInfo();
            this.IsVisible = true;

            this.ErrorMessages = null;
            this.WarningErrorMessages = null;
        }

        /// <summary>
        /// Stops before any state changes when Validate fails; otherwise it unmasks the corporate
        /// discount, marks the booking as running, builds the booking info, adds rate and hotel
        /// data, and awaits BookProperty. Success publishes close and complete events; failure
        /// restores the masked value and shows the error. Validate reads
        /// SelectedFormOfPayment.FormOfPayment, so a form of payment must be selected first.
        /// </summary>
        public async Task Book()
        {
            // The instance is held in a local so that the in-progress flag cleared at the end goes
            // to the same model that was booked.
            BookingDetailsDisplayModel details = this.BookingDetails;

            if (!this.Validate())
            {
                this.loggingService.LogInfo("Parameters are invalid, abort booking");
                return;
            }

            this.loggingService.LogInfo();

            using (Tracker.StartOperation<IRequestTelemetryData>("Booking"))
            {
                // Unmasking must happen before bookingInfoFactory.Create so the factory sees the
                // real corporate discount value instead of the masked display text.
                this.HandleMaskedValues(true);
                this.IsBookingInProgress = true;
                // Clearing keyboard focus makes a focused WPF input lose focus before the booking
                // info is built, so any binding that updates on lost focus pushes its value into
                // the model first.
                Keyboard.ClearFocus();
                IBookingInfo bookingInfo = this.bookingInfoFactory.Create(details, this.hotelIdentifier);
                details.IsBookingInProgress = true;
                // When the form has no corporate discount, the rate's own number is used, but only
                // in bookingInfo; the form field stays blank.
                if (string.IsNullOrWhiteSpace(details.CorporateDiscountId))
                {
                    var cdId = this.currentRateInfo?.CorporateDiscountNumber;
                    if (!string.IsNullOrWhiteSpace(cdId))
                    {
                        bookingInfo.CorporateDiscountNumber = cdId;
                    }
                }

                // The additions below run only when the factory returned a booking info; each one
                // overwrites the factory's value only when the source is present.
                if (bookingInfo != null)
                {
                    if (this.checkinDate.HasValue)
                    {
                        bookingInfo.CheckinDate = this.checkinDate.Value;
                    }

                    if (this.checkoutDate.HasValue)
                    {
                        bookingInfo.CheckoutDate = this.checkoutDate.Value;
                    }

                    if (!string.IsNullOrEmpty(this.HotelInfoText))
                    {
                        bookingInfo.HotelInfo = this.HotelInfoText;
                    }

                    if (!string.IsNullOrEmpty(this.currentRateInfo.RateName))
                    {
                        bookingInfo.RoomInfo = this.currentRateInfo.RateName;
                    }

                    if (!string.IsNullOrEmpty(this.currentRateInfo.CommissionPercent.ToString()))
                    {
                        bookingInfo.CommissionPercent = this.currentRateInfo.CommissionPercent.ToString();
                    }

                    // Only true is copied; a non-commissionable rate leaves whatever value the
                    // factory set.
                    if (this.currentRateInfo.IsCommissionable == true)
                    {
                        bookingInfo.IsCommissionable = true;
                    }

                    if (!string.IsNullOrEmpty(this.currentRateInfo.Tax))
                    {
                        bookingInfo.Taxes = this.currentRateInfo.Tax;
                    }

                    if (!string.IsNullOrEmpty(this.currentRateInfo.AverageRate))
                    {
                        bookingInfo.AverageRate = this.currentRateInfo.AverageRate;
                    }

                    // The total is sent as its display string, not as a number; the numeric
                    // amounts go separately through GetBookingRates.
                    if (!string.IsNullOrEmpty(this.currentRateInfo.Total.DisplayPrice))
                    {
                        bookingInfo.Total = this.currentRateInfo.Total.DisplayPrice;
                    }

                    if (!string.IsNullOrEmpty(this.BookingDetails.PassengerName))
                    {
                        bookingInfo.PassengerName = this.BookingDetails.PassengerName;
                    }
                }

                IBookingResult bookingResult;
                try
                {
                    // Any exception from the booking call is turned into a failed result below, so
                    // the code after this always runs.
                    bookingResult = await this.bookingService.BookProperty(bookingInfo, this.GetBookingRates());
                }
                catch (Exception exception)
                {
                    // A call that throws is shown as a failed booking, so the form is released
                    // and the masked values come back as for a refused one.
                    this.loggingService.LogError(exception);
                    bookingResult = new BookingResult { IsSuccess = false, ErrorMessage = exception.Message };
                }

                // The success flag is set before the progress flag is cleared, so anything that
                // reacts to the end of the booking already sees the result.
                this.IsSuccessfulBooking = bookingResult.IsSuccess;
                this.IsBookingInProgress = false;

                // On success the close event hides the window and resets the form through
                // Handle(BookingWindowCloseEvent), while the complete event still carries
                // bookingInfo, which was built before that reset.
                if (bookingResult.IsSuccess)
                {
                    this.bookingNotifyService?.Notify(bookingResult, bookingInfo);
                    this.loggingService.LogInfo("BookingWindowCloseEvent has been PublishOnUIThread");
                    Caliburn.Micro.EventAggregatorExtensions.PublishOnUIThread(this.eventAggregator, new BookingWindowCloseEvent());
                    this.loggingService.LogInfo("BookingWindowCompleteBookingEvent has been PublishOnUIThread");
                    Caliburn.Micro.EventAggregatorExtensions.PublishOnUIThread(this.eventAggregator, new BookingWindowCompleteBookingEvent(bookingInfo));
                }
                else
                {
                    // On failure the corporate discount item saved before the call is restored,
                    // and the service's message becomes the only entry in ErrorMessages.
                    this.HandleMaskedValues(false);
                    this.ErrorMessages = new ObservableCollection<string>() { bookingResult.ErrorMessage };
                }

                details.IsBookingInProgress = false;
            }
        }

        /// <summary>
        /// Resets the form with SetDefaultValues(true), where closing the window uses false, drops
        /// both message lists and the listed highlight flags, and then recomputes the payment total
        /// and fax defaults.
        /// </summary>
        public void Clear()
        {
            this.loggingService.LogInfo();
            this.IsBookingInProgress = false;
            this.BookingDetails.SetDefaultValues(true);

            this.ErrorMessages = null;
            this.WarningErrorMessages = null;
            this.BookingDetails.IsCardTypeHighlighted = this.BookingDetails.IsCardNumberHighlighted = this.BookingDetails.IsCardExpirationHighlighted = false;
            this.BookingDetails.IsTotalAmountHighlighted = this.BookingDetails.IsAccountIdOrNameHighlighted = this.BookingDetails.IsDeploymentIdHighlighted = this.BookingDetails.IsAlternativeEmailHighlighted = this.BookingDetails.IsHotelFaxNumberHighlighted = false;
            // Run after the reset so the default amount and fax come from the current Total and
            // the selected hotel.
            this.SetConfermaDefaultValues();
        }

        /// <summary>
        /// Always stops the in-progress state; the cancelled-bookings counter goes up only for a
        /// real button click. Nothing more happens when the window is already hidden, so the many
        /// selection handlers that call this method are harmless while the form is closed.
        /// </summary>
        public void Cancel(bool isCancelButtonClick = false)
        {
            this.loggingService.LogInfo($"isCancelButtonClick: {isCancelButtonClick}");
            this.IsBookingInProgress = false;
            if (isCancelButtonClick)
            {
                AnalyticHelper.Analytic.CancelledBookings++;
            }

            if (this.IsVisible == false)
            {
                return;
            }
            
            this.WarningErrorMessages = null;
            this.loggingService.LogInfo("BookingWindowCloseEvent has been PublishOnUIThread");
            // The close event reaches Handle(BookingWindowCloseEvent), which hides the view and
            // resets the details.
            Caliburn.Micro.EventAggregatorExtensions.PublishOnUIThread(this.eventAggregator, new BookingWindowCloseEvent());
        }

        /// <summary>
        /// Looks the hotel up in the search service's loaded hotels; when it is missing, hotelInfo
        /// stays null, the factory receives null, and both dates are null because they come from
        /// that hotel's search context.
        /// </summary>
        public void Handle(BookingWindowOpenEvent message)
        {
            this.loggingService.LogInfo($"BookingWindowOpenEvent with Hotel Id: {message?.HotelIdentifier} and Rate: {message?.RateInfo?.RatePlanType}");
            using (Tracker.StartOperation<IRequestTelemetryData>("Booking window opening"))
            {
                HotelInfo hotelInfo = null;
                this.searchService.LoadedHotels?.TryGetValue(message.HotelIdentifier, out hotelInfo);
                HotelInfoDisplayModel hotel = this.hotelDisplayInfoFactory.GetHotelInfoModel(hotelInfo);

                this.HandleOpening(message.RateInfo, hotel, hotelInfo?.SearchContext?.CheckinDate, hotelInfo?.SearchContext?.CheckoutDate);
            }
        }

        /// <summary>
        /// Unlike the plain open event, a hotel that is not loaded is fetched with
        /// UpdateHotelDetails, and the first returned hotel is used; the dates always come from the
        /// message.
        /// </summary>
        public async Task Handle(BookingWindowOpenExtendedEvent message)
        {
            this.loggingService.LogInfo($"BookingWindowOpenExtendedEvent with Hotel Id: {message?.Hotel?.HotelIdentifier} and Rate: {message?.RateInfo?.RatePlanType}");
            
            using (Tracker.StartOperation<IRequestTelemetryData>("Booking window opening"))
            {
                HotelInfo hotelInfo = null;
                this.searchService.LoadedHotels?.TryGetValue(message.Hotel.HotelIdentifier, out hotelInfo);
                if (hotelInfo == null)
                {
                    HotelSearchResult searchResult = await this.searchService.UpdateHotelDetails(message.Hotel);
                    hotelInfo = searchResult.Hotels.FirstOrDefault();
                }

                HotelInfoDisplayModel hotel = this.hotelDisplayInfoFactory.GetHotelInfoModel(hotelInfo);

                this.HandleOpening(
                    message.RateInfo, 
                    hotel, 
                    message.CheckinDate, 
                    message.CheckoutDate);
            }
        }

        /// <summary>
        /// Hides the view and resets the form with SetDefaultValues(false); Book and Cancel reach
        /// this method by publishing the event.
        /// </summary>
        public void Handle(BookingWindowCloseEvent message)
        {
            this.loggingService.LogInfo("BookingWindowCloseEvent");
            this.IsVisible = false;
            this.BookingDetails.SetDefaultValues(false);
        }

        /// <summary>
        /// Picking another hotel closes any open booking form through Cancel.
        /// </summary>
        public void Handle(HotelSelectedEvent message)
        {
            this.loggingService.LogInfo("HotelSelectedEvent");
            this.Cancel();
        }

        public void Handle(HotelUnselectedEvent message)
        {
            this.loggingService.LogInfo("HotelUnselectedEvent");
            this.Cancel();
        }

        public void Handle(RateSelectedEvent message)
        {
            this.loggingService.LogInfo("RateSelectedEvent");
            this.Cancel();
        }

        /// <summary>
        /// Only a HotelListUpdate leaves an open form alone; every other grid state change closes
        /// it.
        /// </summary>
        public void Handle(HotelGridStateChangedEvent message)
        {
            this.loggingService.LogInfo($"HotelGridStateChangedEvent with StateChangeType: {message?.StateChangeType}");
            if (message.StateChangeType != GridStateChangeSourceType.HotelListUpdate)
            {
                this.Cancel();
            }
        }

        public void Handle(HotelsLoadMoreRequestedEvent message)
        {
            this.loggingService.LogInfo("HotelsLoadMoreRequestedEvent");
            this.Cancel();
        }

        /// <summary>
        /// Pastes traveler data into one form field. For a card number, the prefilled card
        /// selection and its unmasked number are cleared first, so the pasted number is not tied to
        /// an old card, and the card type is found from the digits. Each of the other fields,
        /// except the expiration date, is skipped when its modifier is disabled, and its list
        /// selection is cleared so the pasted text wins.
        /// </summary>
        public void Handle(TravelerInfoCopyEvent message)
        {
            this.loggingService.LogInfo($"TravelerInfoCopyEvent with Command Type: {message?.CommandType}");
            BookingDetailsDisplayModel details = this.BookingDetails;
            switch (message.CommandType)
            {
                case TravelerInfoCommand.SendCardNumber:
                    this.SetCreditCardDetails(null);
                    details.SelectedCreditCard = null;
                    
                    this.BookingDetails.CreditCardDetails.CardNumber = SecureStringHelper.ToSecureString(message.TextToBeAdded);
                    var cardType = BookingCreditCardHelper.GetCreditCardType(this.BookingDetails.CreditCardDetails.CardNumber);
                    // When the number matches no known type, null is passed, and
                    // UpdateCreditCardModel leaves the current card type unchanged.
                    this.UpdateCreditCardModel(cardType?.ToString());
                    break;
                case TravelerInfoCommand.SendCorpDiscount:
                    if (!this.IsEnabled(ModifierType.CorporateDiscountId))
                    {
                        break;
                    }

                    details.SelectedCorporateDiscountCode = null;
                    details.CorporateDiscountId = message.TextToBeAdded;
                    break;
                case TravelerInfoCommand.SendExpirationDate:
                    details.CreditCardDetails.ExpirationDateText = message.TextToBeAdded;
                    break;
                case TravelerInfoCommand.SendFlyNumber:
                    if (!this.IsEnabled(ModifierType.FrequentFlyerId))
                    {
                        break;
                    }

                    details.SelectedFrequentFlyer = null;
                    details.FrequentFlyerId = message.TextToBeAdded;
                    break;
                case TravelerInfoCommand.SendFrequentGuest:
                    if (!this.IsEnabled(ModifierType.FrequentGuestId))
                    {
                        break;
                    }

                    details.SelectedFrequentGuestNumber = null;
                    details.FrequentGuestId = message.TextToBeAdded;
                    break;
                case TravelerInfoCommand.SendSpecialService:
                    if (!this.IsEnabled(ModifierType.SpecialService))
                    {
                        break;
                    }

                    details.SelectedSpecialService = null;
                    details.SpecialService = message.TextToBeAdded;
                    break;
            }
        }

        /// <summary>
        /// Recomputes the displayed rates from the stored rate and hotel currency; before any
        /// window has opened there is no rate, so the call does nothing.
        /// </summary>
        public void Handle(ShowAverageRatesChangedEvent message)
        {
            if (this.currentRateInfo == null)
            {
                return;
            }

            this.SetRatesForBookingDetails(this.currentRateInfo, this.currentHotel?.Currency);
        }

        /// <summary>
        /// Enter starts a booking only when a form of payment is selected, because Validate reads
        /// SelectedFormOfPayment.FormOfPayment.
        /// </summary>
        public async void ExecuteBookView(KeyEventArgs keyArgs)
        {
            if (keyArgs.Key == Key.Return && this.BookingDetails.SelectedFormOfPayment != null)
            {
                this.loggingService.LogInfo("Enter button has been pressed");
                await this.Book();
            }
        }

        /// <summary>
        /// An empty expiration date hides the expiration warning; otherwise the warning follows the
        /// model's IsCardExpirationValid.
        /// </summary>
        public void HandleExpDateLostFocus()
        {
            var details = this.BookingDetails;
            var cardNumber = details.CreditCardDetails;
            this.loggingService.LogInfo($"Expiration date changed to: {cardNumber?.ExpirationDateText}");
            if (!string.IsNullOrEmpty(cardNumber?.ExpirationDateText))
            {
                this.ShowHideCardExpirationMesage(details.IsCardExpirationValid);
            }
            else
            {
                this.ShowHideCardExpirationMesage(true);
            }
        }

        /// <summary>
        /// Copies the chosen prefilled card's expiration, unmasked number and type into the card
        /// fields; a null selection clears only the unmasked number.
        /// </summary>
        public async Task CreditCardSelectionChanged(PrefillCreditCardDisplayModel selectedCreditCard)
        {
            this.loggingService.LogInfo();
            this.SetCreditCardDetails(selectedCreditCard);
        }

        /// <summary>
        /// Applies the chosen card code, drops a prefilled card whose type now differs, and then
        /// decides on the length warning. The warning is hidden when the number is empty, when the
        /// type detected from the number has this code, or when the code is a non-detectable type
        /// or the number is masked; in every other case it is shown. For example, digits detected
        /// as one type while the user picks another type show the warning.
        /// </summary>
        public async Task CardTypeSelectionChanged()
        {
            var details = this.BookingDetails;
            var cardDetails = details.CreditCardDetails;
            this.loggingService.LogInfo($"Selected Card Type: {cardDetails?.CardType}");
            var modelCardType = this.creditCardsProvider.GetCreditCardType(cardDetails.CardCode);
            this.UpdateCreditCardModel(cardDetails.CardCode);
            if (details.SelectedCreditCard != null)
            {
                if (details.SelectedCreditCard.CreditCard.CardType.Equals(modelCardType) == false)
                {
                    // The number is read before the selection is cleared and written back after
                    // it, so the number the user typed survives.
                    var cardNumber = cardDetails.CardNumber;
                    details.SelectedCreditCard = null;
                    details.CreditCardDetails.CardNumber = cardNumber;
                }
            }

            // With no detected type, the nullable's ToString gives an empty string, which matches
            // no real card code, so the check falls through to the later branches.
            CreditCardCommandType? textCardType = BookingCreditCardHelper.GetCreditCardType(cardDetails.CardNumber);
            if (string.IsNullOrEmpty(SecureStringHelper.ToRegularString(cardDetails.CardNumber)))
            {
                this.HideWarningErrorMessageForCreditCardLengthValidation();
            }
            else if (textCardType.ToString().Equals(cardDetails.CardCode))
            {
                this.HideWarningErrorMessageForCreditCardLengthValidation();
            }
            else if (BookingCreditCardHelper.NonDetectableCreditCards(cardDetails.CardCode) ||
                     CreditCardHelper.IsCardNumberMasked(cardDetails.CardNumber))
            {
                this.HideWarningErrorMessageForCreditCardLengthValidation();
            }
            else
            {
                this.ShowWarningErrorMessageForCreditCardLengthValidation();
            }

            this.HandleBookButtonVisibility();
        }

        /// <summary>
        /// Drops the prefilled card selection when the typed expiration differs, ignoring case,
        /// from the card's own expiration; the typed number is kept. When the prefilled card has no
        /// expiration, the comparison gives null, so the selection stays.
        /// </summary>
        public async Task ExpirationDateChanged()
        {
            var details = this.BookingDetails;
            var cardDetails = details.CreditCardDetails;
            this.loggingService.LogInfo($"Expiration date changed to: {cardDetails?.ExpirationDateText}");
            if (details.SelectedCreditCard != null)
            {
                if (details.SelectedCreditCard.ExpirationDateText?.Equals(cardDetails.ExpirationDateText, StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    var cardNumber = cardDetails.CardNumber;
                    details.SelectedCreditCard = null;
                    details.CreditCardDetails.CardNumber = cardNumber;
                }
            }

            this.HandleBookButtonVisibility();
        }

        /// <summary>
        /// Adds the expiration warning once, or removes it; when removing leaves the list empty,
        /// the list becomes null so the view shows no warning area.
        /// </summary>
        private void ShowHideCardExpirationMesage(bool isValidExpDate)
        {
            if (isValidExpDate == false)
            {
                if (this.WarningErrorMessages == null)
                {
                    this.WarningErrorMessages = new ObservableCollection<string>() { NotValidExpDate };
                }
                else if (this.WarningErrorMessages.Contains(NotValidExpDate) == false)
                {
                    this.WarningErrorMessages.Add(NotValidExpDate);
                }
            }
            else
            {
                if (this.WarningErrorMessages != null)
                {
                    this.WarningErrorMessages.Remove(NotValidExpDate);
                    if (this.WarningErrorMessages.Count == 0)
                    {
                        this.WarningErrorMessages = null;
                    }
                }
            }
        }

        /// <summary>
        /// Removing a message that is not there does nothing; the list becomes null only when it
        /// ends up empty.
        /// </summary>
        private void HideWarningErrorMessageForCreditCardLengthValidation()
        {
            if (this.WarningErrorMessages != null)
            {
                this.WarningErrorMessages.Remove(CreditcardLengthValidationWarningMessage);
                if (this.WarningErrorMessages.Count == 0)
                {
                    this.WarningErrorMessages = null;
                }
            }
        }

        /// <summary>
        /// Losing focus validates the number length at once, which may show the warning.
        /// </summary>
        public void HandleCardNumberLostFocus()
        {
            var cardDetails = this.BookingDetails.CreditCardDetails;
            this.CardNumberConditionCheck(
                BookingCreditCardHelper.NonDetectableCreditCards(this.BookingDetails.CreditCardDetails.CardCode),
                "HandleCardNumberLostFocus");
        }

        /// <summary>
        /// While the user types, the check only hides the length warning; restarting the timer
        /// makes OnTimerTick run the full check one second after the last keystroke. For example,
        /// typing part of a number and then pausing shows the warning about one second later.
        /// </summary>
        public void CardNumberChanged()
        {
            this.loggingService.LogInfo();
            this.SetCreditCardDetails(null);
            this.timer.Stop();
            this.timer.Start();
           
            this.CardNumberConditionCheck(
                BookingCreditCardHelper.NonDetectableCreditCards(this.BookingDetails.CreditCardDetails.CardCode),
                "CardNumberChanged");
            this.HandleBookButtonVisibility();
        }

        /// <summary>
        /// Stopping first turns the timer into a one-shot, so the check runs once per pause in
        /// typing.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            this.timer.Stop();
            this.CardNumberConditionCheck(
                BookingCreditCardHelper.NonDetectableCreditCards(this.BookingDetails.CreditCardDetails.CardCode),
                "OnTimerTick");
        }

        /// <summary>
        /// Detects the type from the number and applies it in every case. For a non-detectable card
        /// code, all warnings are cleared, including the expiration one, by setting the list to
        /// null. Otherwise a masked number hides the length warning, and an unmasked one is handled
        /// by the caller name: lost focus and timer tick check the length, while a change only
        /// hides the warning. Any other parameter string does nothing beyond the type update.
        /// </summary>
        private void CardNumberConditionCheck(bool value, string parameter)
        {
            var details = this.BookingDetails;
            var cardDetails = details.CreditCardDetails;
            if (value)
            {
                var type = BookingCreditCardHelper.GetCreditCardType(cardDetails.CardNumber);
                this.UpdateCreditCardModel(type?.ToString());
                this.WarningErrorMessages = null;
            }
            else
            {
                var type = BookingCreditCardHelper.GetCreditCardType(cardDetails.CardNumber);
                this.UpdateCreditCardModel(type?.ToString());
                if(CreditCardHelper.IsCardNumberMasked(cardDetails.CardNumber))
                {
                    this.HideWarningErrorMessageForCreditCardLengthValidation();
                }
                else
                {
                    if (parameter == "HandleCardNumberLostFocus")
                    {
                        this.ShowHideCardNumberWarning(type);
                    }
                    else if (parameter == "CardNumberChanged")
                    {
                        this.HideWarningErrorMessageForCreditCardLengthValidation();
                    }
                    else if (parameter == "OnTimerTick")
                    {
                        this.ShowHideCardNumberWarning(type);
                    }
                }
            }
        }

        /// <summary>
        /// The length check uses the detected type, which may be null; a valid length hides the
        /// warning whether a type was found or not, and an invalid one shows it.
        /// </summary>
        private void ShowHideCardNumberWarning(CreditCardCommandType? cardType)
        {
            var isCardNumberLengthValid = BookingCreditCardHelper.CreditCardNumberLengthValidation(
                cardType,
                this.BookingDetails.CreditCardDetails.CardNumber);

            if (isCardNumberLengthValid)
            {
                if (cardType == null)
                {
                    this.HideWarningErrorMessageForCreditCardLengthValidation();
                }
                else
                {
                    this.HideWarningErrorMessageForCreditCardLengthValidation();
                }
            }
            else
            {
                this.ShowWarningErrorMessageForCreditCardLengthValidation();
            }
        }
     
        /// <summary>
        /// Creates the list with this one warning, or adds it only if it is absent, so repeated
        /// checks never duplicate it.
        /// </summary>
        private void ShowWarningErrorMessageForCreditCardLengthValidation()
        {
            if (this.WarningErrorMessages == null)
            {
                this.WarningErrorMessages = new ObservableCollection<string>()
                {
                    CreditcardLengthValidationWarningMessage
                };
            }
            else
            {
                if (!this.WarningErrorMessages.Contains(CreditcardLengthValidationWarningMessage))
                {
                    this.WarningErrorMessages.Add(CreditcardLengthValidationWarningMessage);
                }
            }
        }
        /// <summary>
        /// Remembers the selected form of payment, swaps in the deposit or default list, and
        /// selects the same form again if the new list allows it. The guard flag stays true during
        /// the swap so FormOfPaymentSelectionChanged skips the changes caused by the rebuild.
        /// </summary>
        public async Task PaymentTypeSelectionChanged(PaymentCommandType selectedPaymentType)
        {
            this.loggingService.LogInfo($"Payment Type changed to: {selectedPaymentType}");
            var details = this.BookingDetails;
            FormOfPayment? selectedFormOfPayment = details.SelectedFormOfPayment?.FormOfPayment;
            this.isPaymentTypeChangeInProgress = true;
            if (selectedPaymentType == PaymentCommandType.Deposit)
            {
                details.SetDepositFormsOfPayment();
            }
            else
            {
                details.SetDefaultFormsOfPayment();
            }

            details.SetSelectedFormOfPayment(selectedFormOfPayment);
            this.isPaymentTypeChangeInProgress = false;
        }

        /// <summary>
        /// Skipped while the payment type list is rebuilt and always when IsWorldspanProvider is
        /// true. Choosing either FormOfPayment.Confermatext or FormOfPayment.Confermadirect clears
        /// those payment details and fills the default amount and fax again; then the book button
        /// state is recomputed.
        /// </summary>
        public async Task FormOfPaymentSelectionChanged()
        {
            if (this.isPaymentTypeChangeInProgress || this.IsWorldspanProvider)
            {
                return;
            }

            var details = this.BookingDetails;
            FormOfPayment? selectedFormOfPayment = details.SelectedFormOfPayment?.FormOfPayment;
            this.loggingService.LogInfo($"Form Of Payment changed to: {selectedFormOfPayment}");
            if (selectedFormOfPayment == FormOfPayment.Confermatext ||
                selectedFormOfPayment == FormOfPayment.Confermadirect)
            {
                details.ClearConfermaDetails();
                this.SetConfermaDefaultValues();
            }

            this.HandleBookButtonVisibility();
        }

        public void IataOrConfermaTextChanged()
        {
            this.HandleBookButtonVisibility();
        }

        public void IataSelectionChanged()
        {
            this.HandleBookButtonVisibility();
        }

        /// <summary>
        /// Disposes the current delay token source; the timer and the aggregator subscription are
        /// not touched here.
        /// </summary>
        public void Dispose()
        {
            this.loggingService.LogInfo();
            this.delayCancellationTokenSource?.Dispose();
        }

        /// <summary>
        /// Builds the default table data from a direct command provider; UpdateDisplay reloads it
        /// and reads its booking source and masking flag when IsWorldspanProvider is true.
        /// </summary>
        public void InitDefaultData()
        {
            this.loggingService.LogInfo();
            if (this.providersFactory != null)
            {
                this.defaultTableData = new DefaultTableData1P(this.providersFactory.CreateDirectCommandProvider());
            }
        }

        /// <summary>
        /// With unmask true, it saves the selected corporate discount item and puts whatever that
        /// item's CheckForMaskedText returns into the text field. With false, it restores the saved
        /// item and its Text. A null selection is saved as null, and restoring it leaves the text
        /// field as it is.
        /// </summary>
        private void HandleMaskedValues(bool unmask)
        {
            this.loggingService.LogInfo($"unmask: {unmask}");
            BookingDetailsDisplayModel details = this.BookingDetails;
            if (unmask)
            {
                this.maskedFormValues[ModifierType.CorporateDiscountId] = details.SelectedCorporateDiscountCode;
                if (details.SelectedCorporateDiscountCode != null)
                {
                    details.CorporateDiscountId =
                        details.SelectedCorporateDiscountCode.CheckForMaskedText(details.CorporateDiscountId);
                }
            }
            else
            {
                details.SelectedCorporateDiscountCode = this.maskedFormValues[ModifierType.CorporateDiscountId];
                if (details.SelectedCorporateDiscountCode != null)
                {
                    details.CorporateDiscountId = details.SelectedCorporateDiscountCode.Text;
                }
            }
        }

        /// <summary>
        /// The order matters here. The rate must be stored before UpdateDisplay(rate) because that
        /// method reads currentRateInfo for the payment type. Optional field settings are applied
        /// before preferences and modifiers because IsEnabled reads them, and a missing date pair
        /// gives null settings, which enable every field. Modifiers come after preferences, so
        /// command values overwrite the text fields. Cards are sorted once all have been added. A
        /// signed-off error only closes the form; any other error also reports it and publishes a
        /// terminal error message.
        /// </summary>
        private void HandleOpening(
            IRateInfoDisplayModel rateInfo, 
            HotelInfoDisplayModel hotel, 
            DateTime? checkin,
            DateTime? checkout)
        {
            this.loggingService.LogInfo($"rateInfo: {rateInfo?.RatePlanType}; hotel: {hotel?.HotelIdentifier}; checkin date: {checkin}; checkout date: {checkout}");
            this.IsSuccessfulBooking = false;

            // The list of card types is rekeyed by card code, so the form's card type options are
            // looked up by the same codes that UpdateCreditCardModel stores.
            this.BookingDetails.CreditCardTypes = 
                this.creditCardsProvider
                    .GetCreditCardsList(true)
                    .ToDictionary(
                        k => this.creditCardsProvider.GetCreditCardCode(k.Key),
                        v => v.Value);

            this.hotelIdentifier = hotel?.HotelIdentifier;
            this.currentRateInfo = rateInfo;
            this.currentHotel = hotel; 
            this.checkinDate = checkin;
            this.checkoutDate = checkout;

            // This call is outside the try block, so an exception from the rate display is not
            // caught here.
            this.UpdateDisplay(rateInfo, hotel?.Currency);
            
            try
            {
                IBookingPreferences bookingPreferences = this.bookingService.GetBookingPreferences(
                    hotel?.HotelIdentifier, 
                    hotel?.Location?.LocationCode, 
                    this.searchService.CurrentSearchParameters);

                IPnrDetails pnrDetails = this.bookingService.GetPnrDetails();

                this.UpdateDisplay(
                    checkin.HasValue && checkout.HasValue
                        ? this.bookingService.GetBookingOptionalFieldsSettings(hotel?.HotelIdentifier, checkin.Value, checkout.Value) 
                        : null);

                this.UpdateDisplay(pnrDetails, bookingPreferences);
                this.UpdateDisplay(this.bookingService.BookingModifiers);
                this.HotelInfoText = hotel?.Caption;

                this.SortCreditCards();

                this.Display();
            }
            catch (SignedOffException exception)
            {
                this.loggingService.LogError(exception);
                this.IsSuccessfulBooking = false;
                this.Cancel();
            }
            catch (Exception exception)
            {
                this.loggingService.LogError(exception);
                this.IsSuccessfulBooking = false;
                this.Cancel();
                Tracker.TrackError(exception, "BookingViewModel");
                this.loggingService.LogInfo("TerminalErrorMessageEvent has been PublishOnUIThread");
                Caliburn.Micro.EventAggregatorExtensions.PublishOnUIThread(this.eventAggregator, new TerminalErrorMessageEvent(exception.Message));
            }
        }

        /// <summary>
        /// Copies plan, access code, commission and rate type from the rate, sets the rates, and
        /// derives text fields. Refundability is null for Unknown and Deposit guarantees. The
        /// guarantee text prefers prepayment, then deposit, then plain guarantee. Hold, Prepayment
        /// and Deposit guarantees choose the deposit payment type, and all others choose guarantee.
        /// Adults and rooms come from the current search parameters.
        /// </summary>
        private void UpdateDisplay(IRateInfoDisplayModel rateInfo, string hotelCurrency)
        {
            this.loggingService.LogInfo($"Rate: {rateInfo?.RatePlanType}");
            var details = this.BookingDetails;
            var searchParameters = this.searchService.CurrentSearchParameters;

            details.RatePlanType = rateInfo.RatePlanType;
            details.RateAccessCode = rateInfo.RateAccessCode;
            details.IsCommissionable = rateInfo.IsCommissionable;
            details.RateTypeDescription = rateInfo.RateType.ToDescriptionString().ToUpper();
            details.IsRefundable =
                rateInfo.GuaranteeType == GuaranteeType.Unknown ||
                rateInfo.GuaranteeType == GuaranteeType.Deposit
                    ? null
                    : rateInfo.RefundableIndicator;
            this.SetRatesForBookingDetails(rateInfo, hotelCurrency);

            if (rateInfo.IsPrepayment)
            {
                details.GuaranteeDescription = "Prepayment Required".ToUpper();
            }
            else if (rateInfo.IsDeposit)
            {
                details.GuaranteeDescription = "Deposit Required".ToUpper();
            }
            else
            {
                details.GuaranteeDescription = "Guarantee required".ToUpper();   
            }

            // Drops BedType.None entries and zero counts, and asks for the plural form when the
            // count is above one; for example, one of one type and two of another give two lines,
            // "1 ..." and "2 ..." in plural, joined with new lines.
            var bedTypes = rateInfo
                .BedType
                ?.Where(t => t.Key != BedType.None && t.Value > 0)
                .Select(t => $"{t.Value} {t.Key.ToDescriptionString(t.Value > 1)}")
                .ToList();
            if (bedTypes != null && bedTypes.Any())
            {
                details.BedTypeDescription = string.Join(Environment.NewLine, bedTypes);
            }
            else
            {
                details.BedTypeDescription = null;
            }

            // Reads the stored rate, not the parameter; HandleOpening assigns both the same value
            // before calling this method.
            if (this.currentRateInfo.GuaranteeType == GuaranteeType.Hold ||
                this.currentRateInfo.GuaranteeType == GuaranteeType.Prepayment ||
                this.currentRateInfo.GuaranteeType == GuaranteeType.Deposit)
            {
                details.PaymentType = PaymentCommandType.Deposit;
            }
            else
            {
                details.PaymentType = PaymentCommandType.Guarantee;
            }

            details.AdultsAmount = searchParameters.NumberOfAdults;
            details.RoomsCount = (byte)searchParameters.NumberOfRooms;
        }
        
        /// <summary>
        /// Fills the lists and text fields from profile or issuing-agent preferences and PNR data.
        /// Each preference value is upper-cased, used only when it is not blank and its modifier is
        /// enabled, and both sets the text and adds a list item marked with the source type. Then
        /// come PNR codes and passengers, the preference card, and the IATA numbers. The payment
        /// defaults are filled last.
        /// </summary>
        private void UpdateDisplay(IPnrDetails pnrDetails, IBookingPreferences bookingPreferences)
        {
            this.loggingService.LogInfo();
            BookingDetailsDisplayModel details = this.BookingDetails;
            details.NewUpCollections();
            if (this.IsWorldspanProvider)
            {
                this.defaultTableData?.Reload();
            }

            // The same source tag is used for every preference-based item, so the sorter can rank
            // them against remark and command entries.
            BookingDetailsSourceType sourceType = this.IsWorldspanProvider
                ? BookingDetailsSourceType.IssuingAgent
                : BookingDetailsSourceType.Profile;
            
            string freqFlyerNumber = bookingPreferences?.FrequentTravellerNumber?.ToUpper();
            if (!string.IsNullOrWhiteSpace(freqFlyerNumber) && this.IsEnabled(ModifierType.FrequentFlyerId))
            {
                details.FrequentFlyerId = freqFlyerNumber;
                details.SelectedFrequentFlyer = this.UpdateDetailsWithBookingPreference(
                    freqFlyerNumber, 
                    details.FrequentFlyers, 
                    sourceType);
            }
            
            string specialService = bookingPreferences?.SpecialInformation?.ToUpper();
            if (!string.IsNullOrWhiteSpace(specialService) && this.IsEnabled(ModifierType.SpecialService))
            {
                details.SpecialService = specialService;
                details.SelectedSpecialService = this.UpdateDetailsWithBookingPreference(
                    specialService, 
                    details.SpecialServices, 
                    sourceType);
            }

            string localBookingSource = bookingPreferences?.BookingSource?.ToUpper();
            // The default table value is applied first and a preference value second, so when both
            // exist the preference wins the text field, and both end up in the list.
            if (this.IsEnabled(ModifierType.BookingSource))
            {
                if (this.IsWorldspanProvider)
                {
                    string defaultTableDataSource = (this.defaultTableData)?.BookingSource;
                    if (!string.IsNullOrEmpty(defaultTableDataSource))
                    {
                        details.BookingSource = defaultTableDataSource;
                        details.SelectedBookingSource = this.UpdateDetailsWithBookingPreference(
                            defaultTableDataSource, 
                            details.BookingSources, 
                            BookingDetailsSourceType.DefaultTableData);
                    }
                }

                if (!string.IsNullOrWhiteSpace(localBookingSource))
                {
                    details.BookingSource = localBookingSource;
                    details.SelectedBookingSource = this.UpdateDetailsWithBookingPreference(
                        localBookingSource, 
                        details.BookingSources, 
                        sourceType);
                }
            }

            string specialPrint = bookingPreferences?.SpecialPrint?.ToUpper();
            if (!string.IsNullOrWhiteSpace(specialPrint) && this.IsEnabled(ModifierType.SpecialPrint))
            {
                details.SpecialPrint = specialPrint;
                details.SelectedSpecialPrint = this.UpdateDetailsWithBookingPreference(
                    specialPrint, 
                    details.SpecialPrints, 
                    sourceType);
            }

            string corporateDiscountNumber = bookingPreferences?.CorporateDiscountNumber?.ToUpper();
            if (!string.IsNullOrWhiteSpace(corporateDiscountNumber) && this.IsEnabled(ModifierType.CorporateDiscountId))
            {
                // Masking applies only when IsWorldspanProvider is true and the table data asks
                // for it; MaskCorporateDiscount is handed over as the function that builds the
                // masked display text.
                bool isMasked = this.IsWorldspanProvider
                    ? this.defaultTableData?.MaskCorporateDiscountValue ?? false
                    : false;
                
                details.CorporateDiscountId = corporateDiscountNumber;
                details.SelectedCorporateDiscountCode = this.UpdateDetailsWithBookingPreference(
                    corporateDiscountNumber,
                    details.CorporateDiscountCodes,
                    sourceType,
                    isMasked,
                    this.MaskCorporateDiscount);
            }

            string frequentGuestNumber = bookingPreferences?.FrequentGuestNumber?.ToUpper();
            if (!string.IsNullOrWhiteSpace(frequentGuestNumber) && this.IsEnabled(ModifierType.FrequentGuestId))
            {
                details.FrequentGuestId = frequentGuestNumber;
                details.SelectedFrequentGuestNumber = this.UpdateDetailsWithBookingPreference(
                    frequentGuestNumber,
                    details.FrequentGuestNumbers,
                    sourceType);
            }

            if (pnrDetails != null)
            {
                this.FillPnrDetails(details, pnrDetails);
                // Several passengers are joined with commas, so "A B" and "C D" become "A B,C D";
                // one passenger gives that name; an empty or missing list gives null.
                details.PassengerName = String.Empty;
                if (pnrDetails.Passengers?.Count > 1)
                {
                    foreach (var p in pnrDetails.Passengers)
                    {
                        details.PassengerName += p.FullName + ",";
                    }
                    // Removes the trailing comma left by the loop.
                    details.PassengerName = details.PassengerName.Substring(0, details.PassengerName.Length - 1);
                }
                else
                {
                    details.PassengerName = pnrDetails.Passengers?.Count == 1 ? pnrDetails.Passengers[0].FullName : null;
                }
            }

            // A card from the preferences is added and selected, and its payment type, when it has
            // one, replaces the one derived from the rate.
            PrefillCreditCardDisplayModel selectedCreditCard = this.GetCreditCardFromTravelScreen(bookingPreferences);
            if (selectedCreditCard != null)
            {
                details.CreditCards.Add(selectedCreditCard);
                details.SelectedCreditCard = selectedCreditCard;
                this.SetCreditCardDetails(selectedCreditCard);
                this.HandleBookButtonVisibility();
                if (selectedCreditCard.CreditCard.PaymentType.HasValue)
                {
                    details.PaymentType = selectedCreditCard.CreditCard.PaymentType.Value;
                }
            }

            // Keeps only numeric IATA values, drops repeats while keeping first-seen order, and
            // uses an empty list when the service has none; this list and details.Iatas are kept
            // in the same order.
            var iataNumbers = 
                this.bookingService.IataNumbers?
                    .Where(RegexHelper.IsNumeric)
                    .Distinct()
                    .ToList()
                    ?? new List<string>();
            
            iataNumbers.ForEach(x => details.Iatas.Add(new TextWithSourceDisplayModel(x, BookingDetailsSourceType.Unknown)));

            if (this.IsWorldspanProvider)
            {
                this.FillIatasForWorldspan(details, iataNumbers);
            }

            // The first IATA is selected only when the service supplied any; numbers added for
            // IsWorldspanProvider alone do not trigger this selection.
            if (iataNumbers.Any())
            {
                details.SelectedIata = details.Iatas.FirstOrDefault();
            }

            this.SetConfermaDefaultValues();
        }
        
        /// <summary>
        /// Adds the PNR remark corporate discount codes and frequent guest numbers for the hotel's
        /// chain and brand, each group sorted by source and added after any existing entries, and
        /// then the PNR cards. hotelIdentifier must already be set, which HandleOpening does. A
        /// first entry is selected only when nothing is selected yet, so a preference value chosen
        /// earlier wins.
        /// </summary>
        private void FillPnrDetails(BookingDetailsDisplayModel details, IPnrDetails pnrDetails)
        {
            this.loggingService.LogInfo();
            var pnrCoprorateDiscountCodes =
                pnrDetails.CoprorateDiscountCodesByHotelChain(
                    this.hotelIdentifier.HotelChain,
                    this.GetHotelBrandCode(this.hotelIdentifier.HotelChain))?
                    .Select(x => new TextWithSourceDisplayModel(x, BookingDetailsSourceType.Remarks))
                    .ToList()
                ?? new List<TextWithSourceDisplayModel>();
            details.CorporateDiscountCodes.AddRange(
                pnrCoprorateDiscountCodes
                    .OrderBy(h => h, new BookingDetailsSourceSorter(true))
                    .ToList());
            if (details.SelectedCorporateDiscountCode == null && this.IsEnabled(ModifierType.CorporateDiscountId))
            {
                details.SelectedCorporateDiscountCode = details.CorporateDiscountCodes.FirstOrDefault();
            }

            var pnrFrequentGuestNumber =
                pnrDetails
                    .GetFrequetGuestNumbersForHotelChain(
                        this.hotelIdentifier.HotelChain,
                        this.GetHotelBrandCode(this.hotelIdentifier.HotelChain))?
                    .Select(fgn => new TextWithSourceDisplayModel(fgn, BookingDetailsSourceType.Remarks))
                    .ToList()
                ?? new List<TextWithSourceDisplayModel>();
            details.FrequentGuestNumbers.AddRange(
                pnrFrequentGuestNumber
                    .OrderBy(h => h, new BookingDetailsSourceSorter(true))
                    .ToList());
            if (details.SelectedFrequentGuestNumber == null && this.IsEnabled(ModifierType.FrequentGuestId))
            {
                details.SelectedFrequentGuestNumber = details.FrequentGuestNumbers.FirstOrDefault();
            }

            details.CreditCards.AddRange(this.GetCreditCardsInformationFromPnr(pnrDetails));
        }

        /// <summary>
        /// Each numeric value not already listed goes to the front of both lists: first the default
        /// table booking source, then the command booking source. For example, [111, 222] with a
        /// table value of 333 and a command value of 444 becomes [444, 333, 111, 222], so the
        /// command value ends up selected.
        /// </summary>
        private void FillIatasForWorldspan(BookingDetailsDisplayModel details, List<string> iatas)
        {
            this.loggingService.LogInfo();
            string data = (this.defaultTableData)?.BookingSource;
            if (!string.IsNullOrEmpty(data) && RegexHelper.IsNumeric(data))
            {
                if (!iatas.Contains(data))
                {
                    iatas.Insert(0, data);
                    details.Iatas.Insert(0, new TextWithSourceDisplayModel(data, BookingDetailsSourceType.DefaultTableData));
                }
            }
            
            string bookingSourceStr = this.bookingService.BookingModifiers?.ContainsKey(ModifierType.BookingSource) ?? false ? 
                this.bookingService.BookingModifiers[ModifierType.BookingSource]?.ToString() : null;
            if (!string.IsNullOrWhiteSpace(bookingSourceStr) && RegexHelper.IsNumeric(bookingSourceStr))
            {
                if (!iatas.Contains(bookingSourceStr))
                {
                    iatas.Insert(0, bookingSourceStr);
                    details.Iatas.Insert(0, new TextWithSourceDisplayModel(bookingSourceStr, BookingDetailsSourceType.Command));
                }
            }
            
        }

        /// <summary>
        /// Keeps the first two characters and replaces the rest with MaskCharacter, so "AB1234"
        /// becomes "ABXXXX"; values of two characters or fewer come back unchanged.
        /// </summary>
        private string MaskCorporateDiscount(string number)
        {
            this.loggingService.LogInfo();
            StringBuilder maskedNumber = new StringBuilder(number.Length);

            if (number.Length <= 2)
            {
                return number;
            }

            for (int i = 0; i < 2; i++)
            {
                maskedNumber.Append(number[i]);
            }

            for (int i = 2; i < number.Length; i++)
            {
                maskedNumber.Append(MaskCharacter);
            }

            return maskedNumber.ToString();
        }

        /// <summary>
        /// Appends a new item with the given source and masking and returns it; unlike
        /// UpdateDetailsWithCommand, it does not sort the list again.
        /// </summary>
        private TextWithSourceDisplayModel UpdateDetailsWithBookingPreference(string text, RangeObservableCollection<TextWithSourceDisplayModel> collection, BookingDetailsSourceType sourceType, bool isMasked = false, Func<string, string> maskFunc = null)
        {
            this.loggingService.LogInfo();
            TextWithSourceDisplayModel newItem = new TextWithSourceDisplayModel(text, sourceType, isMasked, maskFunc);
            collection.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Applies values passed as command modifiers; a null or empty dictionary changes nothing.
        /// Each text modifier goes through ToString, needs its modifier enabled, overwrites the
        /// text field and adds a sorted, command-tagged list item. A credit card modifier is used
        /// only when it holds ICreditCardDetails, and a PaymentType modifier is unboxed straight to
        /// PaymentCommandType, so it must hold that enum type.
        /// </summary>
        private void UpdateDisplay(Dictionary<ModifierType, object> bookingModifiers)
        {
            this.loggingService.LogInfo();
            if (bookingModifiers != null && bookingModifiers.Count > 0)
            {
                Func<ModifierType, string> GetBookingModifierValue = type =>
                {
                    object value = null;
                    bookingModifiers.TryGetValue(type, out value);
                    return value?.ToString();
                };

                var details = this.BookingDetails;

                string tourNumber = GetBookingModifierValue(ModifierType.TourNumber);
                if (!string.IsNullOrWhiteSpace(tourNumber) && this.IsEnabled(ModifierType.TourNumber))
                {
                    details.TourNumber = tourNumber;
                    details.SelectedTourNumber = this.UpdateDetailsWithCommand(tourNumber, details.TourNumbers);
                }

                string address = GetBookingModifierValue(ModifierType.Address);
                if (!string.IsNullOrWhiteSpace(address) && this.IsEnabled(ModifierType.Address))
                {
                    details.Address = address;
                    details.SelectedAddress = this.UpdateDetailsWithCommand(address, details.Addresses);
                }

                string nameOverride = GetBookingModifierValue(ModifierType.NameOverride);
                if (!string.IsNullOrWhiteSpace(nameOverride) && this.IsEnabled(ModifierType.NameOverride))
                {
                    details.NameOverride = nameOverride;
                    details.SelectedNameOverride =
                        this.UpdateDetailsWithCommand(nameOverride, details.NameOverrides);
                }

                string flyer = GetBookingModifierValue(ModifierType.FrequentFlyerId);
                if (!string.IsNullOrWhiteSpace(flyer) && this.IsEnabled(ModifierType.FrequentFlyerId))
                {
                    details.FrequentFlyerId = flyer;
                    details.SelectedFrequentFlyer =
                        this.UpdateDetailsWithCommand(flyer, details.FrequentFlyers);
                }

                string specialService = GetBookingModifierValue(ModifierType.SpecialService);
                if (!string.IsNullOrWhiteSpace(specialService) && this.IsEnabled(ModifierType.SpecialService))
                {
                    details.SpecialService = specialService;
                    details.SelectedSpecialService =
                        this.UpdateDetailsWithCommand(specialService, details.SpecialServices);
                }

                string specialPrint = GetBookingModifierValue(ModifierType.SpecialPrint);
                if (!string.IsNullOrWhiteSpace(specialPrint) && this.IsEnabled(ModifierType.SpecialPrint))
                {
                    details.SpecialPrint = specialPrint;
                    details.SelectedSpecialPrint =
                        this.UpdateDetailsWithCommand(specialPrint, details.SpecialPrints);
                }

                string bookingSource = GetBookingModifierValue(ModifierType.BookingSource);
                if (!string.IsNullOrWhiteSpace(bookingSource) && this.IsEnabled(ModifierType.BookingSource))
                {
                    details.BookingSource = bookingSource;
                    details.SelectedBookingSource =
                        this.UpdateDetailsWithCommand(bookingSource, details.BookingSources);
                }


                string corpDisc = GetBookingModifierValue(ModifierType.CorporateDiscountId);
                if (!string.IsNullOrWhiteSpace(corpDisc) && this.IsEnabled(ModifierType.CorporateDiscountId))
                {
                    details.CorporateDiscountId = corpDisc;
                    details.SelectedCorporateDiscountCode =
                        this.UpdateDetailsWithCommand(corpDisc, details.CorporateDiscountCodes);
                }



                string frequentGuestNumber = GetBookingModifierValue(ModifierType.FrequentGuestId);
                if (!string.IsNullOrWhiteSpace(frequentGuestNumber) && this.IsEnabled(ModifierType.FrequentGuestId))
                {
                    details.FrequentGuestId = frequentGuestNumber;
                    details.SelectedFrequentGuestNumber =
                        this.UpdateDetailsWithCommand(frequentGuestNumber, details.FrequentGuestNumbers);
                }


                bool containsCardDetails = bookingModifiers.ContainsKey(ModifierType.CreditCard);
                if (containsCardDetails && this.IsEnabled(ModifierType.CreditCard))
                {
                    var cardDetails = bookingModifiers[ModifierType.CreditCard] as ICreditCardDetails;
                    if (cardDetails != null)
                    {
                        PrefillCreditCardDisplayModel cardFromCard = this.GetCreditCardFromCardDetailsModifier(cardDetails);
                        details.CreditCards.Add(cardFromCard);
                        details.SelectedCreditCard = cardFromCard;
                        this.SetCreditCardDetails(cardFromCard);
                
                        if (bookingModifiers.TryGetValue(ModifierType.PaymentType, out object obj) == true)
                        {
                            details.PaymentType = (PaymentCommandType)obj;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a command-tagged item, then clears the list and adds all items back in sorted order
        /// in one AddRange, so observers get one update; the returned instance remains in the list.
        /// </summary>
        private TextWithSourceDisplayModel UpdateDetailsWithCommand(string text, RangeObservableCollection<TextWithSourceDisplayModel> collection)
        {
            this.loggingService.LogInfo(text);
            TextWithSourceDisplayModel newItem = new TextWithSourceDisplayModel(text, BookingDetailsSourceType.Command);
            collection.Add(newItem);
            List<TextWithSourceDisplayModel> items = collection.ToList();
            collection.Clear();
            collection.AddRange(items.OrderBy(h => h, new BookingDetailsSourceSorter(true)));
            return newItem;
        }

        /// <summary>
        /// Returns null when the preferences carry no card; otherwise the card is tagged as issuing
        /// agent or profile and masked as the preferences say.
        /// </summary>
        private PrefillCreditCardDisplayModel GetCreditCardFromTravelScreen(IBookingPreferences bookingPreferences)
        {
            this.loggingService.LogInfo();
            ICreditCardDetails bp = bookingPreferences?.CreditCard;
            if (bp == null)
            {
                return null;
            }

            BookingDetailsSourceType sourceType = this.IsWorldspanProvider
                ? BookingDetailsSourceType.IssuingAgent
                : BookingDetailsSourceType.Profile;

            return new PrefillCreditCardDisplayModel(
                bp, 
                this.IsWorldspanProvider, 
                bookingPreferences.CreditCardShouldBeMasked,
                sourceType);
        }

        /// <summary>
        /// A null input gives an empty card with an unknown source; the one caller in this class
        /// checks for null first.
        /// </summary>
        private PrefillCreditCardDisplayModel GetCreditCardFromCardDetailsModifier(ICreditCardDetails cardDetails)
        {
            this.loggingService.LogInfo();
            if (cardDetails == null)
            {
                return new PrefillCreditCardDisplayModel(new CreditCardDetails(), BookingDetailsSourceType.Unknown);
            }

            return new PrefillCreditCardDisplayModel(cardDetails, this.IsWorldspanProvider, BookingDetailsSourceType.Command);
        }

        /// <summary>
        /// Cards from the PNR remarks come first and the form-of-payment card last, before any
        /// sorting; the form-of-payment card is masked only when the PNR payment info says so.
        /// </summary>
        private RangeObservableCollection<PrefillCreditCardDisplayModel> GetCreditCardsInformationFromPnr(IPnrDetails pnrDetails)
        {
            this.loggingService.LogInfo();
            if (pnrDetails == null)
            {
                return new RangeObservableCollection<PrefillCreditCardDisplayModel>();
            }

            List<PrefillCreditCardDisplayModel> ccs = new List<PrefillCreditCardDisplayModel>();
            List<ICreditCardDetails> remarkCards = pnrDetails.GetCreditCardsFromRemarks(this.creditCardsProvider);
            if (remarkCards != null && remarkCards.Any())
            {
                ccs.AddRange(remarkCards.Select(x => new PrefillCreditCardDisplayModel(x, this.IsWorldspanProvider, BookingDetailsSourceType.Remarks)));
            }

            ICreditCardDetails pnrFop = pnrDetails.GetGreditCardFromFop();
            if (pnrFop != null)
            {
                ccs.Add(new PrefillCreditCardDisplayModel(pnrFop, this.IsWorldspanProvider, pnrDetails.PaymentInfo?.CreditCardShouldBeMasked ?? false, BookingDetailsSourceType.FormOfPayment));
            }

            RangeObservableCollection<PrefillCreditCardDisplayModel> creditCards = new RangeObservableCollection<PrefillCreditCardDisplayModel>();
            creditCards.AddRange(ccs);
            return creditCards;
        }

        /// <summary>
        /// Sorts by source and writes the whole list back in one AddRange.
        /// </summary>
        private void SortCreditCards()
        {
            this.loggingService.LogInfo();
            RangeObservableCollection<PrefillCreditCardDisplayModel> creditCards = this.BookingDetails.CreditCards;
            var mergedCreditCards = creditCards.ToList().OrderBy(h => h, new BookingDetailsSourceSorter(true));
            creditCards.Clear();
            // Need to update collection in one shot to avoid random card setting as selected in UI
            creditCards.AddRange(mergedCreditCards);
        }

        /// <summary>
        /// Null settings make IsEnabled treat every modifier as enabled.
        /// </summary>
        private void UpdateDisplay(IBookingOptionalFieldsSettings bookingOptionalFieldsSettings)
        {
            this.loggingService.LogInfo();
            this.BookingDetails.OptionalFieldsSettings = bookingOptionalFieldsSettings;
        }

        /// <summary>
        /// Checks only the fields that the selected form of payment needs, adds a message for each
        /// failure and sets each field's highlight flag. Forms without a case here always pass.
        /// ErrorMessages is replaced even when it is empty, so a passing check leaves an empty
        /// collection rather than null.
        /// </summary>
        private bool Validate()
        {
            this.loggingService.LogInfo();
            var details = this.BookingDetails;
            var errorMessages = new ObservableCollection<string>();
            
            switch (details.SelectedFormOfPayment.FormOfPayment)
            {
                case FormOfPayment.DefaultTableData:
                {
                    if (!details.IsCardTypeValid)
                    {
                        errorMessages.Add("Invalid Card Type");
                    }

                    if (!details.IsCardNumberValid)
                    {
                        errorMessages.Add("Invalid Card Number");
                    }

                    if (!details.IsCardExpirationValid)
                    {
                        errorMessages.Add("Invalid Expiration Date");
                    }

                    details.IsCardNumberHighlighted = !details.IsCardNumberValid;
                    details.IsCardTypeHighlighted = !details.IsCardTypeValid;
                    details.IsCardExpirationHighlighted = !details.IsCardExpirationValid;
                    break;
                }

                case FormOfPayment.AgencyGuarantee:
                {
                    if (!details.IsIataValid)
                    {
                        errorMessages.Add("Invalid IATA number");
                    }

                    details.IsIataHighlighted = !details.IsIataValid;
                    break;
                }

                case FormOfPayment.Confermatext:
                {
                    if (!details.IsTotalAmountValid)
                    {
                        errorMessages.Add("Payment Limit: Numeric value up to 2 Decimal Places Allowed");
                    }

                    if (!details.IsAccountIdOrNameValid)
                    {
                        // A blank account gets the "required" text, and a filled but invalid one
                        // gets the format text.
                        errorMessages.Add(string.IsNullOrWhiteSpace(details.ConfermaDetails?.AccountIdOrName)
                            ? "Account ID/Name is required"
                            : "Account ID/Name: Only Alphanumeric Values Allowed");
                    }
                    if (!details.IsTravelerEmailValid)
                    {
                        errorMessages.Add("Traveler Email Address incorrect");
                    }
                    if (!details.IsAlternativeEmailValid)
                    {
                        errorMessages.Add("Alternate Email Address incorrect");
                    }
                    if (!details.IsHotelFaxNumberValid)
                    {
                        errorMessages.Add("Invalid Fax Number");
                    }
                    if (!details.IsFreeFormTextValid)
                    {
                        errorMessages.Add("Free form text: Only alphanumeric characters are allowed");
                    }

                    details.IsTotalAmountHighlighted = !details.IsTotalAmountValid;
                    details.IsAccountIdOrNameHighlighted = !details.IsAccountIdOrNameValid;
                    details.IsTravelerEmailHighlighted = !details.IsTravelerEmailValid;
                    details.IsAlternativeEmailHighlighted = !details.IsAlternativeEmailValid;
                    details.IsHotelFaxNumberHighlighted = !details.IsHotelFaxNumberValid;
                    details.IsFreeFormTextHighlighted = !details.IsFreeFormTextValid;
                    break;
                }
                
                case FormOfPayment.Confermadirect:
                {
                    if (!details.IsAccountIdOrNameValid)
                    {
                        errorMessages.Add(string.IsNullOrWhiteSpace(details.ConfermaDetails?.AccountIdOrName)
                            ? "Account ID/Name is required"
                            : "Account ID/Name: Only Alphanumeric Values Allowed");
                    }

                    if (!details.IsDeploymentIdValid)
                    {
                        errorMessages.Add(string.IsNullOrWhiteSpace(details.ConfermaDetails?.DeploymentId) ? "Deployment ID is required" : "Deployment ID: Alphanumeric and up to 10 Characters only");
                    }

                    if (!details.IsTravelerEmailValid)
                    {
                        errorMessages.Add("Traveler Email Address incorrect");
                    }
                    if (!details.IsAlternativeEmailValid)
                    {
                        errorMessages.Add("Alternate Email Address incorrect");
                    }
                    if (!details.IsHotelFaxNumberValid)
                    {
                        errorMessages.Add("Invalid Fax Number");
                    }

                    details.IsAccountIdOrNameHighlighted = !details.IsAccountIdOrNameValid;
                    details.IsTravelerEmailHighlighted = !details.IsTravelerEmailValid;
                    details.IsAlternativeEmailHighlighted = !details.IsAlternativeEmailValid;
                    details.IsHotelFaxNumberHighlighted = !details.IsHotelFaxNumberValid;
                    details.IsDeploymentIdHighlighted = !details.IsDeploymentIdValid;
                    break;
                }
            }

            this.ErrorMessages = errorMessages;
            return !errorMessages.Any();
        }

        /// <summary>
        /// Finds the first brand entry whose list holds the chain code and returns the matching
        /// brand code; when nothing matches, the entry's Key is null, so the result is null, and
        /// FillPnrDetails then looks up by chain alone.
        /// </summary>
        private string GetHotelBrandCode(string vendorCode)
        {
            this.loggingService.LogInfo($"vendorCode: {vendorCode}");
            HotelBrandInfo brandInfo = null;
            var brans = this.searchService?.Brands?.FirstOrDefault(x => x.Value.Exists(y => y.ChainCode == vendorCode));
            if (!String.IsNullOrEmpty(brans?.Key))
            {
                brandInfo = brans?.Value.FirstOrDefault(x => x.ChainCode == vendorCode);
            }

            return brandInfo?.BrandCode;
        }

        /// <summary>
        /// A null model clears only the unmasked number; otherwise the card's expiration, unmasked
        /// number and type code are copied into the form.
        /// </summary>
        private void SetCreditCardDetails(PrefillCreditCardDisplayModel creditCardModel)
        {
            this.loggingService.LogInfo();
            if (creditCardModel == null)
            {
                this.BookingDetails.CreditCardDetails.UnmaskedCardNumber = null;
                return;
            }

            this.BookingDetails.CreditCardDetails.ExpirationDateText = creditCardModel.ExpirationDateText;
            
            this.BookingDetails.CreditCardDetails.UnmaskedCardNumber = creditCardModel.CreditCard.CardNumber;

            string cardCode = this.creditCardsProvider.GetCreditCardCode(creditCardModel.CreditCard.CardType);
            this.UpdateCreditCardModel(cardCode);
        }

        /// <summary>
        /// Logs each query and treats missing settings as "every field enabled".
        /// </summary>
        private bool IsEnabled(ModifierType modifierType)
        {
            this.loggingService.LogInfo($"ModifierType: {modifierType}");
            IBookingOptionalFieldsSettings bookingOptionalFieldsSettings = this.BookingDetails.OptionalFieldsSettings;
            return bookingOptionalFieldsSettings == null || bookingOptionalFieldsSettings.IsEnabled(modifierType);
        }

        /// <summary>
        /// Writes the total as plain invariant-culture text, so 123.45 becomes "123.45" in every
        /// locale, or "" when there is no total; the fax comes from the selected hotel.
        /// </summary>
        private void SetConfermaDefaultValues()
        {
            this.loggingService.LogInfo();
            var details = this.BookingDetails;
            if (details.ConfermaDetails != null)
            {
                details.ConfermaDetails.TotalAmount = $"{details.Total?.Value?.ToString(CultureInfo.InvariantCulture)}" ?? string.Empty;
                details.ConfermaDetails.HotelFaxNumber = this.GetConfermaFaxNumber();
            }
        }

        /// <summary>
        /// Checks fax types in a fixed order, FAX, RESERVATIONS FAX, SALES FAX and OTHER FAX,
        /// matching case-insensitively through ToUpper, and returns the first non-empty number with
        /// leading spaces, dashes and pluses removed, so " +1-555" becomes "1-555". It returns ""
        /// when the hotel has no numbers or none of these types.
        /// </summary>
        private string GetConfermaFaxNumber()
        {
            this.loggingService.LogInfo();
            HotelInfo selectedHotel = this.hotelDataService.GetSelectedUnmappedHotel();
            if (selectedHotel?.Contact?.PhoneNumbers == null)
            {
                return string.Empty;
            }

            var phoneType = selectedHotel.Contact.PhoneNumbers;
            List<PhoneInfo> phoneList = new List<PhoneInfo>
            {
                phoneType.FirstOrDefault(p => p.PhoneType.ToUpper() == "FAX"),
                phoneType.FirstOrDefault(p => p.PhoneType.ToUpper() == "RESERVATIONS FAX"),
                phoneType.FirstOrDefault(p => p.PhoneType.ToUpper() == "SALES FAX"),
                phoneType.FirstOrDefault(p => p.PhoneType.ToUpper() == "OTHER FAX")
            };

            foreach (var phone in phoneList)
            {
                if (!string.IsNullOrEmpty(phone?.PhoneNumber))
                {
                    return phone.PhoneNumber.TrimStart(' ', '-', '+');
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// When the hotel currency is "Default" and the rate currency differs from the user's PCC
        /// currency, the shown Total and DailyRatePrice use the rate's default-currency figures (or
        /// its own when those are null), and the DefaultCurrency fields keep the rate's own
        /// figures. Otherwise it works the other way round, and the DefaultCurrency fields fall
        /// back to the rate's own figures.
        /// </summary>
        private void SetRatesForBookingDetails(
            IRateInfoDisplayModel rateInfo,
            string hotelCurrency)
        {
            var details = this.BookingDetails;
            var pccCurrency = this.bookingService.GetUserSettings()?.PccCurrency;
            if (hotelCurrency == "Default" && rateInfo.Currency != pccCurrency)
            {
                details.Total = rateInfo.TotalDefaultCurrency ?? rateInfo.Total;
                details.TotalDefaultCurrency = rateInfo.Total;

                details.DailyRatePrice = rateInfo.DailyRatePriceDefaultCurrency ?? rateInfo.DailyRatePrice;
                details.DailyRatePriceDefaultCurrency = rateInfo.DailyRatePrice;
            }
            else
            {
                details.Total = rateInfo.Total;
                details.TotalDefaultCurrency = rateInfo.TotalDefaultCurrency ?? rateInfo.Total;

                details.DailyRatePrice = rateInfo.DailyRatePrice;
                details.DailyRatePriceDefaultCurrency = rateInfo.DailyRatePriceDefaultCurrency ?? rateInfo.DailyRatePrice;
            }
        }

        /// <summary>
        /// Books with the DefaultCurrency fields, whose null amounts become 0. The USD fields are
        /// filled from the booked amounts when the booked currency is USD, or from the shown
        /// amounts when the shown daily rate is in USD; otherwise they keep their defaults.
        /// </summary>
        private IRatesBookingInfo GetBookingRates()
        {
            var details = this.BookingDetails;
            var bookingRates = new RatesBookingInfo()
            {
                BookRate = details.DailyRatePriceDefaultCurrency.Value.GetValueOrDefault(),
                BookTotal = details.TotalDefaultCurrency.Value.GetValueOrDefault(),
                BookCurrency = details.DailyRatePriceDefaultCurrency.Currency
            };

            if (bookingRates.BookCurrency == "USD")
            {
                bookingRates.BookRateUSD = bookingRates.BookRate;
                bookingRates.BookTotalUSD = bookingRates.BookTotal;
            }
            else if (details.DailyRatePrice.Currency == "USD")
            {
                bookingRates.BookRateUSD = details.DailyRatePrice.Value;
                bookingRates.BookTotalUSD = details.Total.Value;
            }

            return bookingRates;
        }

        /// <summary>
        /// Changes the card fields only when the code maps to a type that is also in the card list;
        /// a null or unknown code leaves type, name and code as they were.
        /// </summary>
        private void UpdateCreditCardModel(string newCardCode)
        {
            var creditCardType = this.creditCardsProvider.GetCreditCardType(newCardCode);
            string cardName;
            if (creditCardType != null && this.creditCardsProvider.GetCreditCardsList(false).TryGetValue(creditCardType, out cardName))
            {
                this.BookingDetails.CreditCardDetails.CardType = creditCardType;
                this.BookingDetails.CreditCardDetails.CardName = cardName;
                this.BookingDetails.CreditCardDetails.CardCode = newCardCode;
            }
        }

        /// <summary>
        /// Starts from disabled and enables the button only when the selected form's key fields are
        /// valid; no form of payment, or a form without a case here, leaves it disabled. These
        /// checks cover fewer fields than Validate, which still runs when the button is pressed.
        /// </summary>
        private void HandleBookButtonVisibility()
        {
            var bookingDetails = this.BookingDetails;
            bookingDetails.IsBookButtonEnabled = false;
            if (bookingDetails.SelectedFormOfPayment == null)
                return;

            switch (bookingDetails.SelectedFormOfPayment.FormOfPayment)
            {
                case FormOfPayment.DefaultTableData:
                {
                    if (bookingDetails.IsCardTypeValid &&
                        bookingDetails.IsCardNumberValid &&
                        bookingDetails.IsCardExpirationValid)
                    {
                        bookingDetails.IsBookButtonEnabled = true;
                    }

                    break;
                }
                case FormOfPayment.AgencyGuarantee:
                {
                    if (bookingDetails.IsIataValid)
                    {
                        bookingDetails.IsBookButtonEnabled = true;
                    }

                    break;
                }
                case FormOfPayment.Confermatext:
                {
                    if (bookingDetails.IsTotalAmountValid &&
                        bookingDetails.IsAccountIdOrNameValid)
                    {
                        bookingDetails.IsBookButtonEnabled = true;
                    }

                    break;
                }
                case FormOfPayment.Confermadirect:
                {
                    if (bookingDetails.IsAccountIdOrNameValid &&
                        bookingDetails.IsDeploymentIdValid)
                    {
                        bookingDetails.IsBookButtonEnabled = true;
                    }

                    break;
                }
            }
        }
    }
}
