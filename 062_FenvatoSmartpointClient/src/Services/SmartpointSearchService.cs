/*
 * Turns hotel availability terminal entries into a search object, converts it to search
 * parameters, and runs paged availability requests through the desktop factory. ParseTerminalEntry
 * builds the search in one of two ways: it applies a HOU entry to the HOU helper's saved state, or
 * it parses the entry, optionally filling it from an air segment, and adds defaults for dates and
 * location. It then populates the parameters and caches the search under the parameters'
 * UniqueKey. GetHotelAvailability reuses that cache, and on a first call with no next-result
 * reference it builds a queue of requests, one per rate-access-code chunk. Each call dequeues one
 * request, and SearchHotelsInternal then either requeues it with the last response for paging,
 * clears the queue, or leaves the remaining chunks for the next call. The queue, the cached
 * search, the success flag and the lazily created HOU helper are instance state shared by these
 * calls, so a paging call must follow an initial call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.CrypticConverter;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers;
using Fenvato.SmartpointClient.Helpers.Interfaces;
using Fenvato.SmartpointClient.Models.Requests;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.SmartpointClient.Services.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.SmartpointClient.Services
{
    /// <summary>
    /// The class represents a smartpoint search service
    /// </summary>
    public class SmartpointSearchService : ISmartpointSearchService
    {
        #region Constants

        /// <summary>
        /// Error message about empty itinerary
        /// </summary>
        private const string NoItineraryPresentMessage = "NO ITINERARY PRESENT";

        /// <summary>
        /// Error message about wrong segment number
        /// </summary>
        private const string CheckSegmentNumberMessage = "CHECK SEGMENT NUMBER";

        /// <summary>
        /// Error message about absence of segments
        /// </summary>
        private const string NeedItineraryMessage = "NEED ITINERARY";

        /// <summary>
        /// Error message about exceeding number of nights
        /// </summary>
        private const string ExceedsMaxNightsNumberMessage = "INVALID - EXCEEDS 99 NT MAXIMUM";

        /// <summary>
        /// Error message about general hotels availability
        /// </summary>
        private const string GeneralHotelAvailabilityErrorMessage = "COULD NOT GET HOTEL AVAILABILITY";

        /// <summary>
        /// Error message about absence of hotel properties meeting search criteria
        /// </summary>
        private const string NoHotelsFoundErrorMessage = "NO PROPERTIES FOUND MEETING SPECIFIED CRITERIA";

        /// <summary>
        /// Error message about invalid property number
        /// </summary>
        private const string InvalidPropertyNumberErrorMessage = "INVALID PROPERTY NUMBER";

        /// <summary>
        /// Error message about absence HOU plugin
        /// </summary>
        private const string NoHotelAvailabilityPluginMessage = "THERE IS NO HOTEL AVAILABILITY PLUGIN INSTALLED WITHIN SMARTPOINT";

        /// <summary>
        /// Error message about postal code search not allowed with travelscreen preferences
        /// </summary>
        private const string TravelScreenNotAllowedSearchErrorMessage = "POSTAL CODE SEARCH NOT ALLOWED WITH TRAVELSCREEN PREFERENCES";

        /// <summary>
        /// The coordinatesFormat
        /// </summary>
        private const string CoordinatesFormat = "LAT{0}LON{1}";

        /// <summary>
        /// Value for smartpoint. Coordinates must be 6 digits, formatted with dot, culture invariant
        /// </summary>
        private const string CoordinateValueFormat = "0.000000";

        /// <summary>
        /// Coordinate regexp pattern
        /// </summary>
        private const string CoordinatesPattern = @"^LAT-?\d+(\.\d+)?LON-?\d+(\.\d+)?$";

        /// <summary>
        /// General storage key for execute booking file refresh
        /// </summary>
        private const string BookingFileRefreshedKey = "BookingFileRefreshedKey";

        /// <summary>
        /// Hotel search search property name for exclude text ads feature
        /// </summary>
        private const string IgnoreTextAdsPropertyName = "ExcludeAdIndicator";

        /// <summary>
        /// Сonsistent increase in the search radius around a city to find the most popular one (in kilometers);
        /// </summary>
        private const int TheMostPopularCityMaxDistance = 10;

        #endregion

        #region Fields

        /// <summary>
        /// The hotel info factory
        /// </summary>
        private readonly IHotelInfoFactory hotelInfoFactory;

        /// <summary>
        /// Service that provides information about application startup
        /// </summary>
        private readonly ILaunchParametersService launchParametersService;

        /// <summary>
        /// The LocationDescriptionService
        /// </summary>
        private readonly ILocationDescriptionService locationDescriptionService;

        /// <summary>
        /// The smartpoint search parameters populator
        /// </summary>
        private readonly ISmartpointSearchParametersPopulator searchParametersPopulator;

        /// <summary>
        /// The smartpoint booking service
        /// </summary>
        private readonly ISmartpointBookingService smartpointBookingService;

        /// <summary>
        /// The serive for logging
        /// </summary>
        private readonly ILoggingService loggingService;

        /// <summary>
        /// The desktop factory
        /// </summary>
        private readonly IDesktopFactory desktopFactory;

        /// <summary>
        /// The conversion factory
        /// </summary>
        private readonly IConversionFactory convFactory;

        /// <summary>
        /// The smartpoint core helper
        /// </summary>
        private readonly ISmartpointCoreHelper coreHelper;

        /// <summary>
        /// The smartpoint client data helper
        /// </summary>
        private readonly ISmartpointClientDataHelper clientDataHelper;

        /// <summary>
        /// The smartpoint hou availability helper
        /// </summary>
        private SmartpointAvailabilityPluginHouHelper availabilityHouHelper;

        /// <summary>
        /// The rate access codes chunks queue
        /// </summary>
        private Queue<HotelAvailabilityRequestParameters> requestParametersQueue;

        /// <summary>
        /// The cache for hotel search object between search steps
        /// </summary>
        private KeyValuePair<Guid, HotelSearch> cachedHotelSearch = new KeyValuePair<Guid, HotelSearch>(Guid.Empty, null);

        /// <summary>
        /// The flag which was overridden after updating hotel search query if search succeed
        /// It is used for correct Undo operation in HOU command
        /// </summary>
        private bool hotelSearchSucceed;

        #endregion

        #region Properties

        /// <summary>
        /// Max rate access codes number for hotel availability search request
        /// </summary>
        public const int MaxRateAccessCodesNumber = 8;

        /// <summary>
        /// SmartpointAvailabilityPluginHouHelper to work with HOU command
        /// </summary>
        private SmartpointAvailabilityPluginHouHelper AvailabilityPluginHouHelper =>
            availabilityHouHelper ?? (availabilityHouHelper = new SmartpointAvailabilityPluginHouHelper(locationDescriptionService, desktopFactory, coreHelper));

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartpointSearchService"/> class
        /// </summary>
        /// <param name="hotelInfoFactory">The hotel info factory</param>
        /// <param name="launchParametersService">Launch parameters service <see cref="ILaunchParametersService"/></param>
        /// <param name="locationDescriptionService">The LocationDescriptionService</param>
        /// <param name="desktopFactory">The desktop factory</param>        
        /// <param name="convFactory">The conversion factory</param>
        /// <param name="coreHelper">The smartpoint core helper</param>
        /// <param name="clientDataHelper">The smartpoint client data helper</param>
        /// <param name="smartpointBookingService">Smartpoint booking Service</param>
        /// <param name="searchParametersPopulator">The smartpoint search parameters populator</param>
        /// <param name="loggingService">The loggin service</param>
        public SmartpointSearchService(
            IHotelInfoFactory hotelInfoFactory,
            ILaunchParametersService launchParametersService,
            ILocationDescriptionService locationDescriptionService,
            IDesktopFactory desktopFactory,
            IConversionFactory convFactory,
            ISmartpointCoreHelper coreHelper,
            ISmartpointClientDataHelper clientDataHelper,
            ISmartpointBookingService smartpointBookingService,
            ISmartpointSearchParametersPopulator searchParametersPopulator,
            ILoggingService loggingService)
        {
            // Collaborators are stored without null checks; the HOU helper is not built here but
            // on first use of AvailabilityPluginHouHelper, from the location, desktop and core
            // helper services stored below.
            this.hotelInfoFactory = hotelInfoFactory;
            this.launchParametersService = launchParametersService;
            this.locationDescriptionService = locationDescriptionService;
            this.coreHelper = coreHelper;
            this.clientDataHelper = clientDataHelper;
            this.smartpointBookingService = smartpointBookingService;
            this.loggingService = loggingService;
            this.searchParametersPopulator = searchParametersPopulator;
            this.desktopFactory = desktopFactory;
            this.convFactory = convFactory;
        }

        #endregion

        #region ISearchService implementation

        /// <summary>
        /// Parse crypting entry
        /// </summary>
        /// <param name="terminalEntry">Terminal entry string</param>
        /// <returns>ISearchParameters <see cref="ISearchParameters"/></returns>
        public ISearchParameters ParseTerminalEntry(string terminalEntry)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ParseTerminalEntry");
            // Stays 0 for HOU entries, because only the non-HOU path reports the air segment
            // number the entry referred to.
            int segmentNumber = 0;
            // A HOU entry is applied to the helper's previously saved search; any other entry is
            // parsed fresh and gets default dates, the night-count check and a default location
            // where needed.
            HotelSearch hotelSearch = this.AvailabilityPluginHouHelper.IsHouCommand(terminalEntry) ? this.ModifyHotelSearchByTerminalEntry(terminalEntry) : this.GetHotelSearchByTerminalEntry(terminalEntry, out segmentNumber);
            // The original entry is passed along so HOU-specific adjustments can be applied to the
            // freshly populated parameters.
            ISearchParameters searchParameters = this.PopulateSearchParameters(hotelSearch, terminalEntry);
            searchParameters.Segment = segmentNumber;
            // Only one search is cached; GetHotelAvailability reuses this object when it receives
            // parameters with the same UniqueKey, and parsing another entry replaces it.
            this.cachedHotelSearch = new KeyValuePair<Guid, HotelSearch>(searchParameters.UniqueKey, hotelSearch);
            return searchParameters;
        }

        /// <summary>
        /// Finds the hotels
        /// </summary>
        /// <param name="searchParameters">The search parameters</param>
        /// <param name="nextResultsReference">The next results reference</param>
        /// <returns>The <see cref="HotelSearchResponseInfo" /></returns>
        public HotelSearchResponseInfo GetHotelAvailability(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference = null)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetHotelAvailability");
            // The HOU decision is taken from the entry kept in the parameters, so it matches what
            // ParseTerminalEntry decided for the same entry.
            bool isHouCommand = this.AvailabilityPluginHouHelper.IsHouCommand(searchParameters.TerminalEntry);
            // A null reference marks the first page of a new search; a non-null reference
            // continues with the queue left by the previous call, which therefore must have been
            // created by an earlier first-page call.
            if (nextResultsReference == null)
            {
                // Reset so that the HOU rollback check at the end of this method reflects only the
                // new search, not an earlier one.
                this.hotelSearchSucceed = false;
                // Replaces any earlier queue, which drops the paging state of the previous search.
                this.CreateRequestSequence(searchParameters);

                if (!isHouCommand)
                {
                    // For non-HOU searches the helper records the rate access codes of this
                    // initial command from the parameters, so later HOU entries have a starting
                    // point.
                    this.AvailabilityPluginHouHelper.SetInitialCommandRacs(searchParameters);
                }
            }

            // Property identifiers count as present whenever the list exists, even if it is empty,
            // so an empty list still blocks the coordinate path below.
            bool hasGeoCoordinates = searchParameters.GeoCoordinatesForSearch != null;
            bool hasPropertyIdentifiers = searchParameters.SearchPropertyIdentifiers != null;

            HotelSearch hotelSearch;
            // A coordinate search builds its search object from the parameters rather than the
            // entry, and it does so only when no property identifier list is present.
            if (hasGeoCoordinates && !hasPropertyIdentifiers)
            {
                hotelSearch = this.GetHotelSearchByGeoCoordinates(searchParameters);
            }
            else if (isHouCommand)
            {
                // For HOU the modification is applied again on every page, so each page gets a
                // search object built from the helper's current state.
                hotelSearch = this.ModifyHotelSearchByTerminalEntry(searchParameters.TerminalEntry);
            }
            else
            {
                // Cache hit example: parameters returned by ParseTerminalEntry carry the cached
                // key, so the same object is reused; parameters from another source or an older
                // parse force a reparse whose segment number is discarded.
                hotelSearch = this.cachedHotelSearch.Key == searchParameters.UniqueKey
                    ? this.cachedHotelSearch.Value
                    : this.GetHotelSearchByTerminalEntry(searchParameters.TerminalEntry, out _);

                // The reference is non-null only on a continuation page here, because the
                // first-page branch above runs only for a null reference.
                if (nextResultsReference != null)
                {
                    // Continuation pages ask to exclude text ads; the first page was parsed with
                    // the indicator set to false. The helper sets the property only if the search
                    // type has it.
                    ObjectHelper.TryToSetValue(hotelSearch, IgnoreTextAdsPropertyName, true);
                }

                // Overrides the true value set while parsing, so the caller's travelscreen choice
                // applies to non-HOU, non-coordinate searches.
                hotelSearch.IgnoreTravelScreenPreferences = searchParameters.IgnoreTravelscreenPreferences;
            }

            HotelSearchResponseInfo info;
            try
            {
                // Runs one queued request; the queue is consumed inside, which the rollback check
                // below depends on.
                info = this.SearchHotelsInternal(hotelSearch, searchParameters);
            }
            catch
            {
                // For a failing HOU search the helper's parameters are restored before the
                // exception is rethrown with its original stack trace.
                if (isHouCommand)
                {
                    this.AvailabilityPluginHouHelper.RestoreSearchParameters(searchParameters);
                }

                throw;
            }

            // A page counts as a success when it returns hotels or reports no errors; once set,
            // the flag stays true for the remaining pages of this search.
            if (info.Hotels.Count > 0 || info.ErrorMessages.Count == 0)
            {
                this.hotelSearchSucceed = true;
            }

            // The helper saves the search and parameters after every call that returns, successful
            // or not.
            this.AvailabilityPluginHouHelper.SaveInitialSearchParameters(hotelSearch, searchParameters);
            // HOU changes are rolled back only once every queued request is used and none
            // succeeded. Example: two chunks where the first returns only errors leave one request
            // queued, so there is no rollback yet; if the second also fails, the queue is empty
            // and the parameters are restored.
            if (isHouCommand && this.requestParametersQueue.Count == 0 && !this.hotelSearchSucceed)
            {
                this.AvailabilityPluginHouHelper.RestoreSearchParameters(searchParameters);
            }

            return info;
        }

        /// <summary>
        /// Populates the search parameters
        /// </summary>
        /// <param name="hotelSearch">The search parameters</param>
        /// <param name="terminalEntry">Terminal entry value</param>
        /// <returns>The populated search parameters</returns>
        public ISearchParameters PopulateSearchParameters(HotelSearch hotelSearch, string terminalEntry)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "PopulateSearchParameters");

            // The null-conditional chain makes a missing service or missing launch parameters
            // count as false, so the booking file step runs only for a terminal-entry startup.
            var isStartupSourcUpdated = this.launchParametersService?.LaunchParameters?.StartupSource == ApplicationStartupSource.TerminalEntry;

            if (isStartupSourcUpdated)
            {
                // Reads a marker from general storage; the tracker wraps the call so it is
                // recorded as a dependency.
                var bookingInfoRefreshed = Tracker.TrackDependency(
                    TrackingDependencyTypes.HttpGet.ToString(),
                    "Smartpoint SDK: Get Object From General Storage By Booking File Refreshed Key",
                    () => this.coreHelper.GetObjectFromGeneralStorage(SmartpointSearchService.BookingFileRefreshedKey));

                // With no marker the booking file is refreshed; with a marker the marker is
                // removed instead. Example: a marker set beforehand skips the refresh once and is
                // consumed, so the next call refreshes.
                if (bookingInfoRefreshed == null)
                {
                    this.smartpointBookingService.RefreshBookingFile();
                }
                else
                {
                    Tracker.TrackDependency(
                        TrackingDependencyTypes.HttpGet.ToString(),
                        "Smartpoint SDK: Remove General Storage For Booking File Refreshed Key",
                        () => this.coreHelper.RemoveGeneralStorageFor(BookingFileRefreshedKey));
                }
            }

            // The populator derives the parameters from the search object; the HOU step below then
            // edits these populated parameters.
            var searchParameters = this.searchParametersPopulator.PopulateSearchParameters(hotelSearch);

            if (this.AvailabilityPluginHouHelper.IsHouCommand(terminalEntry))
            {
                // HOU entries adjust the populated parameters using the entry and the conversion
                // factory.
                this.AvailabilityPluginHouHelper.ModifySearchParameters(terminalEntry, hotelSearch, searchParameters, this.convFactory);
            }

            return searchParameters;
        }

        /// <summary>
        /// Validate terminal entry
        /// </summary>
        /// <param name="terminalEntry">Smartpoint terminal entry value</param>
        /// <param name="validationMessage">Validation message</param>
        /// <returns>Validation result</returns>
        public bool ValidateSearchTerminalEntry(string terminalEntry, out string validationMessage)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ValidateSearchTerminalEntry");

            try
            {
                // Only the parsing step is run, so for non-HOU entries the date defaults, the
                // 99-night limit and the default origin city in GetHotelSearchByTerminalEntry are
                // not checked. Parsing an entry that names a segment still refreshes and reads the
                // booking file.
                if (!this.AvailabilityPluginHouHelper.IsHouCommand(terminalEntry))
                {
                    this.GetBaseHotelSearchObject(terminalEntry, out _);
                }
                else
                {
                    this.ModifyHotelSearchByTerminalEntry(terminalEntry);
                }

                // An empty message marks success; callers read the message only together with the
                // returned flag.
                validationMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                // Every exception type is caught, so any parsing or segment lookup failure becomes
                // a false result rather than propagating.
                this.loggingService.LogError(ex, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ValidateSearchTerminalEntry");
                // The exception text becomes the user-facing message, for example CHECK SEGMENT
                // NUMBER from the segment lookup or INVALID PROPERTY NUMBER from a HOC entry.
                validationMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds search parameters based on hotel cryptic entry parsed result
        /// </summary>
        /// <param name="terminalEntry">Hotel availability cryptic entry</param>
        /// <param name="segmentNumber">Segment number, 0 if not applicable</param>
        /// <returns>HotelSearch</returns>
        public HotelSearch GetHotelSearchByTerminalEntry(string terminalEntry, out int segmentNumber)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetHotelSearchByTerminalEntry");

            // The base object comes from a HOC entry, from an HOA entry tied to an air segment, or
            // from a plain conversion of the entry.
            var hotelSearch = this.GetBaseHotelSearchObject(terminalEntry, out segmentNumber);

            // DateTime.MinValue means the entry gave no check-in date; today is then taken in the
            // local time the conversion factory computes for the search, or from the machine clock
            // when the factory is null.
            if (hotelSearch.CheckInDate == DateTime.MinValue)
            {
                var now = this.convFactory != null
                    ? this.convFactory.GetLocalDateTime(hotelSearch) // We don't know location, so use client or airport TZ
                    : DateTime.Now;

                hotelSearch.CheckInDate = now.Date;
            }

            if (hotelSearch.CheckOutDate == DateTime.MinValue)
            {
                // The default stay is one night. Example: an entry with no dates searches from
                // today to tomorrow.
                hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(1);
            }

            // The night count must be in the range 0 to 99; for example 100 nights, or a negative
            // count, is rejected with the 99-night message.
            if (hotelSearch.NumberOfNights > 99
                || hotelSearch.NumberOfNights < 0)
            {
                throw new InvalidCrypticEntryException(SmartpointSearchService.ExceedsMaxNightsNumberMessage);
            }

            // A /L-C or /L-A modifier can switch the location to the city or airport form; a
            // coordinate reference point is added only when the entry gave none.
            var modifiedLocation = this.GetModifiedSearchLocation(hotelSearch.Location, terminalEntry);
            if (modifiedLocation != null)
            {
                hotelSearch.Location = modifiedLocation;
                if (string.IsNullOrEmpty(hotelSearch.ReferencePoint))
                {
                    // Invariant culture keeps a dot as the decimal separator, so the text matches
                    // the LAT...LON... pattern that UpdateAddressParametersBySearchResults checks
                    // later.
                    hotelSearch.ReferencePoint = string.Format(CultureInfo.InvariantCulture, CoordinatesFormat, modifiedLocation.Latitude, modifiedLocation.Longitude);
                }
            }

            try
            {
                // A default origin city is used only when nothing else locates the search: no
                // location, an empty address, no reference point and no property identifier.
                if (hotelSearch.Location == null
                    && SmartpointSearchService.IsHotelAddressEmpty(hotelSearch.HotelAddress)
                    && string.IsNullOrEmpty(hotelSearch.ReferencePoint)
                    && string.IsNullOrEmpty(PropertyIdentifierHelper.GetPropertyIdentifier(hotelSearch)))
                {
                    // Failures from the client data helper are logged and rethrown unchanged.
                    hotelSearch.Location = this.clientDataHelper.GetDefaultAvailabilityOriginCity();
                }
            }
            catch (Exception ex)
            {
                this.loggingService.LogError(ex, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetHotelSearchByTerminalEntry");
                throw;
            }

            // Parsed searches ignore travelscreen preferences by default; GetHotelAvailability
            // replaces this with the caller's setting for non-HOU, non-coordinate searches.
            hotelSearch.IgnoreTravelScreenPreferences = true;
            // First pages never exclude text ads; only continuation pages set the indicator to
            // true.
            ObjectHelper.TryToSetValue(hotelSearch, IgnoreTextAdsPropertyName, false);
            return hotelSearch;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Modify search if last CryptiCode command is HOU
        /// </summary>
        /// <param name="terminalEntry">Smartpoint terminal entry</param>
        /// <returns>HotelSearchParameters</returns>
        private HotelSearch ModifyHotelSearchByTerminalEntry(string terminalEntry)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ModifyHotelSearchByTerminalEntry");

            try
            {
                // The helper builds the search from the HOU entry and its saved state; a null
                // result is treated as the hotel availability plugin being absent.
                var hotelSearch = this.AvailabilityPluginHouHelper.GetHotelSearchObject(terminalEntry);

                if (hotelSearch == null)
                {
                    // Thrown inside the try so that the catch below logs it and rewraps it like
                    // any other failure.
                    throw new Exception(NoHotelAvailabilityPluginMessage);
                }

                ObjectHelper.TryToSetValue(hotelSearch, IgnoreTextAdsPropertyName, false);
                return hotelSearch;
            }
            catch (Exception ex)
            {
                this.loggingService.LogError(ex, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ModifyHotelSearchByTerminalEntry");
                // Every failure is rethrown as a SmartpointClientException carrying the inner
                // exception's message when there is one, otherwise the outer message; the caught
                // exception itself is not attached.
                throw new SmartpointClientException(ex.InnerException?.Message ?? ex.Message);
            }  
        }

        /// <summary>
        /// Method creates sequence of HotelAvailabilityRequestParameters objects, that allows to rotate provided RAC codes chuncks
        /// and provide paged results.
        /// </summary>
        /// <param name="searchParameters">Hotel search parameters</param>
        private void CreateRequestSequence(ISearchParameters searchParameters)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "CreateRequestSequence");

            // Cheapest-rate searches send no rate categories; other search types send the short
            // codes derived from OtherCodes, which must then be non-null.
            List<string> rateCategories = new List<string>();

            if (!searchParameters.SearchType.Equals(SearchTypes.CheapestRate))
            {
                rateCategories = OtherRatesService.GetOtherRateShortCodes(searchParameters.OtherCodes.Select(t => t.Code).ToList()).ToList();
            }

            // Each flag below marks a criterion specific enough that rotating through
            // rate-access-code chunks is skipped when no similar-names search is running.
            var skipRateCodeChunks = false;
            var hasPropertyIdentifiers = searchParameters.SearchPropertyIdentifiers != null && searchParameters.SearchPropertyIdentifiers.Any();
            var hasPropertyNames = searchParameters.PropertyNamesForSearch != null && searchParameters.PropertyNamesForSearch.Any();
            var hasReferencePoint = searchParameters.HotelAddressParameters?.HasReferencePoint ?? false;
            var hasGeoCoordinates = searchParameters.GeoCoordinatesForSearch != null;
            var isAddressDefined = searchParameters.HotelAddressParameters?.IsAddressDefined ?? false;
            var hasPostalCode = !string.IsNullOrWhiteSpace(searchParameters.HotelAddressParameters?.PostalCode);
            var searchByAirSegments = searchParameters.SearchType == SearchTypes.ShortestDriveByAirItinerary;
            // Example: a search with a postal code or along the air itinerary gives true, so the
            // queue later holds only the request without rate codes.
            var hasSpecificCriteria = new[] { hasPropertyIdentifiers, hasPropertyNames, hasReferencePoint, hasGeoCoordinates, isAddressDefined, hasPostalCode, searchByAirSegments }.Any(flag => flag);

            var addressParameters = searchParameters.HotelAddressParameters;
            // During a similar-names search the skip decision depends on the entry text instead of
            // the flags above.
            if (addressParameters != null && addressParameters.IsSimilarNamesSearch)
            {
                var entry = searchParameters.TerminalEntry;

                // Only HOA crypting command is enough for restart similar names search
                if (entry.Contains("/AD-") || entry.Contains("/N-") || entry.Contains("/R-") || entry.Contains("/PC-"))
                {
                    skipRateCodeChunks = false;
                }
                else
                {
                    // Otherwise the entry is parsed again, and chunks are skipped only when it
                    // names a property identifier; a parse failure is logged and tracked, and the
                    // chunks are kept.
                    HotelSearch hotelSearch = null;
                    try
                    {
                        hotelSearch = this.convFactory.GetHotelAvailabilitySearch(entry);
                    }
                    catch (Exception ex)
                    {
                        Tracker.TrackError(ex);
                        this.loggingService.LogError(ex, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "CreateRequestSequence");
                    }

                    if (hotelSearch != null)
                    {
                        skipRateCodeChunks = PropertyIdentifierHelper.GetPropertyIdentifier(hotelSearch) != null;
                    }                    
                }                    
            }
            else
            {
                // Outside a similar-names search, any one specific criterion is enough to skip the
                // chunks.
                skipRateCodeChunks = hasSpecificCriteria;
            }

            var requestParameters = new List<HotelAvailabilityRequestParameters>();
            if (!skipRateCodeChunks)
            {
                // Each chunk may hold at most MaxRateAccessCodesNumber codes; a chunk of 9 codes
                // throws before any request is queued.
                if (searchParameters.RateCodeChunksForSearch.Any(list => list.Count() > SmartpointSearchService.MaxRateAccessCodesNumber))
                {
                    throw new Exception("Provided rates count at rate chunk greater than max possible ");
                }

                // One request per chunk, in chunk order, each carrying that chunk's codes and the
                // same rate categories.
                requestParameters.AddRange(searchParameters.RateCodeChunksForSearch.Select(chunk => new HotelAvailabilityRequestParameters(chunk.Select(x => x.Code).ToList(), rateCategories)));
            }

            // A request without rate codes is added when nothing else was queued, or appended last
            // when searching without codes is enabled. Example: chunks A and B with the option on
            // give the queue A, B, then the no-code request.
            if (requestParameters.Count == 0 || searchParameters.EnableHotelsSearchWithoutRateCodes)
            {
                requestParameters.Add(new HotelAvailabilityRequestParameters(new List<string>(), rateCategories));
            }

            // The previous queue is replaced, so a new search never continues with the pages of an
            // earlier one.
            this.requestParametersQueue = new Queue<HotelAvailabilityRequestParameters>(requestParameters);
        }

        /// <summary>
        /// Performs hotels search
        /// </summary>
        /// <param name="hotelSearch">The hotel search object</param>
        /// <param name="searchParameters">The search parameters</param>
        /// <returns><see cref="HotelSearchResponseInfo"/></returns>
        private HotelSearchResponseInfo SearchHotelsInternal(HotelSearch hotelSearch, ISearchParameters searchParameters)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "SearchHotelsInternal");

            // An empty queue yields an empty response with no next reference, which ends paging
            // for the caller.
            if (!requestParametersQueue.Any())
            {
                return new HotelSearchResponseInfo
                {
                    Hotels = new List<HotelInfo>(),
                    ErrorMessages = new List<string>(),
                    SimilarNamedPlaces = new List<PlaceInfo>(),
                    RateAccessCodes = new List<string>(),
                    NextResultReferenceInfo = null
                };
            }

            // Takes either the next chunk or the continuation request that a previous page
            // requeued together with its last response.
            var availabilityRequestParameters = requestParametersQueue.Dequeue();

            IHotelResponse hotelResponse;
            try
            {
                // Request failures are logged and rethrown unchanged.
                hotelResponse = this.GetSearchResult(hotelSearch, availabilityRequestParameters);
                this.loggingService.LogInfo($"GetHotelAvailability; RAC codes: {string.Join(", ", availabilityRequestParameters.RateAccessCodes)}. Response *Attached", hotelResponse, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "SearchHotelsInternal");
            }
            catch (Exception ex)
            {
                this.loggingService.LogError(ex, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "SearchHotelsInternal");
                throw;
            }       

            // Properties are keyed by identifier plus vendor code, so the same identifier from two
            // vendors is kept twice, while duplicates of one identifier and vendor keep only the
            // lowest line number because of the ordering below.
            Func<HotelProperty, string> keySelector = property =>
            {
                string vendor = property.Vendor != null ? property.Vendor.Code : string.Empty;

                return property.PropertyIdentifier + vendor;
            };

            var hotelInfos = hotelResponse.Properties
                .OrderBy(x => x.LineNumber)
                .DistinctBy(keySelector)
                .Select(prop => this.hotelInfoFactory.Create(prop)).ToList();

            // Error texts are filtered to non-blank ones, trimmed and deduplicated before being
            // returned.
            var errorMessages = hotelResponse.ErrorMessages
                .Where(t => !string.IsNullOrWhiteSpace(t))
                .Select(source => source.Trim())
                .Distinct()
                .ToList();

            // For a HOC entry that names a property, a no-properties reply is reported as an
            // invalid property number unless that error is already present.
            if (searchParameters.TerminalEntry.StartsWith("HOC") && !string.IsNullOrEmpty(PropertyIdentifierHelper.GetPropertyIdentifier(hotelSearch)))
            {
                if (hotelResponse.ErrorMessages.Any(e => e.Trim().Equals(SmartpointSearchService.NoHotelsFoundErrorMessage, StringComparison.InvariantCultureIgnoreCase)))
                {
                    if (hotelResponse.ErrorMessages.All(e => !e.Trim().Equals(SmartpointSearchService.InvalidPropertyNumberErrorMessage, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        errorMessages.Remove(NoHotelsFoundErrorMessage);
                        errorMessages.Add(SmartpointSearchService.InvalidPropertyNumberErrorMessage);
                    }
                }
            }

            // Similar names are built for every response and also decide below whether paging
            // stops.
            var similarNames = this.GetSimilarNames(hotelSearch, hotelResponse);
            // Address parameters are updated only from the first page of a request; continuation
            // pages, which carry a last response, leave them as they are.
            if (availabilityRequestParameters.LastResponse == null)
            {
                this.UpdateAddressParametersBySearchResults(
                    hotelSearch,
                    hotelInfos,
                    similarNames.Any(),
                    searchParameters.HotelAddressParameters);
            }

            var result = new HotelSearchResponseInfo
            {
                RateAccessCodes = availabilityRequestParameters.RateAccessCodes,
                Hotels = hotelInfos,
                ErrorMessages = errorMessages,
                SimilarNamedPlaces = similarNames
            };
            // Missing travelscreen preferences give a null preference type.
            result.TravelScreenPreferenceType = SmartpointSearchService.ConvertTscType(hotelResponse.TravelScreenPreferences?.PreferenceType);
            // Headlines stay null when the response has none.
            result.AdvertisingHeadlines = hotelResponse?.AdvertisingHeadlines?.ToList();

            // Once a request returns hotels, later chunks are dropped. Example: queue A, B, C
            // where A returns hotels and more are available becomes [A with its last response];
            // when A has no more, the queue is cleared and B and C are never sent.
            if (result.Hotels != null && result.Hotels.Any())
            {
                if (hotelResponse.AdditionalResultsAvailable)
                {
                    result.NextResultReferenceInfo = new NextResultReferenceInfo
                    {
                        ProviderCode = searchParameters.GdsProvider
                    };
                    availabilityRequestParameters.LastResponse = hotelResponse;
                    this.requestParametersQueue = new Queue<HotelAvailabilityRequestParameters>(new[] { availabilityRequestParameters });
                }
                else
                {
                    this.requestParametersQueue.Clear();
                }
            }
            else
            {
                // With no hotels, similar named places end the search so the caller can pick one;
                // otherwise remaining chunks produce a next reference. Example: A returns nothing,
                // so the queue still holds B and C and a reference is returned.
                if (result.SimilarNamedPlaces != null && result.SimilarNamedPlaces.Any())
                {
                    this.requestParametersQueue.Clear();
                }
                else
                {
                    if (this.requestParametersQueue.Any())
                    {
                        result.NextResultReferenceInfo = new NextResultReferenceInfo
                        {
                            ProviderCode = searchParameters.GdsProvider
                        };
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Method updates HotelAddressParameters, to provide correct similar named places search results
        /// </summary>
        /// <param name="hotelSearch">Original hotels search object</param>
        /// <param name="hotelsList">Hotels list</param>
        /// <param name="hasSimilarNames">Flag indicating, if similar named places exists</param>
        /// <param name="addressParameters">HotelAddressParameters</param>
        private void UpdateAddressParametersBySearchResults(
            HotelSearch hotelSearch,
            List<HotelInfo> hotelsList,
            bool hasSimilarNames,
            IAddressParameters addressParameters)
        {
            // Nothing is updated when the caller supplied no address parameters.
            if (addressParameters == null)
            {
                return;
            }

            // The city is taken from the nearest cluster of hotels; the result is null when no
            // hotel has both a city code and a distance.
            ContactInfo cityContact = this.GetTheMostCommonContact(hotelsList);
            // City and state are overwritten only when the location service reports a reference
            // point; a null service counts as none.
            if (this.locationDescriptionService?.HasReferencePoint ?? false)
            {
                string cityName = cityContact?.CityName;
                if (!string.IsNullOrEmpty(cityName))
                {
                    addressParameters.City = cityName;
                }

                string stateCode = cityContact?.StateCode;
                if (!string.IsNullOrEmpty(stateCode))
                {
                    addressParameters.State = stateCode;
                }
            }

            // Without a search location the hotel city becomes the location code; with a location
            // and a coordinate reference point, the location name upper-cased becomes the
            // reference point shown to the user.
            if (hotelSearch.Location == null)
            {
                this.SetSearchCoordinatesBasedOnHotelCity(cityContact?.CityCode, addressParameters);
            }
            else if (!string.IsNullOrWhiteSpace(hotelSearch.ReferencePoint) &&
                     Regex.IsMatch(hotelSearch.ReferencePoint, SmartpointSearchService.CoordinatesPattern))
            {
                addressParameters.ReferencePoint = hotelSearch.Location.Name?.ToUpper();
            }

            // Similar-names mode is entered only when nothing was found.
            if (hotelsList.Count == 0)
            {
                // The XOR binds tighter than the OR, so this is true when similar names exist or
                // exactly one of address line and reference point is filled. Example: address line
                // only gives true; both filled with no similar names gives false.
                if (hasSimilarNames || !string.IsNullOrWhiteSpace(addressParameters.AddressLine) ^ !string.IsNullOrWhiteSpace(addressParameters.ReferencePoint))
                {
                    var referencePoint = addressParameters.ReferencePoint;
                    var cityName = addressParameters.City;
                    var addressPlaceName = addressParameters.SearchLocationCode;

                    // The name searched for similar places is the reference point first, then the
                    // city, then the location code.
                    if (!string.IsNullOrEmpty(referencePoint))
                    {
                        addressParameters.SimilarPlacesName = referencePoint;
                    }
                    else if (!string.IsNullOrEmpty(cityName))
                    {
                        addressParameters.SimilarPlacesName = cityName;
                    }
                    else
                    {
                        addressParameters.SimilarPlacesName = addressPlaceName;
                    }

                    addressParameters.IsSimilarNamesSearch = true;
                }
            }
        }

        /// <summary>
        /// Method check results location distance to specified coordinates
        /// and find the most repeated contact info within this distance
        /// </summary>
        /// <param name="hotels">Hotels information</param>
        /// <returns><see cref="ContactInfo"/></returns>
        private ContactInfo GetTheMostCommonContact(List<HotelInfo> hotels)
        {
            // Hotels without a city code, or without a location or distance, are ignored; a null
            // distance fails the comparison and is excluded.
            var hotelsWithDefinedLocation = hotels.Where(x => x.Contact?.CityCode != null && x.Location?.Distance >= 0).ToList();
            if (!hotelsWithDefinedLocation.Any())
            {
                return null;
            }

            // The radius grows in 10 km steps until at least one hotel lies within it. Example:
            // distances 23 and 37 fail at 10 and 20, and at 30 only the 23 km hotel is counted.
            var targetDistance = SmartpointSearchService.TheMostPopularCityMaxDistance;
            while (hotelsWithDefinedLocation.All(x => x.Location.Distance > targetDistance))
            {
                targetDistance += SmartpointSearchService.TheMostPopularCityMaxDistance;
            }

            // The city code with the most hotels inside the radius wins; on a tie the stable
            // descending sort keeps the group seen first, which follows the hotels' list order.
            // Example: cities X, Y, X within 10 km give X.
            return hotelsWithDefinedLocation
                .Where(x => x.Location.Distance <= targetDistance)
                .GroupBy(x => x.Contact?.CityCode)
                .Select(x => new
                {
                    x.First().Contact,
                    Count = x.Count()
                })
                .OrderByDescending(x => x.Count)
                .FirstOrDefault()?.Contact;
        }

        /// <summary>
        /// Method sets proper SearchLocationCode in AddressParameters
        /// </summary>
        /// <param name="cityCode">Hotel's locatio city code</param>
        /// <param name="addressParameters">HotelAddressParameters</param>
        private void SetSearchCoordinatesBasedOnHotelCity(string cityCode, IAddressParameters addressParameters)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "SetSearchCoordinatesBasedOnHotelCity");
            // Returns early when there is no city code, when the location service is null or has a
            // reference point (null counts as having one here), or when an address line is
            // present.
            if (string.IsNullOrEmpty(cityCode)
                || (this.locationDescriptionService?.HasReferencePoint ?? true)
                || !string.IsNullOrEmpty(addressParameters.AddressLine))
            {
                return;
            }

            // Existing accurate coordinates are kept; otherwise the service gets the city's
            // coordinates from its IATA location.
            if (!this.locationDescriptionService.HasAccurateSearchCoordinates)
            {
                var cityLocation = new IataLocation(cityCode, LocationType.City);
                this.locationDescriptionService.SearchCoordinates = new GeoCoordinates(cityLocation.Latitude, cityLocation.Longitude);
            }

            // The location code is set whether or not the coordinates were replaced.
            addressParameters.SearchLocationCode = cityCode;
        }

        /// <summary>
        /// Builds search parameters for search with known property identifiers
        /// </summary>
        /// <param name="searchParameters">Search parameters <see cref="ISearchParameters"/></param>
        /// <returns>HotelSearchParameters</returns>
        private HotelSearch GetHotelSearchByGeoCoordinates(ISearchParameters searchParameters)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetHotelSearchByGeoCoordinates");
            // HotelAddressParameters is dereferenced below, so it must be non-null on this path.
            var hotelSearch = new HotelSearch();

            if (searchParameters.HotelAddressParameters.IsAddressDefined)
            {
                int segmentNumber;
                // With a defined address the entry is parsed for its other criteria, but its
                // location and address are cleared so that only the coordinates locate the search;
                // the segment number is discarded.
                hotelSearch = this.GetBaseHotelSearchObject(searchParameters.TerminalEntry, out segmentNumber);
                hotelSearch.Location = null;
                hotelSearch.HotelAddress = new HotelAddress();
            }

            // Dates and adult count always come from the parameters, overriding anything parsed
            // from the entry.
            hotelSearch.CheckInDate = searchParameters.CheckinDate;
            hotelSearch.CheckOutDate = searchParameters.CheckoutDate;
            hotelSearch.NumberOfAdults = (byte)searchParameters.NumberOfAdults;

            // Similar-names searches copy the caller's filters onto the search object.
            if (searchParameters.HotelAddressParameters.IsSimilarNamesSearch)
            {
                this.PopulateSimilarNamesSearchParameters(searchParameters, hotelSearch);
            }

            // Six decimals in invariant culture. Example: 51.5 and -0.12 become 51.500000 and
            // -0.120000, giving LAT51.500000LON-0.120000.
            string latitude = searchParameters.GeoCoordinatesForSearch.Latitude.ToString(CoordinateValueFormat, CultureInfo.InvariantCulture);
            string longitude = searchParameters.GeoCoordinatesForSearch.Longitude.ToString(CoordinateValueFormat, CultureInfo.InvariantCulture);

            hotelSearch.ReferencePoint = string.Format(SmartpointSearchService.CoordinatesFormat, latitude, longitude);
            // Location is cleared again so that the reference point alone drives the search.
            hotelSearch.Location = null;
            // Coordinate searches always ignore travelscreen preferences; GetHotelAvailability
            // does not override this on its coordinate path.
            hotelSearch.IgnoreTravelScreenPreferences = true;

            ObjectHelper.TryToSetValue(hotelSearch, IgnoreTextAdsPropertyName, false);

            return hotelSearch;
        }

        /// <summary>
        /// Populates similar names search parameters
        /// </summary>
        /// <param name="searchParameters">The search parameters</param>
        /// <param name="hotelSearch">The search parameters, for concatenation</param>
        private void PopulateSimilarNamesSearchParameters(ISearchParameters searchParameters, HotelSearch hotelSearch)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "PopulateSimilarNamesSearchParameters");
            // Ratings are copied only when rating parameters exist; DistanceParameters below has
            // no such check and must be non-null.
            var ratingParameters = searchParameters.RatingParameters;
            if (ratingParameters != null)
            {
                hotelSearch.AaaMaximumRating = ratingParameters.AaaMaxRating;
                hotelSearch.AaaMinimumRating = ratingParameters.AaaMinRating;
                hotelSearch.AaaPriorityOrder = ratingParameters.AaaPriorityOrder;

                hotelSearch.NtmMinimumRating = ratingParameters.NtmMinRating;
                hotelSearch.NtmMaximumRating = ratingParameters.NtmMaxRating;
                hotelSearch.NtmPriorityOrder = ratingParameters.NtmPriorityOrder;
            }                       

            // A distance filter is built only when a bound is positive; a maximum of int.MaxValue
            // marks the open-ended greater-than-maximum case, and distances are treated as
            // kilometres.
            if (searchParameters.DistanceParameters.MinDistance > 0 || searchParameters.DistanceParameters.MaxDistance > 0)
            {
                hotelSearch.DistanceSearch = new Fenvato.TravelData.DistanceIndication()
                {
                    MinimumDistance = searchParameters.DistanceParameters.MinDistance,
                    MaximumDistance = searchParameters.DistanceParameters.MaxDistance,
                    DistanceGreaterThanMaximumDistance = searchParameters.DistanceParameters.MaxDistance == int.MaxValue,
                    Unit = Fenvato.TravelData.DistanceUnit.Kilometers
                };

                hotelSearch.DistancePriorityOrder = searchParameters.DistanceParameters.DistancePriorityOrder;
            }
            
            // Every collection below is filled only when the search object exposes it, and items
            // are appended to whatever the search already holds.
            if (hotelSearch.HotelNames != null)
            {
                searchParameters.PropertyNamesForSearch?.ForEach(hotelSearch.HotelNames.Add);
            }

            if (hotelSearch.FrequentGuestIdentifiers != null)
            {
                // A frequent guest entry is added only when both the vendor code and the guest
                // number are non-blank.
                var vendor = string.IsNullOrWhiteSpace(searchParameters.FrequentGuest?.Code)
                    ? null
                    : this.clientDataHelper.CreateVendorProxy(searchParameters.FrequentGuest?.Code);

                var number = searchParameters.FrequentGuest?.Number;
                if (vendor != null && !string.IsNullOrWhiteSpace(number))
                {
                    var fg = new FrequentHotelGuest() { Vendor = vendor, GuestNumber = number };

                    hotelSearch.FrequentGuestIdentifiers?.Add(fg);
                }
            }

            if (hotelSearch.Chains != null)
            {
                // Each chain code is turned into a vendor proxy by the client data helper before
                // being added.
                searchParameters.ChainCodesForSearch?.ForEach(c => hotelSearch.Chains.Add(this.clientDataHelper.CreateVendorProxy(c)));
            }

            if (hotelSearch.PropertyTypes != null)
            {
                // Values are converted by enum name with Enum.Parse, so a name missing from the
                // target enum throws ArgumentException and aborts the search.
                searchParameters.PropertyTypeParameters?.PropertyTypes?.ForEach(pt => hotelSearch.PropertyTypes.Add((HotelPropertyType)Enum.Parse(typeof(HotelPropertyType), pt.ToString())));
                // The priority order is read only when PropertyTypeParameters is present.
                if (searchParameters.PropertyTypeParameters != null)
                {
                    hotelSearch.PropertyTypePriorityOrder = searchParameters.PropertyTypeParameters.PropertyTypesPriorityOrder;
                }
            }

            if (hotelSearch.RoomTypes != null)
            {
                // Room types use the same name-based conversion and throw on an unknown name.
                searchParameters.RoomTypesForSearch?.ForEach(pt => hotelSearch.RoomTypes.Add((HotelRoomType)Enum.Parse(typeof(HotelRoomType), pt.ToString())));
            }

            if (hotelSearch.TransportationOptions != null)
            {
                // Transportation options use the same name-based conversion; the priority order is
                // read only when the parameters exist.
                searchParameters.TransportationParameters?.TransportationOptions?.ForEach(pt => hotelSearch.TransportationOptions.Add((HotelTransportation)Enum.Parse(typeof(HotelTransportation), pt.ToString())));
                if (searchParameters.TransportationParameters != null)
                {
                    hotelSearch.TransportationTypePriorityOrder = searchParameters.TransportationParameters.TransportationPriorityOrder;
                }
            }

            if (hotelSearch.Amenities != null)
            {
                // Amenities use TryParse, so an unrecognised code is skipped instead of throwing.
                searchParameters.AmenityParameters?.HotelAmenities?.ForEach(code =>
                {
                    HotelAmenity parsedCode;
                    if (Enum.TryParse(code, out parsedCode))
                    {
                        hotelSearch.Amenities.Add(parsedCode);
                    }
                });
                if (searchParameters.AmenityParameters != null)
                {
                    hotelSearch.AmenityPriorityOrder = searchParameters.AmenityParameters.AmenitiesPriorityOrder;
                }
            }
        }

        /// <summary>
        /// Method performs search, setups rotating pages system, handles most of errors
        /// </summary>
        /// <param name="hotelSearch">Hotel search</param>
        /// <param name="hotelAvailabilityRequestParameters">Hotel request search parameters</param>
        /// <returns>HotelResponse</returns>
        private IHotelResponse GetSearchResult(
            HotelSearch hotelSearch,
            HotelAvailabilityRequestParameters hotelAvailabilityRequestParameters)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetSearchResult");

            IHotelResponse result = null;

            // The same search object is reused for every chunk, so codes and categories are
            // cleared first; without that, codes from the previous chunk would accumulate.
            hotelSearch.MultiLevelRateAccessCodes.Clear();
            foreach (var racCode in hotelAvailabilityRequestParameters.RateAccessCodes)
            {
                hotelSearch.MultiLevelRateAccessCodes.Add(racCode);
            }

            hotelSearch.RateCategories.Clear();
            foreach (var category in hotelAvailabilityRequestParameters.RateCategories)
            {
                hotelSearch.RateCategories.Add(category);
            }

            Exception cachedException = null;
            try
            {
                // A request with a last response asks for its next page; otherwise a first-page
                // availability request is sent.
                result = hotelAvailabilityRequestParameters.LastResponse == null
                    ? this.desktopFactory.GetHotelAvailability(hotelSearch)
                    : this.desktopFactory.GetAdditionalHotelAvailability(hotelSearch, hotelAvailabilityRequestParameters.LastResponse);
            }
            catch (DesktopInvalidXmlOrVersionException dixve)
            {
                this.loggingService.LogError(dixve, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetSearchResult");
                cachedException = dixve;
            }

            // A null result, whether from the caught exception or from the factory, becomes the
            // general availability error.
            if (result == null)
            {
                throw new SmartpointClientException(GeneralHotelAvailabilityErrorMessage, cachedException);
            }

            var eMsg = string.Empty;
            // Throws the postal-code travelscreen error only when the first error message is
            // exactly an empty string, no properties or places came back, preferences were not
            // ignored and a postal code was given; an empty error list does not match.
            if (result.ErrorMessages.FirstOrDefault() == eMsg &&
                result.Properties.Count == 0 &&
                result.Places.Count == 0 &&
                !hotelSearch.IgnoreTravelScreenPreferences && !string.IsNullOrEmpty(hotelSearch.HotelAddress?.PostalCode))
            {
                throw new SmartpointClientException(TravelScreenNotAllowedSearchErrorMessage, true);
            }

            return result;
        }

        /// <summary>
        /// Method returns list of similar name places
        /// </summary>
        /// <param name="hotelSearch">Hotel search</param>
        /// <param name="hotelResponse">Hotel response</param>
        /// <returns>List PlaceInfo</returns>
        private List<PlaceInfo> GetSimilarNames(HotelSearch hotelSearch, IHotelResponse hotelResponse)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetSimilarNames");

            // Each place from the response becomes a PlaceInfo with its location code and state
            // when the location exists.
            var places = hotelResponse.Places.Select(t => new PlaceInfo
            {
                Name = t.Name,
                Code = t.Location?.Code,
                State = t.Location?.StateCode
            }).ToList();

            bool hasNoReferencePoint = string.IsNullOrEmpty(hotelSearch.ReferencePoint),
                hasNoProperties = !hotelResponse.Properties.Any(),
                hasErrors = hotelResponse.ErrorMessages.Any();

            // Fallback: when the response has no places, properties or reference point but has
            // errors, a city that the client data helper cannot map to a city code is offered as a
            // similar place. Example: an unresolved city name becomes a place whose Code is that
            // name.
            if (!places.Any() && hasNoReferencePoint && hasNoProperties && hasErrors)
            {
                var city = hotelSearch.HotelAddress?.City;

                if (!string.IsNullOrWhiteSpace(city) && string.IsNullOrEmpty(this.clientDataHelper.CreateLocation(city, LocationType.Unknown).CityCode))
                {
                    places.Add(new PlaceInfo { Code = city });
                }
            }

            return places;
        }

        /// <summary>
        /// Parses terminal entry and if it is HOC - then PropertyCode should be provided
        /// </summary>
        /// <param name="terminalEntry">Terminal entry string</param>
        /// <returns>Base HotelSearch</returns>
        private HotelSearch GetBaseHotelSearchObject(string terminalEntry, out int segmentNumber)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetBaseHotelSearchObject");

            // Stays 0 unless an HOA entry with a segment is parsed.
            segmentNumber = 0;

            HotelSearch hotelSearch;

            // HOC entries are checked first, then HOA entries tied to a segment, and any other
            // entry goes through the plain conversion.
            if (terminalEntry.StartsWith("HOC"))
            {
                hotelSearch = this.ProcessHocHotelSearch(terminalEntry);
            }
            else if (!this.ParseSegment(terminalEntry, out hotelSearch, ref segmentNumber))
            {
                try
                {
                    hotelSearch = this.convFactory.GetHotelAvailabilitySearch(terminalEntry);
                }
                catch (Exception ex)
                {
                    this.loggingService.LogError(ex, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetBaseHotelSearchObject");
                    throw;
                }
            }
            return hotelSearch;
        }

        /// <summary>
        /// Parses HOC terminal entry into search
        /// </summary>
        /// <param name="terminalEntry">Terminal entry</param>
        /// <returns>Base HotelSearch object</returns>
        private HotelSearch ProcessHocHotelSearch(string terminalEntry)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ProcessHocHotelSearch");
            HotelSearch hotelSearch;
            try
            {
                hotelSearch = this.convFactory.GetHotelAvailabilitySearch(terminalEntry);
            }
            catch (Exception ex)
            {
                this.loggingService.LogError(ex, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ProcessHocHotelSearch");
                throw;
            }

            // A HOC entry must name a property; otherwise the invalid property number error is
            // thrown.
            if (string.IsNullOrWhiteSpace(PropertyIdentifierHelper.GetPropertyIdentifier(hotelSearch)))
            {
                throw new InvalidCrypticEntryException(InvalidPropertyNumberErrorMessage);
            }

            // Address, reference point and location are cleared so that the property identifier
            // alone drives the search; this also keeps the default origin city from being applied
            // later.
            hotelSearch.HotelAddress = new HotelAddress();
            hotelSearch.ReferencePoint = null;
            hotelSearch.Location = null;

            return hotelSearch;
        }

        /// <summary>
        /// Gets modified search location according to entry
        /// </summary>
        /// <param name="originaLocation">Original search location</param>
        /// <param name="terminalEntry">Terminal entry</param>
        /// <returns>When changed - IataLocation, otherwise - null</returns>
        private IataLocation GetModifiedSearchLocation(IataLocation originaLocation, string terminalEntry)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetModifiedSearchLocation");

            // A null or empty entry means no change.
            if (string.IsNullOrEmpty(terminalEntry))
            {
                return null;
            }

            IataLocation modifiedLocation = null;

            // /L-C switches to the city form of the original location's city code; /L-A switches a
            // non-airport location to the airport form. When both appear, the airport check runs
            // last and wins.
            if (terminalEntry.Contains("/L-C") && originaLocation != null)
            {
                modifiedLocation = new IataLocation(originaLocation.CityCode, LocationType.City);
            }

            if (terminalEntry.Contains("/L-A") && originaLocation != null && !originaLocation.IsAirport)
            {
                modifiedLocation = new IataLocation(originaLocation.Code, LocationType.Airport);
            }

            // A location whose name comes back empty is treated as no change, so the parsed
            // location is kept.
            if (string.IsNullOrEmpty(modifiedLocation?.Name))
            {
                return null;
            }

            return modifiedLocation;
        }

        /// <summary>
        /// Tries to parse terminal entry
        /// </summary>
        /// <param name="terminalEntry">Terminal entry string</param>
        /// <param name="hotelSearch">HotelSearchParameters <see cref="HotelSearch"/></param>
        /// <param name="segmentNumber">Segment number</param>
        /// <returns>A value indicating whether segment contains in terminal entry value</returns>
        private bool ParseSegment(string terminalEntry, out HotelSearch hotelSearch, ref int segmentNumber)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "ParseSegment");

            hotelSearch = null;

            // The entry must match the supported HOA pattern with both segment groups; the nights
            // pattern is matched against the full entry.
            var matchHoa = CommandRegularExpressions.SupportedHoaSearchCommand.Match(terminalEntry);
            var groupSegmentPlus = matchHoa.Groups["segmentPlus"];
            var groupSegment = matchHoa.Groups["segment"];
            var matchNights = CommandRegularExpressions.NightsNumber.Match(terminalEntry);

            if (!matchHoa.Success || !groupSegmentPlus.Success || !groupSegment.Success)
            {
                return false;
            }

            // Only the main part of the entry is kept, and the nights text is removed from it so
            // the converter does not read it as part of the search.
            terminalEntry = matchHoa.Groups["main"].Value;

            int? nightsNumber = matchNights.Success ? int.Parse(matchNights.Groups[1].Value) : (int?)null;

            if (matchNights.Success)
            {
                terminalEntry = terminalEntry.Replace(matchNights.Value, string.Empty);
            }

            // Conversion errors here propagate without the logging that the plain conversion path
            // applies.
            hotelSearch = this.convFactory.GetHotelAvailabilitySearch(terminalEntry);

            // If the segment text is not a number, false is returned and the caller converts the
            // whole entry again.
            if (int.TryParse(groupSegment.Value, out segmentNumber))
            {
                this.FillHotelSearchBySegment(hotelSearch, segmentNumber, nightsNumber);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills hotel search's check-in and check-out dates, destination and number of nights
        /// from air segment
        /// </summary>
        /// <param name="hotelSearch">Hotel search object <see cref="HotelSearch"/></param>
        /// <param name="segmentNumber">Segment number</param>
        /// <param name="nightsNumber">Number of nights</param>
        private void FillHotelSearchBySegment(HotelSearch hotelSearch, int segmentNumber, int? nightsNumber)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "FillHotelSearchBySegment");

            // The booking file is refreshed before it is read so that segment numbers reflect its
            // current content.
            this.smartpointBookingService.RefreshBookingFile();
            var bookingFile = this.desktopFactory.RetrieveCurrentBookingFile();
            var airSegment = this.GetSearchAirSegment(segmentNumber, bookingFile.Segments);

            // An explicit night count overrides the entry's dates. Example: an arrival at 14:30 on
            // day D with 3 nights gives check-in D 14:30 and check-out D+3 14:30, because
            // EndDateTime keeps its time of day.
            if (nightsNumber.HasValue)
            {
                hotelSearch.CheckInDate = airSegment.EndDateTime;
                hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(nightsNumber.Value);
            }
            else
            {
                // Without a night count, only missing dates are filled: check-in from the arrival
                // and check-out one day later.
                if (hotelSearch.CheckInDate == DateTime.MinValue)
                {
                    hotelSearch.CheckInDate = airSegment.EndDateTime;
                }

                if (hotelSearch.CheckOutDate == DateTime.MinValue)
                {
                    hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(1);
                }
            }

            var destination = airSegment.Destination?.Code;

            // The segment destination becomes the location only when the entry gave no location
            // code, city or country.
            if (!string.IsNullOrWhiteSpace(destination) &&
                string.IsNullOrWhiteSpace(hotelSearch.Location?.Code) &&
                string.IsNullOrWhiteSpace(hotelSearch.HotelAddress?.City) &&
                string.IsNullOrWhiteSpace(hotelSearch.HotelAddress?.CountryCode))
            {
                hotelSearch.Location = new IataLocation(destination, LocationType.Unknown);
            }
        }

        /// <summary>
        /// Gets the search air segment by number
        /// </summary>
        /// <param name="segmentNumber">The segment number</param>
        /// <param name="segments">The segments of booking file</param>
        /// <returns>Air segment</returns>
        private AirSegment GetSearchAirSegment(int segmentNumber, ReadOnlyCollection<Segment> segments)
        {
            this.loggingService.LogInfo(null, null, "C:\\AzureAgent\\_work\\193\\s\\Source\\Fenvato.SmartpointClient\\Services\\SmartpointSearchService.cs", "GetSearchAirSegment");

            // A booking with no segments at all has no itinerary to search from.
            if (segments.Count == 0)
            {
                throw new SmartpointClientException(NoItineraryPresentMessage, true);
            }

            var searchableSegments = segments.OfType<AirSegment>().ToList();
            var carSegments = segments.OfType<CarRentalSegment>().ToList();

            // Picks the highest-numbered air segment at or before the requested number. Example:
            // air segments 1 and 2 with a hotel at 3, requesting 3, give air segment 2.
            var selectedSegment = searchableSegments
                .OrderByDescending(s => s.SegmentNumber)
                .FirstOrDefault(s => s.SegmentNumber <= segmentNumber);

            // With air segments but no car segments, the requested number must exist, and a
            // non-air segment there with no air segment before it has no itinerary. Example: a
            // hotel at 1 and air segments 2 and 3, requesting 1, gives NO ITINERARY PRESENT.
            if (carSegments.Count == 0 && searchableSegments.Count > 0)
            {
                var anySegment = segments.FirstOrDefault(s => s.SegmentNumber == segmentNumber);
                if (anySegment == null)
                {
                    throw new SmartpointClientException(SmartpointSearchService.CheckSegmentNumberMessage, true);
                }

                if (anySegment.SegmentType != SegmentType.Air && selectedSegment == null)
                {
                    throw new SmartpointClientException(NoItineraryPresentMessage, true);
                }
            }

            var firstSegment = searchableSegments.OrderBy(s => s.SegmentNumber).FirstOrDefault();
            var item = carSegments.FirstOrDefault(s => s.SegmentNumber == segmentNumber);

            // With no air segment at or before the number, the number must be a car segment, and
            // the first air segment is then used. Example: a car at 1 and air at 2, requesting 1,
            // gives air segment 2; with no air segment, NEED ITINERARY is thrown.
            if (selectedSegment == null)
            {
                if (item == null)
                {
                    throw new SmartpointClientException(CheckSegmentNumberMessage, true);
                }

                if (firstSegment == null)
                {
                    throw new SmartpointClientException(SmartpointSearchService.NeedItineraryMessage, true);
                }

                selectedSegment = firstSegment;
            }

            return selectedSegment;
        }

        /// <summary>
        /// Determines whether hotel address is empty
        /// </summary>
        /// <param name="address">Hotel address</param>
        /// <returns>true if hotel address is empty</returns>
        private static bool IsHotelAddressEmpty(HotelAddress address)
        {
            // A null address counts as empty, as does one whose city, country, postal code, state
            // and street are all null or empty.
            if (address == null)
            {
                return true;
            }

            return string.IsNullOrEmpty(address.City) &&
                   string.IsNullOrEmpty(address.CountryCode) &&
                   string.IsNullOrEmpty(address.PostalCode) &&
                   string.IsNullOrEmpty(address.State) &&
                   string.IsNullOrEmpty(address.Street);
        }

        /// <summary>
        /// Converts TravelScreenPreferenceType into TravelScreenPreferencesType
        /// </summary>
        /// <param name="type">Input tsc type (nullable)</param>
        /// <returns>TravelScreenPreferencesType</returns>
        private static TravelScreenPreferencesType? ConvertTscType(TravelScreenPreferenceType? type)
        {
            // A null type maps to null; any value not listed below falls back to None.
            if (!type.HasValue)
            {
                return null;
            }

            switch (type)
            {
                case TravelScreenPreferenceType.Automatic:
                    return TravelScreenPreferencesType.Automatic;
                case TravelScreenPreferenceType.Full:
                    return TravelScreenPreferencesType.Full;
                case TravelScreenPreferenceType.HardStop:
                    return TravelScreenPreferencesType.HardStop;
                case TravelScreenPreferenceType.None:
                    return TravelScreenPreferencesType.None;
                default:
                    return TravelScreenPreferencesType.None;
            }
        }

        #endregion
    }
}
