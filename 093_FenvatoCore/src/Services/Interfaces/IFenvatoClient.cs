/*
 * Client-facing facade that combines the search-parameter and reference services with the hub
 * operations. These cover hotel search by parameters or by coordinate, booking and its supporting
 * data, trip quote management with change notification, rate rules, reviews, descriptions, user
 * settings and advertisement replies. Compared with the provider contracts, SearchHotels here
 * takes no CancellationToken and GetBookingPreferences takes no search parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Services.Interfaces
{
    public interface IFenvatoClient : ISearchParametersService, IReferencesProvider
    {
        event TripQuoteChangedEvent TripQuoteChanged;

        /// <summary>
        /// nextResultsReference defaults to null, which is a search made without a next-result
        /// reference.
        /// </summary>
        IHotelSearchResponseInfo SearchHotels(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference = null);

        IBookingResult BookProperty(IBookingInfo bookingInfo);

        void Initialize();

        Task<IAddingToTripQuoteResult> AddToTripQuote(ISearchParameters searchParameters, IHotelIdentifier hotelIdentifier, RateInfo rateInfo);

        IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false);

        void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes);

        List<IClientFile> GetClientFiles();

        IPnrDetails GetPnrDetails();

        IUserSettings GetUserSettings();

        IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode);

        IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(IHotelIdentifier hotelIdentifier, DateTime checkinDate, DateTime checkoutDate);

        /// <summary>
        /// Among the members declared here, only LoadRateRules takes a CancellationToken;
        /// AddToTripQuote is async without one.
        /// </summary>
        Task<RateInfo> LoadRateRules(
            IHotelIdentifier hotelIdentifier,
            RateInfo rateInfo,
            ISearchParameters searchParameters,
            CancellationToken token);

        List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location);

        IHotelSearchResponseInfo SearchHotelsByCoordinate(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference = null);

        List<string> GetHotelDescription(string hotelIdentifier, string hotelDescriptionKeyword, DateTime checkInDate);

        /// <summary>
        /// The terminal's reply lines to the given advertisement command.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<string> GetHotelAdvertisementDetails(string command);
    }
}
