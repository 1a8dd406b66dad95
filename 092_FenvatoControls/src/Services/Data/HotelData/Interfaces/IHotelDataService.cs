/*
 * Contract for the hotel search session behind the hotel list. It loads hotels by command text,
 * location, advertisement identifier or a nearby hotel, pages further results, and keeps the
 * filtered and sorted list, the selection, the currency and the search dates. Load methods are
 * asynchronous and return GetHotelsResult, while progress, error state and the IsLoading flag are
 * separate properties. The rate code members record which codes and chunks the current search
 * used.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Entities;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Services.Data.HotelData.Interfaces
{
    public interface IHotelDataService
    {
        #region Properties

        List<HotelInfoDisplayModel> FilteredSortedHotels { get; set; }
        /// <summary>
        /// A plain int with a setter; the interface sets no bounds on it.
        /// </summary>
        int HotelsLoadedPercentage { get; set; }
        bool HotelsFound { get; set; }
        int DisplayedHotelsCount { get; }
        int LoadedHotelsCount { get; }
        bool CanLoadMore { get; set; }
        bool SearchFinishedWithError { get; }
        /// <summary>
        /// Nullable; read it with SearchFinishedWithError, since null means no type is set.
        /// </summary>
        SearchExceptionType? SearchExceptionType { get; }
        bool HasNewHotels { get; }
        bool HasNewHotelsInFiltered { get; }
        bool IsLoading { get; }

        /// <summary>
        /// Read-only here; the selection changes through SelectHotel and UnselectHotel, while
        /// SelectedHotelIdentifier can be set directly.
        /// </summary>
        HotelInfoDisplayModel SelectedHotel { get; }
        IAddressParameters CurrentAddressParameters { get; }
        string CurrentCurrency { get; }
        bool CanReorderHotels { get; }

        IHotelIdentifier SelectedHotelIdentifier { get; set; }
        
        /// <summary>
        /// Both dates are nullable, so callers must handle a missing date.
        /// </summary>
        System.DateTime? CheckoutDate { get; }
        System.DateTime? CheckinDate { get; }

        bool RateCodesAppliedForCurrentSearch { get; }

        /// <summary>
        /// Rate codes with "Search hotels available with these rates only" = "Yes".
        /// </summary>
        List<string> RateCodesWithHotelsUsedForCurrentSearch { get; }

        /// <summary>
        /// Rate codes with "Search hotels available with these rates only" = "No".
        /// </summary>
        List<string> RateCodesWithoutHotelsUsedForCurrentSearch { get; }

        /// <summary>
        /// Chunks of rate codes used for search.
        /// Each chunk can't exceed the limit that's set in <see cref="MaxRateAccessCodesCount"/>.
        /// </summary>
        List<List<IRateAccessCode>> RateCodeChunksAppliedForCurrentSearch { get; }

        bool UseKilometers { get; set; }

        /// <summary>
        /// With a limit of 10, twenty-five rate codes need at least three chunks, for example 10,
        /// 10 and 5.
        /// </summary>
        int MaxRateAccessCodesCount { get; }

        /// <summary>
        /// <see cref="SearchTypes"/> to search for additional hotels with <see cref="LoadMoreHotels"/>
        /// </summary>
        SearchTypes? CurrentSearchType { get; }

        #endregion

        string GetSearchHeaderText(bool showOnlyDates, bool useLocationFormat = false);

        IEnumerable<CurrencyInfo> GetAllCurrencies();

        Task<GetHotelsResult> LoadHotels();

        /// <summary>
        /// This overload takes the command text and search type explicitly; the parameterless one
        /// above takes neither.
        /// </summary>
        Task<GetHotelsResult> LoadHotels(string commandText, SearchTypes searchType);

        Task<GetHotelsResult> LoadMoreHotels();

        Task<GetHotelsResult> LoadNearbyHotels(HotelInfoDisplayModel hotel);

        Task<bool> ChangeCurrency(CurrencyInfo newCurrency);

        Task<GetHotelsResult> LoadHotelByAdsIdentifier(HotelIdentifier hotelIdentifier, string location);

        Task<GetHotelsResult> LoadHotelsByLocation(Core.Domain.DescriptiveLocation messageLocation, SearchTypes searchType, bool isSimilarNamesSearch = false);

        /// <summary>
        /// Selects by display line number; IsHotelLoaded checks the same number.
        /// </summary>
        Task SelectHotel(int lineNumber);

        bool IsHotelLoaded(int lineNumber);

        void UnselectHotel();

        /// <summary>
        /// Takes filtering, sorting and pagination parameters together, plus a scrollPageToNew
        /// flag.
        /// </summary>
        IEnumerable<HotelInfoDisplayModel> GetHotelsWithFilteringAndSorting(IHotelFilteringParameters hotelFilteringParameters, IHotelSortingParameters hotelSortingParameters, IPaginationParameters paginationParameters, bool scrollPageToNew);

        IEnumerable<HotelInfoDisplayModel> GetPaginatedHotels(IPaginationParameters paginationParameters);

        IEnumerable<Chain> GetChains();

        void EndCurrentSession();

        HotelInfo GetSelectedUnmappedHotel();

        void UpdateSelectedHotelWithCurrency(string currency);

        void ClearSearchProgress();

        /// <summary>
        /// Reloads a hotel chosen by line number with new search parameters.
        /// </summary>
        Task<GetHotelsResult> LoadSelectedHotelWithNewAvailability(int messageHotelSelectedLine, ISearchParameters messageNewSearchParameters);

        /// <summary>
        /// Loads hotels for a given list of rate access codes.
        /// </summary>
        Task<GetHotelsResult> LoadHotelForNewRateCodes(List<IRateAccessCode> rateCodes);

        Task<GetHotelsResult> LoadHotelForTravelScreenPreferences(bool travelScreenPreferencesEnabled);
        Task<GetHotelsResult> UpdateHotelSearch(string commandText);

        /// <summary>
        /// When selected hotel is no longer available, set back the first line of all hotels selected for comparison
        /// </summary>
        void HotelsShowRates();

        List<ITripAdvisorReview> GetTripAdvisorReviews(IHotelIdentifier hotelIdentifier, string tripAdvisorPropertyId);

        void SwapDailyRatePricesType(DailyRatePriceType type);
    }
}
