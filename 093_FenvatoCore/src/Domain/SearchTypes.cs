/*
 * Search kinds held by ISearchParameters.SearchType; values are implicit and start at zero with
 * FromTerminal.
 */
namespace Fenvato.Core.Domain
{
    public enum SearchTypes
    {
        FromTerminal,
        ByMapLocationField,
        ByCoordinates,
        ByAdvertisement,
        ByRateCodesSelection,
        ByTravelScreenPreferences,
        Hotel,
        Air,
        Car,
        Rail,
        SimpleHotelSearch,
        SearchByCity,
        CityCode,
        Geocode,
        CheapestRate,
        ShortestDriveByAirItinerary,
        Quote,
        MultiProperty,
        TscSearch,
        TdoSearch,
        StaticSearch,
        SpecialProgramSearch,
        HousekeepingQuickSearch,
        CityQuickSearch,
        Location,
        // The names the search services use for the three kinds above.
        SearchByCoordinates = ByCoordinates,
        WithRateCodes = ByRateCodesSelection,
        WithTravelscreenPreferences = ByTravelScreenPreferences
    }
}
