/*
 * Connects the hotel shopping client to the Smartpoint desktop. It sends terminal commands, reads
 * the current booking file and PNR, fetches client files, hotel descriptions and booking optional
 * fields, decides whether a credit card should be masked, and adds hotel rates to trip quotes
 * through the wishlist plugin. Desktop access goes through desktopFactory, and terminal commands
 * pass through SendTerminalCommandInternal, which turns sign-on and in-progress-transaction
 * failures into null. The booking file and PNR are each cached for 500 ms under syncRoot, and
 * one-shot timers clear them, while optional field settings are cached per chain code for the life
 * of the instance. TripQuoteChanged is raised through the callback that Initialize registers with
 * the plugin wrapper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Fenvato.Core;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers;
using Fenvato.SmartpointClient.Helpers.Interfaces;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.SmartpointClient.Parsers;
using Fenvato.SmartpointClient.Services.Interfaces;
using static Fenvato.Tracking.Telemetry;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Services
{
    /// <inheritdoc cref="ISmartpointSdkService" />
    public class SmartpointSdkService : ISmartpointSdkService, IDisposable
    {
        /// <summary>The personal travelscreen card numbers cr-prefixed command.</summary>
        private const string PersonalTravelscreenCardsCommandElsavan = "CP*GP";

        /// <summary>The business travelscreen card numbers cr-prefixed command.</summary>
        private const string BusinessTravelscreenCardsCommandElsavan = "CP*GB";

        /// <summary>The personal travelscreen card numbers sr-prefixed command.</summary>
        private const string PersonalTravelscreenCardsCommandApollo = "SP*GP";

        /// <summary>The business travelscreen card numbers sr-prefixed command.</summary>
        private const string BusinessTravelscreenCardsCommandApollo = "SP*GB";

        /// <summary>The get unmasked card number from form of payment.</summary>
        private const string GetUnmaskedCardNumberFromFormOfPayment = "ZTASFOP";

        /// <summary>The get itinerary command.</summary>
        private const string GetItineraryCommand = "*I";

        /// <summary>The optional fields keyword.</summary>
        private const string OptionalFieldsKeyword = "OPTI";

        /// <summary>The optional field modifier group name.</summary>
        private const string OptionalFieldModifierGroup = "modifier";

        /// <summary>The optional field accept flag group name.</summary>
        private const string OptionalFieldAcceptFlagGroup = "acceptFlag";

        /// <summary>The add hotel shop option to whislist command.</summary>
        private const string AddHotelShopOptionToWhislistCommand = "AddHotelShopOptionToWhislistCommand";

        /// <summary>The trip quote search parameters name.</summary>
        private const string TripQuoteSearchParametersName = "SearchParameters";

        /// <summary>The trip quote hotel room name.</summary>
        private const string TripQuoteHotelRoomName = "HotelRoom";

        /// <summary>The trip quote adding to catch exception.</summary>
        private const string TripQuoteAddingError = "OPTION CANNOT BE ADDED TO TRIP QUOTE: NOT FOUND IN SMARTPOINT";

        /// <summary>The trip quote error.</summary>
        private const string TripQuoteError = "TRIP QUOTE PLUGIN DOES NOT WORK";

        /// <summary>The trip quote adding to response error.</summary>
        private const string CommonTripQuoteAddingError = "OPTION CANNOT BE ADDED TO TRIP QUOTE";

        /// <summary>The cached PNR invalidation time (milliseconds).</summary>
        private const int CachedPnrInvalidationMilliseconds = 500;

        /// <summary>The cached booking file invalidation time (milliseconds).</summary>
        private const int CachedBookingFileInvalidationMilliseconds = 500;

        /// <summary>The total description keyword length.</summary>
        private const int TotalDescriptionKeywordLenght = 3;

        /// <summary>The number regex.</summary>
        private static readonly Regex NumberRegex = new Regex(@"\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>The exception handler.</summary>
        private readonly IExceptionHandler exceptionHandler;

        /// <summary>The cached optional fields settings per hotel chain.</summary>
        private readonly Dictionary<string, IBookingOptionalFieldsSettings> optionalFieldsSettingsCache;

        /// <summary>The trip advisor client.</summary>
        private readonly ITripAdvisorClient tripAdvisorClient;

        /// <summary>The wishlist plugin wrapper.</summary>
        private readonly IWishlistPluginWrapper wishlistPluginWrapper;

        /// <summary>The Smartpoint search service.</summary>
        private readonly ISmartpointSearchService smartpointSearchService;

        /// <summary>The desktop factory.</summary>
        private readonly IDesktopFactory desktopFactory;

        /// <summary>The settings manager.</summary>
        private readonly ISettingsManager settingsManager;

        /// <summary>The logging service.</summary>
        private readonly ILoggingService loggingService;

        /// <summary>The conversion factory.</summary>
        private readonly IConversionFactory convFactory;

        /// <summary>The client file parser.</summary>
        private readonly ClientFileParser clientFileParser;

        /// <summary>The Smartpoint core helper.</summary>
        private readonly ISmartpointCoreHelper smartpointCoreHelper;

        /// <summary>The Smartpoint client data helper.</summary>
        private readonly ISmartpointClientDataHelper smartpointClientDataHelper;

        /// <summary>The reference data provider.</summary>
        private readonly IReferencesProvider referencesProvider;

        /// <summary>The cached PNR invalidation timer.</summary>
        private readonly Timer cachedPnrInvalidationTimer;

        /// <summary>The cached booking file invalidation timer.</summary>
        private readonly Timer cachedBookingFileInvalidationTimer;

        /// <summary>The locking object.</summary>
        private readonly object syncRoot = new object();

        /// <summary>Regex to parse hotel optional field.</summary>
        private readonly Regex regexOptionalFieldSetting =
            new Regex(
                @"\/(?'modifier'[A-Z\-]+[\s]*[\-]*)[\s|]+(?'acceptFlag'Y|N)",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>The configurable optional fields settings per hotel chain.</summary>
        private Dictionary<string, IBookingOptionalFieldsSettings> configurableOptionalFieldsSettings;

        /// <summary>The cached PNR.</summary>
        private IPnrDetails cachedPnr;

        /// <summary>The cached booking file.</summary>
        private IBookingFile cachedBookingFile;

        /// <summary>Initializes a new instance of the <see cref="SmartpointSdkService" /> class.</summary>
        /// <param name="exceptionHandler">The exception handler.</param>
        /// <param name="wishlistPluginWrapper">The wishlist plugin wrapper.</param>
        /// <param name="desktopFactory">The desktop factory.</param>
        /// <param name="convFactory">The conversion factory.</param>
        /// <param name="smartpointSearchService">The search service.</param>
        /// <param name="smartpointCoreHelper">The Smartpoint core helper.</param>
        /// <param name="smartpointClientDataHelper">The Smartpoint client data helper.</param>
        /// <param name="referencesProvider">The references provider.</param>
        /// <param name="settingsManager">The settings manager.</param>
        /// <param name="loggingService">The logging service.</param>
        public SmartpointSdkService(
            IExceptionHandler exceptionHandler,
            IWishlistPluginWrapper wishlistPluginWrapper,
            IDesktopFactory desktopFactory,
            IConversionFactory convFactory,
            ISmartpointSearchService smartpointSearchService,
            ISmartpointCoreHelper smartpointCoreHelper,
            ISmartpointClientDataHelper smartpointClientDataHelper,
            IReferencesProvider referencesProvider,
            ISettingsManager settingsManager,
            ILoggingService loggingService)
        {
            // Collaborators are stored as given, while the TripAdvisor client and the client file
            // parser are built here instead of being injected.
            this.exceptionHandler = exceptionHandler;
            // Per-chain cache filled by GetBookingOptionalFieldsSettings. Nothing removes entries,
            // so each chain code's settings are worked out once per instance.
            optionalFieldsSettingsCache = new Dictionary<string, IBookingOptionalFieldsSettings>();
            tripAdvisorClient = new TripAdvisorClient();
            this.wishlistPluginWrapper = wishlistPluginWrapper;
            this.loggingService = loggingService;
            this.smartpointSearchService = smartpointSearchService;
            // The parser gets the same desktop factory that this class uses for its own desktop
            // calls.
            clientFileParser = new ClientFileParser(desktopFactory);
            this.desktopFactory = desktopFactory;
            this.settingsManager = settingsManager;
            this.convFactory = convFactory;
            this.smartpointCoreHelper = smartpointCoreHelper;
            this.smartpointClientDataHelper = smartpointClientDataHelper;
            this.referencesProvider = referencesProvider;

            // Created without a due time, so the timer stays idle until GetPnrDetails arms it with
            // Change. When it fires, the cached PNR is dropped and the next GetPnrDetails call
            // rebuilds it from the desktop.
            cachedPnrInvalidationTimer = new Timer(_ =>
            {
                // Takes the same lock that the cache readers and writers use, so clearing cannot
                // interleave with a cache read or store.
                lock (syncRoot)
                {
                    cachedPnr = null;
                }
            });

            // Same one-shot pattern for the booking file, armed by GetBookingFile each time it
            // fetches a fresh file.
            cachedBookingFileInvalidationTimer = new Timer(_ =>
            {
                lock (syncRoot)
                {
                    cachedBookingFile = null;
                }
            });
        }

        /// <summary>Gets the configurable optional fields settings.</summary>
        /// <value>The configurable optional fields settings.</value>
        private Dictionary<string, IBookingOptionalFieldsSettings> ConfigurableOptionalFieldsSettings
        {
            // Parsed lazily from the BookingOptionalFields setting, a JSON object that maps a
            // chain or brand code to field flags. For example, {"HI":{"F":true}} gives one entry
            // keyed HI, with field F set to true.
            get
            {
                // Only a successful parse is stored. When the setting is blank or parses to null,
                // the field stays null and the getter tries again on the next access.
                if (configurableOptionalFieldsSettings == null)
                {
                    var optionalFieldsSettings = settingsManager.GeneralApplicationSettings.BookingOptionalFields;
                    if (!string.IsNullOrWhiteSpace(optionalFieldsSettings))
                    {
                        // Newtonsoft.Json throws on malformed JSON, and nothing in this getter
                        // catches it, so the exception reaches the caller of
                        // GetBookingOptionalFieldsSettings.
                        Dictionary<string, Dictionary<string, bool>> settings =
                            Newtonsoft.Json.JsonConvert.DeserializeObject<
                                Dictionary<string, Dictionary<string, bool>>>(
                                optionalFieldsSettings);
                        if (settings != null)
                        {
                            configurableOptionalFieldsSettings =
                                new Dictionary<string, IBookingOptionalFieldsSettings>();
                            foreach (var row in settings)
                            {
                                // Each inner map of field name to flag is wrapped in a
                                // BookingOptionalFieldsSettings, so MergeSettings can combine it
                                // with the flags read from Smartpoint.
                                configurableOptionalFieldsSettings[row.Key] =
                                    new BookingOptionalFieldsSettings(row.Value);
                            }
                        }
                    }
                }

                return configurableOptionalFieldsSettings;
            }
        }

        /// <inheritdoc />
        public void Initialize()
        {
            loggingService.LogInfo();
            // Stays false when the plugin call throws, so a thrown initialization and a false
            // return both reach the trip quote error report below.
            var result = false;

            try
            {
                // The wrapper receives the search service's parameter populator and
                // OnTripQuoteChanged. Through this callback, notifications from the plugin become
                // TripQuoteChanged events on this service.
                result = wishlistPluginWrapper.Initialize(
                    smartpointSearchService.PopulateSearchParameters,
                    OnTripQuoteChanged);
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                // Failures to load an assembly, type or member are reported as the trip quote
                // error. Handle rethrows any other exception, which then leaves Initialize here.
                Handle(ex);
            }

            if (!result)
            {
                // Reported through the exception handler instead of thrown, so Initialize returns
                // normally even when the plugin did not start.
                exceptionHandler.Handle(
                    new SmartpointClientException(TripQuoteError));
            }
        }

        /// <inheritdoc />
        public async System.Threading.Tasks.Task<IAddingToTripQuoteResult> AddToTripQuote(
            ISearchParameters searchParameters,
            IHotelIdentifier hotelIdentifier,
            RateInfo rateInfo)
        {
            loggingService.LogInfo();
            try
            {
                // Yields one availability search per rate code chunk. They are tried in order, and
                // the first search that returns the property with the wanted rate plan is used for
                // the quote.
                var hotelSearches = CreateHotelSearchesForTripQuote(searchParameters, hotelIdentifier, rateInfo);
                HotelSearch searchToQuote = null;
                HotelProperty propertyToQuote = null;
                HotelRoom roomToQuote = null;

                foreach (var hotelSearch in hotelSearches)
                {
                    // The desktop call is synchronous, so it runs on the thread pool while this
                    // method awaits it.
                    var hotelResponse = await System.Threading.Tasks.Task.Run(
                                            () => desktopFactory.GetHotelAvailability(hotelSearch));
                    // Matches on both the vendor chain code and the property identifier. A search
                    // whose response lacks the property is skipped and the next chunk is tried.
                    var property = hotelResponse.Properties.FirstOrDefault(
                        p => p.Vendor.Code == hotelIdentifier.HotelChain
                            && p.PropertyIdentifier == hotelIdentifier.PropertyIdentifier);
                    if (property == null)
                    {
                        // Skip the long name modification on non-matched property.
                        continue;
                    }

                    // The long name is read before LoadHotelRoom runs. Once a room is found, it is
                    // written back to the property and to the room's hotel property, so both carry
                    // the name from this availability response.
                    var propertyLongName = property.LongName;

                    // Looks for the requested rate plan, paging through further room rates when
                    // needed. Null means this chunk does not offer the rate, so the loop moves to
                    // the next search.
                    var room = await LoadHotelRoom(hotelSearch, property, rateInfo.RatePlanType);
                    if (room == null)
                    {
                        continue;
                    }

                    searchToQuote = hotelSearch;
                    propertyToQuote = property;
                    roomToQuote = room;
                    property.LongName = propertyLongName;
                    roomToQuote.HotelProperty.LongName = propertyLongName;
                    // The first match wins, and the remaining searches are never sent to the
                    // desktop.
                    break;
                }

                // No search yielded the property with the rate. The catch below turns this
                // exception into a failed result carrying its message.
                if (searchToQuote == null)
                {
                    throw new SmartpointClientException(TripQuoteAddingError);
                }

                // Fills the search location from the matched property, but only when the search
                // has none.
                UpdateHotelSearchAddressForTripQuote(searchToQuote, propertyToQuote);

                // The plugin command reads the search and the room under these two keys.
                var quote = new Dictionary<string, object>
                {
                    { TripQuoteSearchParametersName, searchToQuote },
                    { TripQuoteHotelRoomName, roomToQuote },
                };

                // Invokes the plugin command by name through the core helper, passing the quote
                // dictionary.
                Func<object> pluginCommandAction =
                    () => smartpointCoreHelper.InvokePluginCommand(AddHotelShopOptionToWhislistCommand, quote);
                // Marshals the plugin command to the WPF UI thread, and success means a non-null
                // return. When there is no current Application, the null-conditional gives null,
                // so the result is false without the command running.
                Func<bool> dispatcherAction =
                    () => System.Windows.Application.Current?.Dispatcher.Invoke(pluginCommandAction) != null;

                // Recorded as a Smartpoint dependency for telemetry. The boolean from the
                // dispatcher call passes through unchanged as the result.
                var isSuccess = Tracker.TrackDependency(
                    TrackingDependencyTypes.Smartpoint.ToString(),
                    "Smartpoint SDK: Invoke Trip Quotes Plugin Command",
                    () => dispatcherAction());

                // A failed invocation carries the generic adding error, and a success carries an
                // empty message.
                return new AddingToTripQuoteResult
                {
                    IsSuccess = isSuccess,
                    ErrorMessage = isSuccess ? string.Empty : CommonTripQuoteAddingError,
                };
            }
            catch (SmartpointClientException ex)
            {
                // Known Smartpoint failures, including the not-found case thrown above, come back
                // as a failed result with their own message instead of propagating.
                loggingService.LogError(ex);
                return new AddingToTripQuoteResult
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message,
                };
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                // The user is not signed on to the desktop, so that exception's text becomes the
                // error shown to the caller.
                loggingService.LogError(ex);
                return new AddingToTripQuoteResult
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message,
                };
            }
            catch (TransactionInProgressException ex)
            {
                // A terminal transaction is in progress, so that exception's text becomes the
                // error shown to the caller.
                loggingService.LogError(ex);
                return new AddingToTripQuoteResult
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message,
                };
            }
            catch (Exception ex)
            {
                // Any other failure gets the generic message, and the original text is kept in
                // InnerErrorMessage.
                loggingService.LogError(ex);
                return new AddingToTripQuoteResult
                {
                    IsSuccess = false,
                    ErrorMessage = CommonTripQuoteAddingError,
                    InnerErrorMessage = ex.Message,
                };
            }
        }

        /// <inheritdoc />
        public event TripQuoteChangedEvent TripQuoteChanged;

        /// <inheritdoc />
        public IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false)
        {
            loggingService.LogInfo();
            try
            {
                // The lightweight flag is passed unchanged to the plugin wrapper.
                return wishlistPluginWrapper.GetTripQuotes(lightweight);
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                // Load failures are reported and an empty sequence is returned. Handle rethrows
                // every other exception, so the return below runs only when Handle does not throw.
                Handle(ex);
                return Enumerable.Empty<TripQuote>();
            }
        }

        /// <inheritdoc />
        public void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes)
        {
            loggingService.LogInfo();
            try
            {
                // Same failure handling as GetTripQuotes, without a value to return.
                wishlistPluginWrapper.RemoveFromTripQuote(tripQuotes);
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                Handle(ex);
            }
        }

        /// <summary>Gets the client files.</summary>
        /// <value>The client files.</value>
        public List<IClientFile> GetClientFiles()
        {
            loggingService.LogInfo();
            // Returned as it stands when there is no booking data or a transaction is in progress.
            // Callers therefore get an empty list in those cases, but null when a client file
            // fetch finds the user not signed on.
            var result = new List<IClientFile>();
            var clientFilesResponses = new List<KeyValuePair<string, ClientFileResponse>>();
            IBookingFile bookingFile;
            try
            {
                // Served from the 500 ms cache when possible. GetBookingFile returns null when the
                // user is not signed on or a transaction is in progress, and both become an empty
                // list here.
                bookingFile = GetBookingFile();
                if (bookingFile == null || bookingFile.BookingFileContainsNoData)
                {
                    return result;
                }

                // Each association is fetched by its type: the agency file needs only the agency
                // title, the business file adds the business title, and the personal file adds the
                // personal title as well.
                if (bookingFile.ClientFileAssociations?.Any() == true)
                {
                    foreach (var association in bookingFile.ClientFileAssociations)
                    {
                        ClientFileResponse clientFile = null;
                        // Association types other than these three leave clientFile null and are
                        // skipped.
                        switch (association.FileType)
                        {
                            case ClientFileType.AgencyFile:
                                clientFile = desktopFactory.RetrieveAgencyClientFile(association.AgencyTitle);
                                break;
                            case ClientFileType.BusinessFile:
                                clientFile = desktopFactory.RetrieveBusinessClientFiles(
                                    association.AgencyTitle, association.BusinessTitle, true);
                                break;
                            case ClientFileType.PersonalFile:
                                clientFile = desktopFactory.RetrievePersonalClientFiles(
                                    association.AgencyTitle,
                                    association.BusinessTitle,
                                    association.PersonalTitle,
                                    true);
                                break;
                        }

                        if (clientFile != null)
                        {
                            // Keyed by agency title, which the parser needs together with the
                            // response.
                            clientFilesResponses.Add(
                                new KeyValuePair<string, ClientFileResponse>(association.AgencyTitle, clientFile));
                        }
                    }
                }
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                // A sign-on failure while fetching client files returns null, unlike the empty
                // list returned for the other no-data cases.
                loggingService.LogError(ex);
                return null;
            }
            catch (TransactionInProgressException ex)
            {
                // A transaction in progress drops any responses already collected and returns the
                // still empty result.
                loggingService.LogError(ex);

                // Don't interrupt functionalities due to an ongoing Smartpoint transaction.
                return result;
            }

            // Parsing runs only after all desktop calls have finished. Each response is parsed
            // with the booking file's owning agency PCC and the agency title it was stored under.
            foreach (var clientFilesResponse in clientFilesResponses)
            {
                var clientFiles = clientFileParser.ParseClientFiles(
                    bookingFile.OwningAgencyPcc,
                    clientFilesResponse.Key,
                    clientFilesResponse.Value);

                if (clientFiles != null && clientFiles.Any())
                {
                    // Merging drops client files that ClientFileEqualityComparer finds equal to
                    // ones already collected, so a file reached through two associations appears
                    // once.
                    result = MergeClientFiles(result, clientFiles);
                }
            }

            return result;
        }

        /// <inheritdoc />
        public IPnrDetails GetPnrDetails()
        {
            loggingService.LogInfo();
            // The lock covers only the cache read here and the store below, not the desktop calls.
            // A PNR built less than 500 ms ago is returned without sending any terminal command.
            lock (syncRoot)
            {
                if (cachedPnr != null)
                {
                    return cachedPnr;
                }
            }

            // Returns null when the user is not signed on, a transaction is in progress, or the
            // booking file holds no data.
            var bookingFile = GetBookingFile();

            if (bookingFile == null || bookingFile.BookingFileContainsNoData)
            {
                return null;
            }

            // Sent before the PNR is parsed. Its lines, or null when SendTerminalCommandInternal
            // fails, are handed to PopulateItineraryInfo below.
            var itineraryLines = SendTerminalCommandInternal(GetItineraryCommand);

            var pnr = PnrParser.ParsePnrDetails(bookingFile);

            // When the parsed card number is masked, the form-of-payment command is sent, and the
            // first card number parsed from its lines replaces the masked one.
            // CreditCardShouldBeMasked is set to true only when that replacement happens.
            if (CreditCardHelper.IsCardNumberMasked(pnr?.PaymentInfo?.CreditCard?.CardNumber))
            {
                // ParseCardNumbers returns an empty list for a null response. FirstOrDefault then
                // yields null and the masked number is kept.
                var unmaskedCardNumber = ParseCardNumbers(
                        SendTerminalCommandInternal(GetUnmaskedCardNumberFromFormOfPayment))
                    .FirstOrDefault();

                var paymentInfo = pnr?.PaymentInfo;
                var creditCardInfo = paymentInfo?.CreditCard;
                if (creditCardInfo != null && unmaskedCardNumber != null)
                {
                    creditCardInfo.CardNumber = unmaskedCardNumber;
                    paymentInfo.CreditCardShouldBeMasked = true;
                }
            }

            PnrParser.PopulateItineraryInfo(pnr, itineraryLines);

            lock (syncRoot)
            {
                cachedPnr = pnr;
                // Each freshly built PNR restarts the timer, so the cache lasts 500 ms from the
                // last rebuild. A zero period makes the callback fire once instead of repeating.
                cachedPnrInvalidationTimer?.Change(
                    TimeSpan.FromMilliseconds(CachedPnrInvalidationMilliseconds),
                    TimeSpan.Zero);
            }

            return cachedPnr;
        }

        /// <inheritdoc />
        public IUserSettings GetUserSettings()
        {
            loggingService.LogInfo();
            // Location and currency come from the agency's PCC data. A null location leaves the
            // origination city, PCC city and PCC country codes null.
            var pccLocation = smartpointClientDataHelper.GetDefaultAvailabilityOriginCity();
            var pccCurrency = smartpointClientDataHelper.GetAgencyCurrency();
            // ProviderCode is 1G for Elsavan and 1V for any other GDS. TravelAgentIata keeps only
            // the first run of digits from the agency account number, or null when there is none.
            return new UserSettings
            {
                ProviderCode =
                    smartpointClientDataHelper.GetGds() == Gds.Elsavan
                        ? "1G"
                        : "1V",
                PccCode = smartpointClientDataHelper.GetCurrentPcc(),
                OriginationCityCode = pccLocation?.CityCode,
                PccCityCode = pccLocation?.Code,
                PccCountryCode = pccLocation?.CountryCode,
                PccCurrency = pccCurrency,
                TravelAgentIata =
                    ParseAgencyAccountNumber(smartpointClientDataHelper.GetAgencyAccountNumber()),
            };
        }

        /// <inheritdoc />
        public IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(
            IHotelIdentifier hotelIdentifier,
            DateTime checkinDate,
            DateTime checkoutDate)
        {
            loggingService.LogInfo();
            // A missing identifier or a blank chain code throws ArgumentException before any cache
            // lookup or desktop call.
            var chainCode = hotelIdentifier?.HotelChain;
            if (string.IsNullOrWhiteSpace(chainCode))
            {
                throw new ArgumentException("hotelIdentifier");
            }

            // The cache is keyed by chain code only. The property and dates passed on the first
            // call for a chain therefore decide the Smartpoint part for every later call with that
            // chain.
            if (!optionalFieldsSettingsCache.TryGetValue(chainCode, out IBookingOptionalFieldsSettings fieldsSettings))
            {
                // Reads the OPTI description for the chain from Smartpoint. This is null when a
                // transaction is in progress or no description came back.
                fieldsSettings = GetBookingOptionalFieldsSmartpointSettings(
                    new HotelInfo
                    {
                        HotelChainCode = chainCode,
                        HotelId = hotelIdentifier.PropertyIdentifier,
                        SearchContext =
                            new SearchContextInfo
                            {
                                CheckinDate = checkinDate,
                                CheckoutDate = checkoutDate,
                            },
                    });

                // Configured flags are added only when the JSON setting parsed. Otherwise the
                // Smartpoint result is cached as it stands.
                if (ConfigurableOptionalFieldsSettings != null)
                {
                    // The brand is the first one across all reference brand groups whose chain
                    // code matches. Its brand code gives a second configuration key besides the
                    // chain code.
                    var brand = referencesProvider.Brands.SelectMany(b => b.Value)
                        .FirstOrDefault(b => b.ChainCode == chainCode);
                    var brandCode = brand?.BrandCode;
                    IBookingOptionalFieldsSettings optionalFieldsSettings = null;
                    IBookingOptionalFieldsSettings brandOptionalFieldsSettings = null;

                    // Missing keys leave these variables null, and MergeSettings skips null
                    // inputs.
                    ConfigurableOptionalFieldsSettings.TryGetValue(chainCode, out optionalFieldsSettings);

                    if (!string.IsNullOrWhiteSpace(brandCode))
                    {
                        ConfigurableOptionalFieldsSettings.TryGetValue(
                            brandCode,
                            out brandOptionalFieldsSettings);
                    }

                    // Flags are combined with OR. For example, Smartpoint F=false, a chain entry
                    // F=true and no brand entry give F=true. A field found only in the brand entry
                    // is added with the brand's value.
                    fieldsSettings = MergeSettings(
                        fieldsSettings,
                        optionalFieldsSettings,
                        brandOptionalFieldsSettings);
                }

                optionalFieldsSettingsCache[chainCode] = fieldsSettings;
            }

            return fieldsSettings;
        }

        /// <inheritdoc />
        public ReadOnlyCollection<string> SendTerminalCommand(string command)
        {
            loggingService.LogInfo();
            // Same null-on-failure behaviour as the internal sender, with a log entry added.
            return SendTerminalCommandInternal(command);
        }

        /// <inheritdoc />
        public List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location)
        {
            loggingService.LogInfo();
            // Passed unchanged to the TripAdvisor client.
            return tripAdvisorClient.GetReviewsTripAdvisorByLocation(location);
        }

        /// <inheritdoc />
        public List<string> GetHotelDescription(
            string hotelIdentifier,
            string hotelDescriptionKeyword,
            DateTime checkInDate)
        {
            loggingService.LogInfo();
            ReadOnlyCollection<Description> hotelDescription;
            try
            {
                // The keyword is left-padded with zeros to three characters, so 7 becomes 007 and
                // 12 becomes 012. Longer keywords pass through unchanged.
                hotelDescription = desktopFactory.GetHotelDescription(
                    hotelIdentifier,
                    checkInDate,
                    hotelDescriptionKeyword.PadLeft(TotalDescriptionKeywordLenght, '0'));
            }
            catch (TransactionInProgressException ex)
            {
                // A transaction in progress yields null, the same as an empty description. Sign-on
                // failures are not caught here and reach the caller.
                loggingService.LogError(ex);
                return null;
            }

            if (hotelDescription == null || hotelDescription.Count == 0)
            {
                return null;
            }

            var resultList = new List<string>();

            // Lines from every description are flattened in their original order.
            var description = hotelDescription.SelectMany(t => t.Lines);

            // Materialized once, so Any and Select below do not run the SelectMany again.
            var descriptionLines = description as IList<string> ?? description.ToList();

            // Only the first description's header is used, and it comes before all lines.
            var subHeader = hotelDescription.FirstOrDefault()?.Header;

            if (subHeader != null)
            {
                resultList.Add(subHeader);
            }

            if (descriptionLines.Any())
            {
                // Each line is trimmed. For example, header H with descriptions [a, b] and [c]
                // yields H, a, b, c.
                resultList.AddRange(
                    descriptionLines.Select(
                        t => t.Trim()));
            }

            return resultList;
        }

        /// <inheritdoc />
        public bool ShouldCreditCardBeMasked(
            SecureString creditCardNumber,
            TravelScreenPreferencesType preferenceType)
        {
            loggingService.LogInfo();

            try
            {
                // The choice of command pair depends only on the GDS, and the preference type
                // below then picks which folders to read.
                string businessFolderCommand;
                string personalFolderCommand;

                // Elsavan uses the CP-prefixed folder commands; any other GDS uses the SP-prefixed
                // ones.
                if (smartpointClientDataHelper.GetGds() == Gds.Elsavan)
                {
                    businessFolderCommand = BusinessTravelscreenCardsCommandElsavan;
                    personalFolderCommand = PersonalTravelscreenCardsCommandElsavan;
                }
                else
                {
                    businessFolderCommand = BusinessTravelscreenCardsCommandApollo;
                    personalFolderCommand = PersonalTravelscreenCardsCommandApollo;
                }

                // PersonalAndBusiness gathers both folders, personal first. A preference value
                // outside the three cases leaves the list empty, which leads to masking.
                List<SecureString> travelscreenCards = new List<SecureString>();
                switch (preferenceType)
                {
                    case TravelScreenPreferencesType.Business:
                        travelscreenCards.AddRange(GetTravelscreenCardNumbers(businessFolderCommand));
                        break;
                    case TravelScreenPreferencesType.Personal:
                        travelscreenCards.AddRange(GetTravelscreenCardNumbers(personalFolderCommand));
                        break;
                    case TravelScreenPreferencesType.PersonalAndBusiness:
                        travelscreenCards.AddRange(GetTravelscreenCardNumbers(personalFolderCommand));
                        travelscreenCards.AddRange(GetTravelscreenCardNumbers(businessFolderCommand));
                        break;
                }

                // If no travelscreen cards defined, force to mask the card number.
                // Otherwise, match credit card number with defined travelscreen cards
                if (travelscreenCards.Any())
                {
                    // Returns true, meaning mask, only when some travelscreen card shares the
                    // number's last digits and that stored card is itself masked. A null number or
                    // no such card returns false.
                    return creditCardNumber != null && travelscreenCards.Any(
                               travelscreenCard =>
                                   CreditCardHelper.AreLastDigitsEqual(
                                       creditCardNumber,
                                       travelscreenCard)
                                   && CreditCardHelper.IsCardNumberMasked(travelscreenCard));
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                // Any failure while reading or comparing cards falls back to masking.
                return true;
            }
        }

        /// <summary>
        /// Merges the client files between the first and second list.
        /// </summary>
        /// <param name="firstList">The first client files list.</param>
        /// <param name="secondList">The second client files list.</param>
        /// <returns>The merged list of client files.</returns>
        private List<IClientFile> MergeClientFiles(List<IClientFile> firstList, List<IClientFile> secondList)
        {
            // When secondList has items, the result is a new list holding firstList's items
            // followed by those items of secondList that ClientFileEqualityComparer finds unequal
            // to all of them. Except also yields each distinct item once. For example, [A, B] and
            // [B, C, C] give [A, B, C].
            var result = new List<IClientFile>();

            if (secondList != null && secondList.Any())
            {
                result.AddRange(firstList);
            }

            if (secondList == null || !secondList.Any())
            {
                return result;
            }

            var exceptResult = secondList.Except(result, ClientFileEqualityComparer.EqualityComparerInstance).ToList();

            result.AddRange(exceptResult);

            return result;
        }

        /// <summary>
        /// Gets the booking file.
        /// </summary>
        /// <returns>An instance of <see cref="IBookingFile"/> or null.</returns>
        private IBookingFile GetBookingFile()
        {
            loggingService.LogInfo();
            // Same cache pattern as GetPnrDetails: the lock guards only the cache read and the
            // later store, not the desktop call.
            lock (syncRoot)
            {
                if (cachedBookingFile != null)
                {
                    return cachedBookingFile;
                }
            }

            IBookingFile bookingFile;
            try
            {
                // Sign-on and in-progress failures return null and leave the cache as it was.
                bookingFile = desktopFactory.RetrieveCurrentBookingFile();
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                loggingService.LogError(ex);
                return null;
            }
            catch (TransactionInProgressException ex)
            {
                loggingService.LogError(ex);
                return null;
            }

            lock (syncRoot)
            {
                // Every completed fetch is stored and restarts the 500 ms one-shot timer, so
                // repeated calls within that window reuse one booking file.
                cachedBookingFile = bookingFile;
                cachedBookingFileInvalidationTimer?.Change(
                    TimeSpan.FromMilliseconds(CachedBookingFileInvalidationMilliseconds),
                    TimeSpan.Zero);
            }

            return cachedBookingFile;
        }

        /// <summary>
        /// Gets the travelscreen card numbers.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>List of masked card numbers.</returns>
        private List<SecureString> GetTravelscreenCardNumbers(string command)
        {
            loggingService.LogInfo();
            var cardNumbers = new List<SecureString>();
            // A blank command or a failed terminal call both give an empty list, which
            // ShouldCreditCardBeMasked treats as having no travelscreen cards.
            if (string.IsNullOrWhiteSpace(command))
            {
                return cardNumbers;
            }

            var cards = SendTerminalCommandInternal(command);
            if (cards == null)
            {
                return cardNumbers;
            }

            cardNumbers.AddRange(ParseTravelScreenCardNumbers(cards));

            return cardNumbers;
        }

        /// <summary>
        /// Raises the trip quote changed event.
        /// </summary>
        /// <param name="args">The <see cref="TripQuoteChangedArgs"/> instance containing the event data.</param>
        protected virtual void OnTripQuoteChanged(TripQuoteChangedArgs args)
        {
            loggingService.LogInfo();
            // The null-conditional invoke means nothing happens while no handler is subscribed,
            // and this service is passed as the sender.
            TripQuoteChanged?.Invoke(this, args);
        }

        /// <summary>Loads a hotel room for a hotel.</summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="property">The hotel property.</param>
        /// <param name="ratePlanType">The rate plan type.</param>
        /// <returns>A <see cref="HotelRoom"/> or null.</returns>
        private async System.Threading.Tasks.Task<HotelRoom> LoadHotelRoom(
            HotelSearch hotelSearch,
            HotelProperty property,
            string ratePlanType)
        {
            loggingService.LogInfo();
            try
            {
                // The desktop API is used without cache as the hotel room shall be always refreshed. The hotel room
                // search parameters cannot be built from the given search parameters, because the optimization
                // formulas may cause the search getting a long time (depending on number of rate plans).
                HotelProperty propertyAvailability = null;
                // A property that already holds rooms goes to GetAdditionalHotelRoomAvailability,
                // and an empty one goes to GetHotelRoomAvailability.
                if (property.Rooms.Any())
                {
                    propertyAvailability = await System.Threading.Tasks.Task.Run(
                                               () =>
                                                   desktopFactory.GetAdditionalHotelRoomAvailability(
                                                       hotelSearch,
                                                       property));
                }
                else
                {
                    propertyAvailability = await System.Threading.Tasks.Task.Run(
                                               () => desktopFactory.GetHotelRoomAvailability(hotelSearch, property));
                }

                var hotelProperty = propertyAvailability;
                // Rate codes are compared with the plan type ignoring case, with invariant culture
                // rules.
                var room = hotelProperty?.Rooms?.FirstOrDefault(
                    t => t.RateCode.Equals(ratePlanType, StringComparison.InvariantCultureIgnoreCase));

                // While the rate is missing and the response reports more rates, the method calls
                // itself with the returned property. That property now has rooms, so it takes the
                // additional-availability path. Recursion stops at a match or when no more rates
                // remain.
                if (room == null && hotelProperty?.MoreRoomRatesAvailable == true)
                {
                    room = await LoadHotelRoom(hotelSearch, hotelProperty, ratePlanType);
                }

                return room;
            }
            catch (TransactionInProgressException ex)
            {
                // A transaction in progress yields null, which AddToTripQuote treats as no
                // matching room for this search.
                loggingService.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Merges multiple settings objects into one.
        /// </summary>
        /// <param name="settings">The settings to merge.</param>
        /// <returns>The merged settings.</returns>
        private IBookingOptionalFieldsSettings MergeSettings(
            params IBookingOptionalFieldsSettings[] settings)
        {
            loggingService.LogInfo();
            // Null inputs, such as a missing chain or brand entry or a failed Smartpoint read, are
            // dropped. With none left, the result is an empty settings object.
            var settingsList = settings.Where(s => s != null).ToList();
            var mergedSettings = new BookingOptionalFieldsSettings();

            foreach (var setting in settingsList)
            {
                foreach (var field in setting)
                {
                    var key = field.Key;
                    var value = field.Value;

                    // An absent key yields false, so the first source to mention a field sets its
                    // value unchanged.
                    mergedSettings.TryGetValue(key, out var existingValue);

                    // Take true value if at least one is true
                    mergedSettings[key] = existingValue || value;
                }
            }

            return mergedSettings;
        }

        /// <summary>
        /// Gets the booking optional fields as defined in Smartpoint with the category being in descriptions.
        /// Example with hotel : /F Y CANCELLATION FEE/G Y DepBalance/I Y RES GUAR/J Y RES GUAR/K USD 200.00/L Y SGLA RATE 111.00 ,
        ///                      SGLB RATE 111.00 USD111USD111/H N TAX PROJ/M Y USD ROOM: $111.00 TAX: $111.00 TOTAL
        /// Example with flight: /B1Y ONLY CHANGE RESTRICTIONS APPLY TO VALID CARRIERS SENDING BUCKET CHANGE RESTRICTION
        ///                      INDICATORS WITH A 4/B2Y WPPCHD KID RCC 9EUEURNVQW 9EUEURNVQW GDC/Q Y/K1I9HW6M5Y/W N/U N
        /// </summary>
        /// <param name="hotel">Hotel matching global identifier and to get booking optional fields for.</param>
        /// <returns>A list of booking optional fields.</returns>
        private IBookingOptionalFieldsSettings GetBookingOptionalFieldsSmartpointSettings(HotelInfo hotel)
        {
            loggingService.LogInfo();
            // Throws ArgumentException when the hotel or its identifier is null.
            var hotelIdentifier = hotel?.HotelIdentifier;
            if (hotelIdentifier == null)
            {
                throw new ArgumentException("hotel");
            }

            DateTime checkin;
            DateTime checkout;
            // Without a search context, check-in and check-out are both set to today's date.
            if (hotel.SearchContext == null)
            {
                checkin = checkout = DateTime.Now.Date;
            }
            else
            {
                checkin = hotel.SearchContext.CheckinDate;
                checkout = hotel.SearchContext.CheckoutDate;
            }

            // Only the vendor built from the chain code and the dates are set on this property
            // before the OPTI description is requested.
            var hotelProperty = new HotelProperty(string.Empty, checkin, checkout)
            {
                Vendor = smartpointClientDataHelper.CreateVendorProxy(hotelIdentifier.HotelChain),
            };

            ReadOnlyCollection<Description> descriptions = null;
            try
            {
                // A sign-on failure is logged and leaves descriptions null, so null is returned
                // below. A transaction in progress returns null directly.
                descriptions = desktopFactory?.GetHotelDescription(hotelProperty, OptionalFieldsKeyword);
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                loggingService.LogError(ex);
            }
            catch (TransactionInProgressException ex)
            {
                loggingService.LogError(ex);

                // Don't break the flow for description, just cancel it.
                return null;
            }

            if (descriptions == null)
            {
                return null;
            }

            var bookingOptionalFields = new BookingOptionalFieldsSettings();
            var lines = descriptions.SelectMany(d => d.Lines);
            foreach (var line in lines)
            {
                // Match finds the first /modifier flag pair on a line. For example, /F Y
                // CANCELLATION FEE gives modifier F and flag Y, and any spaces inside the modifier
                // are removed.
                var match = regexOptionalFieldSetting.Match(line);
                if (match.Success)
                {
                    var modifier = match.Groups[OptionalFieldModifierGroup].Value.Replace(" ", string.Empty);
                    // The flag is true unless it reads N in either case. A later line with the
                    // same modifier overwrites the earlier value.
                    bookingOptionalFields[modifier] =
                        !string.Equals(
                            match.Groups[OptionalFieldAcceptFlagGroup].Value,
                            "N",
                            StringComparison.InvariantCultureIgnoreCase);
                }
            }

            return bookingOptionalFields;
        }

        /// <summary>Updates the hotel search address used to add an hotel to a trip quote.</summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="property">The hotel property.</param>
        /// <remarks>Ensures that address is displayed by the trip quote feature.</remarks>
        private void UpdateHotelSearchAddressForTripQuote(HotelSearch hotelSearch, HotelProperty property)
        {
            loggingService.LogInfo();
            // An existing location is kept, and only a missing one is filled from the property,
            // which may itself be null.
            if (hotelSearch.Location == null)
            {
                hotelSearch.Location = property?.Location;
            }
        }

        /// <summary>
        /// Handles the exceptions.
        /// </summary>
        /// <param name="e">The exception object.</param>
        private void Handle(Exception e)
        {
            // These exception types are treated as the plugin being unavailable and are reported
            // as the trip quote error. Every other exception is rethrown to the caller.
            if (e is MissingMethodException || e is TypeLoadException || e is System.IO.FileNotFoundException)
            {
                exceptionHandler.Handle(new SmartpointClientException(TripQuoteError));
            }
            else
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the terminal command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>The response of the command.</returns>
        private ReadOnlyCollection<string> SendTerminalCommandInternal(string command)
        {
            try
            {
                // Returns null instead of throwing when the user is not signed on or a transaction
                // is in progress. Other exceptions propagate to the caller.
                return desktopFactory.SendTerminalCommand(command);
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Returns null to let the caller to decide whether to throw an exception.
                return null;
            }
            catch (TransactionInProgressException)
            {
                // Returns null to let the caller to decide whether to throw an exception.
                return null;
            }
        }

        /// <summary>
        /// Gets the GDS agency account number.
        /// </summary>
        /// <param name="accountNumberRaw">The raw account number.</param>
        /// <returns>The agency account number.</returns>
        private string ParseAgencyAccountNumber(string accountNumberRaw)
        {
            // Null input is matched as an empty string and so returns null. Otherwise the first
            // run of digits is returned, so AB12345-6 gives 12345.
            var match = NumberRegex.Match(accountNumberRaw ?? string.Empty);
            if (!match.Success)
            {
                return null;
            }

            return match.Value;
        }

        /// <summary>
        /// Creates a hotel search from trip quote.
        /// Step 1: Search desired rate for descriptive rates
        /// Step 2: Search descriptive rates for each rate code
        /// </summary>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="hotelIdentifier">The hotel identifier for which the hotel search is being built.</param>
        /// <param name="rateInfo">The rate information.</param>
        /// <returns>An instance of <see cref="HotelSearch"/>.</returns>
        private IEnumerable<HotelSearch> CreateHotelSearchesForTripQuote(
            ISearchParameters searchParameters,
            IHotelIdentifier hotelIdentifier,
            RateInfo rateInfo)
        {
            var hotelSearches = new List<HotelSearch>();
            // Dates are written in Smartpoint's format for the HOA request text.
            var smartpointCheckInDate = DateTimeHelper.ToSmartpointDateString(searchParameters.CheckinDate);
            var smartpointCheckOutDate = DateTimeHelper.ToSmartpointDateString(searchParameters.CheckoutDate);

            // The search's other codes are converted to three-letter rate codes. The all-rates
            // category is appended if absent, so every search also asks for it.
            var othersRateCodes =
                OtherRatesService.GetOtherRateThreeLetterCodes(
                    searchParameters.OtherCodes.Select(el => el.Code).ToList());

            if (!othersRateCodes.Contains(OtherRatesService.AllRateCategory.RateCode))
            {
                othersRateCodes.Add(OtherRatesService.AllRateCategory.RateCode);
            }

            // For example, codes X and Y give /C-X+Y. This segment is appended to every search in
            // the set, including the empty chunk.
            var additionalRates = $"/C-{string.Join("+", othersRateCodes)}";
            var rateCodes = new List<string>();
            List<IEnumerable<string>> rateCodesPartitioned;
            var rateAccessCode = rateInfo.RateAccessCode;

            // An explicit rate access code produces a single search for that code only, and the
            // negotiated, consortium and exclusive code lists are ignored.
            if (!string.IsNullOrWhiteSpace(rateAccessCode))
            {
                rateCodes.Add(rateAccessCode);
                rateCodesPartitioned =
                    new List<IEnumerable<string>>
                    {
                        new List<string> { rateAccessCode },
                    };
            }
            else
            {
                // Avoid rate codes duplication when merging several rate code collections.
                // Partition into chunks of 8 rates to split the returned rates per rate code.
                Func<IEnumerable<IRateAccessCode>, List<string>> accessCodesMerger =
                    codes => rateCodes.Union(codes.Select(x => x.Code)).ToList();

                // The merger reads the current rateCodes each time it runs, so codes build up
                // across the three lists below. Union removes duplicates while keeping order, so
                // [D] merged with negotiated [A, D] gives [D, A].
                if (!string.IsNullOrWhiteSpace(rateInfo.DescriptiveRateAccessCode))
                {
                    rateCodes.Add(rateInfo.DescriptiveRateAccessCode);
                }

                if (searchParameters.NegotiatedCodes?.Any() == true)
                {
                    rateCodes = accessCodesMerger(searchParameters.NegotiatedCodes);
                }

                if (searchParameters.ConsortiumCodes?.Any() == true)
                {
                    rateCodes = accessCodesMerger(searchParameters.ConsortiumCodes);
                }

                if (searchParameters.FenvatoExclusiveCodes?.Any() == true)
                {
                    rateCodes = accessCodesMerger(searchParameters.FenvatoExclusiveCodes);
                }

                // Master codes are taken out of the chunked list, and each gets a search of its
                // own at the front.
                var masterRateCodes = rateCodes.Where(SearchParametersPopulator.IsMasterCode).ToList();
                var masterRateCodesAny = masterRateCodes.Any();
                if (masterRateCodesAny)
                {
                    rateCodes = rateCodes.Except(masterRateCodes).ToList();
                }

                // For example, 10 non-master codes make chunks of 8 and 2 before the empty chunk
                // is added.
                rateCodesPartitioned = rateCodes.Partition(8).ToList();
                // The empty chunk produces a search without specific rate codes, carrying only the
                // /C- segment, and it is tried last.
                rateCodesPartitioned.Add(new List<string>());
                if (masterRateCodesAny)
                {
                    foreach (var masterRateCode in masterRateCodes)
                    {
                        // Each insertion goes at index 0, so master codes end up first in reverse
                        // order. Masters M1 and M2 with 10 other codes give [M2], [M1], 8 codes, 2
                        // codes and the empty chunk, which makes five searches.
                        rateCodesPartitioned.Insert(0, new[] { masterRateCode });
                    }
                }
            }

            foreach (var rateCodesList in rateCodesPartitioned)
            {
                // An empty chunk adds no pillow character and no codes.
                var subRateCodes = rateCodesList.ToList();

                var subRates = new StringBuilder(string.Empty);
                if (subRateCodes.Any())
                {
                    subRates.Append(desktopFactory.PillowCharacter);
                    subRates.Append(TextHelper.Join(subRateCodes, "+"));
                }

                subRates.Append(additionalRates);
                // For example, property P, chunk [A, B] and two adults give HOA{in}-{out}//P
                // followed by the pillow character, A+B, the /C- segment and /2, with the whole
                // text upper-cased.
                var search =
                    $"HOA{smartpointCheckInDate}-{smartpointCheckOutDate}//{hotelIdentifier.PropertyIdentifier}{subRates}/{searchParameters.NumberOfAdults}"
                        .ToUpper();

                // A currency is added only when it is set and not the default, and it is appended
                // after the upper-casing.
                if (!searchParameters.IsDefaultCurrency && !string.IsNullOrEmpty(searchParameters.Currency))
                {
                    search = search + "/$" + searchParameters.Currency;
                }

                // The conversion factory parses the request text into a search object.
                // ExcludeAdIndicator is then set by name through ObjectHelper, and the
                // travelscreen preference flag is copied from the parameters.
                var hotelSearch = convFactory.GetHotelAvailabilitySearch(search);
                ObjectHelper.TryToSetValue(hotelSearch, "ExcludeAdIndicator", true);
                hotelSearch.IgnoreTravelScreenPreferences = searchParameters.IgnoreTravelscreenPreferences;
                hotelSearches.Add(hotelSearch);
            }

            return hotelSearches;
        }

        /// <summary>
        /// Parses the card numbers from the given raw terminal response.
        /// </summary>
        /// <param name="lines">A list of lines received from the server as terminal response.</param>
        /// <returns>A list of card numbers as Secure Strings</returns>
        private static List<SecureString> ParseCardNumbers(IEnumerable<string> lines)
        {
            // A null response from a failed terminal call gives an empty list, and lines that
            // yield no card number are dropped.
            if (lines == null)
            {
                return new List<SecureString>();
            }

            return lines.Select(CreditCardHelper.ParseCardNumber)
                .Where(cardNumber => cardNumber != null).ToList();
        }

        /// <summary>
        /// Parses the card numbers from the given raw terminal response.
        /// </summary>
        /// <param name="lines">A list of lines received from the server as terminal response.</param>
        /// <returns>A list of card numbers as Secure Strings</returns>
        private static List<SecureString> ParseTravelScreenCardNumbers(IEnumerable<string> lines)
        {
            // This method has no null check of its own, because GetTravelscreenCardNumbers returns
            // early on a null response before calling it.
            return lines.Select(CreditCardHelper.ParseTravelScreenCardNumber)
                .Where(cardNumber => cardNumber != null).ToList();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Disposes the core helper, which AddToTripQuote uses to invoke plugin commands.
            smartpointCoreHelper.Dispose();
        }
    }
}
