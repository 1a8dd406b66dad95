/*
 * Adapts a terminal client to the hotel provider interface: nearly every member forwards to the
 * injected client with the same arguments, at times dropping ones the client takes no part in,
 * such as the cancellation token of the two searches. The provider keeps no data of its own, so
 * currencies, brands and user settings are read live from the client on each access. Trip quote
 * changes raised by the client are raised again with this provider as sender, and TripAdvisor
 * reviews still come from the terminal client even though TripAdvisor location data does not.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.Interfaces;
using Fenvato.DataServices.TripAdvisor;

namespace Fenvato.DataServices.Hub.Providers
{
    /// <inheritdoc cref="IGallaDorvider"/>
    /// <remarks>Every call goes to the terminal client; TripAdvisor location data, which the
    /// terminal does not give, comes from the TripAdvisor client.</remarks>
    public class GallaDorvider : IGallaDorvider
    {
        /// <summary>
        /// The terminal's availability entry takes at most 8 rate access codes.
        /// </summary>
        private const int TerminalMaxRateAccessCodes = 8;

        /// <summary>
        /// Shared by every member; replacing it means all calls, including the trip quote event,
        /// follow the new client.
        /// </summary>
        private readonly IFenvatoClient client;
        private readonly ITripAdvisorProvider tripAdvisorProvider;

        public GallaDorvider(IFenvatoClient client)
        {
            this.client = client;
            // Built here rather than injected, so the constructor gives no way to swap it.
            this.tripAdvisorProvider = new TripAdvisorClient();
            // Subscribed once per provider and never removed here; the sender becomes this
            // provider while the arguments pass through unchanged, and with no subscribers nothing
            // is raised.
            this.client.TripQuoteChanged += (sender, args) => TripQuoteChanged?.Invoke(this, args);
        }

        public event TripQuoteChangedEvent TripQuoteChanged;

        /// <summary>
        /// Fixed for this provider whatever client it wraps.
        /// </summary>
        public ProviderType ProviderType => ProviderType.Smartpoint;

        /// <summary>
        /// Reports the terminal's limit of 8 to callers sizing their lists of rate access codes.
        /// </summary>
        public int MaxRateAccessCodesCount => TerminalMaxRateAccessCodes;

        public List<CurrencyInfo> Currencies => client.Currencies;

        public Dictionary<string, List<HotelBrandInfo>> Brands => client.Brands;

        /// <summary>
        /// The signed-on agency's IATA number, when it has one.
        /// </summary>
        public List<string> IataNumbers
        {
            get
            {
                var list = new List<string>();
                // Null user settings or a blank IATA number leave the list empty; it never holds
                // more than one entry and is a new list on every read.
                var travelAgentIata = client.GetUserSettings()?.TravelAgentIata;
                if (!string.IsNullOrWhiteSpace(travelAgentIata))
                {
                    list.Add(travelAgentIata);
                }

                return list;
            }
        }

        /// <summary>
        /// The token is not passed on, so cancelling does not stop a search already sent.
        /// </summary>
        public IHotelSearchResponseInfo SearchHotels(ISearchParameters searchParameters, INextResultReferenceInfo nextResultReferenceInfo, CancellationToken token) =>
            client.SearchHotels(searchParameters, nextResultReferenceInfo);

        /// <summary>
        /// As with SearchHotels, the token stays here.
        /// </summary>
        public IHotelSearchResponseInfo SearchByCoordinate(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference, CancellationToken token) =>
            client.SearchHotelsByCoordinate(searchParameters, nextResultsReference);

        public ReadOnlyCollection<string> GetHotelAdvertisementDetails(string command) =>
            client.GetHotelAdvertisementDetails(command);

        /// <summary>
        /// Unlike the searches, the token does reach the client here.
        /// </summary>
        public Task<RateInfo> LoadRateRules(IHotelIdentifier hotelIdentifier, RateInfo rateInfo, ISearchParameters searchParameters, CancellationToken token) =>
            client.LoadRateRules(hotelIdentifier, rateInfo, searchParameters, token);

        public IBookingResult BookProperty(IBookingInfo bookingParameters) => client.BookProperty(bookingParameters);

        public List<IClientFile> GetClientFiles() => client.GetClientFiles();

        public IPnrDetails GetPnrDetails() => client.GetPnrDetails();

        /// <summary>
        /// The terminal client reads the search itself, so the search parameters are not passed on.
        /// </summary>
        public IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode, ISearchParameters searchParameters) =>
            client.GetBookingPreferences(hotelIdentifier, locationCode);

        public IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(IHotelIdentifier hotelIdentifier, DateTime checkinDate, DateTime checkoutDate) =>
            client.GetBookingOptionalFieldsSettings(hotelIdentifier, checkinDate, checkoutDate);

        /// <summary>
        /// The terminal keeps no booking modifiers of its own.
        /// </summary>
        public Dictionary<ModifierType, object> GetBookingModifiers() => new Dictionary<ModifierType, object>();

        public void Initialize() => client.Initialize();

        public Task<IAddingToTripQuoteResult> AddToTripQuote(ISearchParameters searchParameters, IHotelIdentifier hotelIdentifier, RateInfo rateInfo) =>
            client.AddToTripQuote(searchParameters, hotelIdentifier, rateInfo);

        public IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false) => client.GetTripQuotes(lightweight);

        public void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes) => client.RemoveFromTripQuote(tripQuotes);

        /// <summary>
        /// The terminal entry is handed to the client's own parser.
        /// </summary>
        public ISearchParameters ParseParameters(string terminalEntry) => client.ParseTerminalEntry(terminalEntry);

        public void UpdateParameters(ISearchParameters searchParameters, string terminalEntry) =>
            client.UpdateParameters(searchParameters, terminalEntry);

        public bool ValidateParameters(string terminalEntry, out string validationMessage) =>
            client.ValidateParameters(terminalEntry, out validationMessage);

        /// <summary>
        /// Reviews come from the terminal client, unlike GetTripAdvisorDataByLocation below.
        /// </summary>
        public List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location) =>
            client.GetReviewsTripAdvisorByLocation(location);

        /// <summary>
        /// The only member served by the TripAdvisor client.
        /// </summary>
        public ITripAdvisorData GetTripAdvisorDataByLocation(string location) =>
            tripAdvisorProvider.GetTripAdvisorDataByLocation(location);

        public List<string> GetHotelDescription(string hotelIdentifier, string hotelDescriptionKeyword, DateTime checkInDate) =>
            client.GetHotelDescription(hotelIdentifier, hotelDescriptionKeyword, checkInDate);

        /// <summary>
        /// The terminal gives descriptions by keyword only, not an index of them.
        /// </summary>
        public List<HotelDescriptionType> GetHotelDescriptionIndex(string hotelIdentifier) => new List<HotelDescriptionType>();

        /// <summary>
        /// Same object IataNumbers reads its IATA number from.
        /// </summary>
        public IUserSettings GetUserSettings() => client.GetUserSettings();
    }
}
