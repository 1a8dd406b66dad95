/*
 * Declares the hotel search service that a client drives: asynchronous methods that search, page,
 * refresh rates and load details, images or rules, plus synchronous lookups for reviews,
 * descriptions and loyalty data. Progress and outcomes also reach subscribers through five events.
 * The loaded hotels, current parameters and loading flag are exposed as read-only properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Xml;

using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.DataServices.NewSearchBookService.Search
{
    /// <summary>
    /// Carries no arguments, so a handler learns only that a search began.
    /// </summary>
    public delegate void SearchStartedEvent();

    /// <summary>
    /// Gives subscribers the SearchTypes value of the search whose parameters were parsed.
    /// </summary>
    public delegate void SearchParametersParsedEvent(SearchTypes searchType);

    public interface ISearchService
    {
        event ProgressChangedEvent ProgressChanged;
        event SearchStartedEvent SearchStarted;
        event SearchParametersParsedEvent SearchParametersParsed;
        event NewRatesLoadedEvent NewRatesLoaded;
        event TripQuoteChangedEvent TripQuoteChanged;

        bool CanLoadMoreHotels { get; }

        /// <summary>
        /// Uses IHotelIdentifier as its key, the same key type that the per-hotel methods below
        /// take and that IMergeStrategy dictionaries use.
        /// </summary>
        IDictionary<IHotelIdentifier, HotelInfo> LoadedHotels { get; }

        List<CurrencyInfo> Currencies { get; }

        Dictionary<string, List<HotelBrandInfo>> Brands { get; }

        /// <summary>
        /// Has the same name and type as ISearchParametersFactory.CurrentSearchParameters.
        /// </summary>
        ISearchParameters CurrentSearchParameters { get; }

        /// <summary>
        /// Has the same name and type as ISearchParametersFactory.MaxRateAccessCodesCount.
        /// </summary>
        int MaxRateAccessCodesCount { get; }

        bool IsLoading { get; }

        /// <summary>
        /// Like the other search entry points, this returns a Task, so callers await the
        /// HotelSearchResult rather than receiving it directly.
        /// </summary>
        Task<HotelSearchResult> GetHotelsWithRatesByTerminalEntry(string terminalEntry, SearchTypes searchType);

        Task<HotelSearchResult> GetHotelsWithRatesByLocation(DescriptiveLocation location, SearchTypes searchTypes, bool isSimilarNamesSearch);

        Task<HotelSearchResult> GetHotelsWithRatesDefault();

        Task<HotelSearchResult> GetMoreHotels();

        Task<HotelSearchResult> GetNearbyHotels(IHotelIdentifier hotelIdentifier);

        Task<HotelSearchResult> GetHotelsWithRatesByUpdatingTerminalEntry(string terminalEntry);

        Task<HotelSearchResult> GetHotelsWithRatesByUpdatingRateCodes(List<IRateAccessCode> rateCodes);

        Task<HotelSearchResult> GetHotelForTravelScreenPreferences(bool travelScreenPreferencesEnabled);

        Task<IEnumerable<HotelInfo>> UpdateRatesAllHotels(string currency);

        Task<HotelInfo> UpdateRatesOneHotel(IHotelIdentifier hotelIdentifier, string currency);

        Task<HotelInfo> LoadMoreRatesOneHotel(IHotelIdentifier hotelIdentifier, string currency);

        Task<RateList> GetHotelRates(IHotelIdentifier hotelIdentifier, string currency);

        Task<RateInfo> LoadRateRules(IHotelIdentifier hotelIdentifier, string ratePlan);

        Task<HotelInfo> GetImages(IHotelIdentifier hotelIdentifier);

        IUserSettings GetUserSettings();

        Task<HotelSearchResult> UpdateHotelDetails(List<HotelInfo> hotels);

        Task<HotelSearchResult> UpdateHotelDetails(HotelInfo hotel);

        void CancelOperations();

        void InitProviders();

        Task<IAddingToTripQuoteResult> AddToTripQuote(IHotelIdentifier hotelIdentifier, string ratePlan);

        /// <summary>
        /// When the argument is omitted, lightweight is false.
        /// </summary>
        IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false);

        void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes);

        Task<HotelSearchResult> GetHotelWithNewAvailabilityData(IHotelIdentifier hotelIdentifier, ISearchParameters messageNewSearchParameters);

        /// <summary>
        /// These lookups return their lists directly rather than as a Task, so each call returns
        /// only once its data is ready.
        /// </summary>
        List<ITripAdvisorReview> GetTripAdvisorReviews(IHotelIdentifier hotelIdentifier, string tripAdvisorId);

        List<string> GetHotelDescription(string hotelIdentifier, string keyword);

        List<HotelDescriptionType> GetHotelDescriptionIndex(string hotelIdentifier);

        void RestoreCancellationToken();

        /// <summary>
        /// Returns a System.Xml XmlDocument rather than a domain type.
        /// </summary>
        XmlDocument GetLoyaltyData();

        bool CheckProviderAccessibility();

        /// <summary>
        /// The bool gives the outcome, and an implementation must assign validationMessage before
        /// it returns, because it is an out parameter.
        /// </summary>
        bool ValidateSearchTerminalEntry(string terminalEntry, out string validationMessage);

        ReadOnlyCollection<string> GetHotelAdvertisementDetails(string detailsCommand);
    }
}
