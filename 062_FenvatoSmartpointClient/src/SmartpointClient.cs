/*
 * Serves as the single client the rest of the app calls for hotel search, booking, trip quotes,
 * user settings and reference data, and most of its methods just log the call and hand it to one
 * of the injected SDK, search, booking or GWS services or the references provider. Trip quote
 * changes reported by the SDK service are re-raised as this object's own TripQuoteChanged event,
 * wired up in the constructor. A few methods add their own logic: search screens out same-day
 * stays and trims error lists, not-signed-on desktop errors become SmartpointClientException, and
 * booking preferences load only when the agency has a preference type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers;
using Fenvato.SmartpointClient.Services.Interfaces;
using DesktopUserNotSignedOnException = Fenvato.TravelData.DesktopUserNotSignedOnException;

namespace Fenvato.SmartpointClient
{
    public class SmartpointClient : IFenvatoClient, ISearchParametersService, IReferencesProvider
    {
        /// <summary>
        /// Returned as the only error message when checkin and checkout fall on the same day,
        /// without calling the search service.
        /// </summary>
        private const string TheSameCheckinCheckoutDateError = "Stay night should be between 1-99";
        /// <summary>
        /// Message of the SmartpointClientException thrown by GetUserSettings and
        /// ParseTerminalEntry when the desktop reports that no user is signed on.
        /// </summary>
        private const string UserNotSignedMessage = "COULD NOT RETRIEVE DATA FROM ELSAVAN DESKTOP. THE USER IS NOT SIGNED ON.";
        /// <summary>
        /// Marker text: when any search error contains it, every error message that does not
        /// contain it is dropped.
        /// </summary>
        private const string NoPropertyFoundForSpecifiedCriteriaMessage = "NO PROPERTIES FOUND MEETING SPECIFIED CRITERIA";

        private readonly IGwsService gwsService;
        private readonly ISmartpointSdkService smartpointSdkService;
        private readonly ISmartpointSearchService smartpointSearchService;
        private readonly ISmartpointBookingService smartpointBookingService;
        private readonly ILoggingService loggingService;
        private readonly IDesktopFactory desktopFactory;
        private readonly IReferencesProvider referencesProvider;

        public SmartpointClient(IGwsService gwsService, ISmartpointSdkService smartpointSdkService, ISmartpointSearchService smartpointSearchService, ISmartpointBookingService smartpointBookingService, IDesktopFactory desktopFactory, IReferencesProvider referencesProvider, ILoggingService loggingService)
        {
            this.gwsService = gwsService;
            this.smartpointSdkService = smartpointSdkService;
            this.smartpointSearchService = smartpointSearchService;
            this.smartpointBookingService = smartpointBookingService;
            this.loggingService = loggingService;
            this.desktopFactory = desktopFactory;
            this.referencesProvider = referencesProvider;
            // The lambda forwards only the args, so subscribers to this client's event see this
            // client as the sender rather than the SDK service.
            this.smartpointSdkService.TripQuoteChanged += (sender, args) => OnTripQuoteChanged(args);
        }

        public IHotelSearchResponseInfo SearchHotels(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference = null)
        {
            loggingService.LogInfo();

            // Only the date parts are compared, so a checkin at 10:00 and a checkout at 18:00 on
            // the same day count as a zero-night stay; the empty lists returned here are non-null,
            // so callers can iterate them safely.
            if (searchParameters.CheckinDate.Date == searchParameters.CheckoutDate.Date)
            {
                loggingService.LogInfo("CheckinDate equals CheckoutDate");
                return new HotelSearchResponseInfo() { NextResultReferenceInfo = null, Hotels = new List<HotelInfo>(), SimilarNamedPlaces = new List<PlaceInfo>(), ErrorMessages = new List<string>() { TheSameCheckinCheckoutDateError } };
            }

            var hotelSearchResponseInfo = smartpointSearchService.GetHotelAvailability(searchParameters, nextResultsReference);
            // Relies on the search service returning a non-null ErrorMessages list. The list is
            // trimmed in place, so errors ["TIMEOUT", "NO PROPERTIES FOUND MEETING SPECIFIED
            // CRITERIA"] end up as just the second entry.
            if (hotelSearchResponseInfo.ErrorMessages.Any(m => m.Contains(NoPropertyFoundForSpecifiedCriteriaMessage)))
            {
                hotelSearchResponseInfo.ErrorMessages.RemoveAll(m => !m.Contains(NoPropertyFoundForSpecifiedCriteriaMessage));
            }

            return hotelSearchResponseInfo;
        }

        public IBookingResult BookProperty(IBookingInfo bookingInfo)
        {
            loggingService.LogInfo();

            return smartpointBookingService.BookProperty(bookingInfo);
        }

        public void Initialize()
        {
            loggingService.LogInfo();
            smartpointSdkService.Initialize();
        }

        public async Task<IAddingToTripQuoteResult> AddToTripQuote(ISearchParameters searchParameters, IHotelIdentifier hotelIdentifier, RateInfo rateInfo)
        {
            loggingService.LogInfo();
            return await smartpointSdkService.AddToTripQuote(searchParameters, hotelIdentifier, rateInfo);
        }

        /// <summary>
        /// Raised through OnTripQuoteChanged whenever the SDK service reports a trip quote change.
        /// </summary>
        public event TripQuoteChangedEvent TripQuoteChanged;

        public IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false)
        {
            loggingService.LogInfo($"is lightweight: {lightweight}");
            return smartpointSdkService.GetTripQuotes(lightweight);
        }
        
        public void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes)
        {
            loggingService.LogInfo();
            smartpointSdkService.RemoveFromTripQuote(tripQuotes);
        }

        public List<IClientFile> GetClientFiles()
        {
            loggingService.LogInfo();
            return smartpointSdkService.GetClientFiles();
        }

        public IPnrDetails GetPnrDetails()
        {
            loggingService.LogInfo();
            return smartpointSdkService.GetPnrDetails();
        }

        public IUserSettings GetUserSettings()
        {
            loggingService.LogInfo();

            try
            {
                return smartpointSdkService.GetUserSettings();
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                loggingService.LogError(ex);
                throw new SmartpointClientException(UserNotSignedMessage);
            }
        }

        public ISearchParameters ParseTerminalEntry(string terminalEntry)
        {
            loggingService.LogInfo();

            try
            {
                // The context is disposed when the using block ends, whether it returns or throws,
                // so it is already disposed before the catch below logs the error.
                using (new ProfileSensitiveContext(desktopFactory, loggingService))
                {
                    return smartpointSearchService.ParseTerminalEntry(terminalEntry);
                }
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                loggingService.LogError(ex);
                throw new SmartpointClientException(UserNotSignedMessage);
            }
        }

        public void UpdateParameters(ISearchParameters parameters, string terminalEntry)
        {
            loggingService.LogInfo();
            throw new System.NotSupportedException();
        }

        public IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode)
        {
            loggingService.LogInfo($"Hotel: {hotelIdentifier}; Location code: {locationCode}");

            // Unlike ParseTerminalEntry, no not-signed-on translation is done here, so desktop
            // exceptions reach the caller as they are.
            using (new ProfileSensitiveContext(desktopFactory, loggingService))
            {
                var agencyPreferences = gwsService.GetAvailablePreferencesType();
                // When the agency has no preference type, nothing is fetched from GWS and the
                // method falls through to return null after the context is disposed.
                if (agencyPreferences != TravelScreenPreferencesType.None)
                {
                    var bookingPreferences = gwsService.GetBookingPreferences(hotelIdentifier, locationCode);

                    if (bookingPreferences?.CreditCard != null)
                    {
                        // The masking flag is set only when a card is present; otherwise it keeps
                        // whatever value the GWS service gave the preferences object.
                        bookingPreferences.CreditCardShouldBeMasked = smartpointSdkService.ShouldCreditCardBeMasked(bookingPreferences.CreditCard.CardNumber, agencyPreferences);
                    }

                    return bookingPreferences;
                }
            }

            return null;
        }

        public IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(IHotelIdentifier hotelIdentifier, System.DateTime checkinDate, System.DateTime checkoutDate)
        {
            loggingService.LogInfo();
            return smartpointSdkService.GetBookingOptionalFieldsSettings(hotelIdentifier, checkinDate, checkoutDate);
        }

        public async Task<RateInfo> LoadRateRules(IHotelIdentifier hotelIdentifier, RateInfo rateInfo, ISearchParameters searchParameters, CancellationToken token)
        {
            loggingService.LogInfo();
            // The currency list from the references provider is passed along so the GWS service
            // can work with rate currencies.
            return await gwsService.LoadRateRules(hotelIdentifier, rateInfo, searchParameters, Currencies, token);
        }

        /// <summary>
        /// Both properties read through to the references provider on every access, with no caching
        /// here.
        /// </summary>
        public List<CurrencyInfo> Currencies => referencesProvider.Currencies;
        public Dictionary<string, List<HotelBrandInfo>> Brands => referencesProvider.Brands;

        public List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location)
        {
            loggingService.LogInfo();
            return smartpointSdkService.GetReviewsTripAdvisorByLocation(location);
        }

        public IHotelSearchResponseInfo SearchHotelsByCoordinate(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference = null)
        {
            loggingService.LogInfo();

            // Coordinate search takes the same path as a normal search, including the same-day
            // check and error trimming, so the call is logged twice.
            return SearchHotels(searchParameters, nextResultsReference);
        }

        public List<string> GetHotelDescription(string hotelIdentifier, string hotelDescriptionKeyword, System.DateTime checkInDate)
        {
            loggingService.LogInfo();
            return smartpointSdkService.GetHotelDescription(hotelIdentifier, hotelDescriptionKeyword, checkInDate);
        }

        public bool ValidateParameters(string terminalEntry, out string validationMessage)
        {
            loggingService.LogInfo();
            // The validation message comes back untouched from the search service.
            return smartpointSearchService.ValidateSearchTerminalEntry(terminalEntry, out validationMessage);
        }

        public ReadOnlyCollection<string> GetHotelAdvertisementDetails(string command)
        {
            loggingService.LogInfo();
            // The command is passed to the SDK terminal as given, and its reply collection is
            // returned unchanged.
            return smartpointSdkService.SendTerminalCommand(command);
        }

        /// <summary>
        /// Virtual so a subclass can change how changes are raised; the null-conditional call skips
        /// raising when nothing is subscribed.
        /// </summary>
        protected virtual void OnTripQuoteChanged(TripQuoteChangedArgs args)
        {
            loggingService.LogInfo();
            TripQuoteChanged?.Invoke(this, args);
        }
    }
}
