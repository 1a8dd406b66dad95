/*
 * Describes a search point as either an airport code or a city-or-airport code. Instances come
 * only from the two factories, which go through a private constructor that requires a non-empty
 * code.
 */
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    public class SearchLocation
    {
        #region construction

        private SearchLocation(SearchLocationType locationType, string code, bool preferCity, Distance distance)
        {
            Verify.ArgumentIsNotNullOrEmpty("code", code);

            LocationType = locationType;
            Code = code;
            PreferCity = preferCity;
            Distance = distance;
        }

        #endregion

        #region static methods

        public static SearchLocation CreateAirport(string code)
        {
            // Airport searches never prefer a city, and neither factory supplies a Distance, so
            // Distance is always null.
            return new SearchLocation(SearchLocationType.Airport, code, false, null);
        }

        public static SearchLocation CreateCityOrAirport(string code, bool preferCity)
        {
            // preferCity is stored as given and matters only for the CityOrAirport type.
            return new SearchLocation(SearchLocationType.CityOrAirport, code, preferCity, null);
        }

        #endregion

        #region public properties

        public SearchLocationType LocationType { get; private set; }

        public bool PreferCity { get; private set; }

        public string Code { get; private set; }

        public Distance Distance { get; private set; }

        #endregion
    }
}
