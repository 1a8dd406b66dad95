/*
 * Builds DescriptiveLocation objects from Google geocoding results by picking address components
 * out by their type tags. The two Result overloads apply the same rules to the address-search and
 * coordinate-search response shapes: coordinates come from geometry.location, and each field takes
 * the first component whose types list contains the matching tag. A null result gives null. For
 * non-null input, address_components and geometry.location must be present, since they are read
 * without null checks. The GeoCoordinates overload wraps bare coordinates with no address details.
 */
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.DataServices.GeoLocation.Models.Raw.GoogleAddressSearch;

namespace Fenvato.DataServices.GeoLocation.Factory
{
    public class DescriptiveLocationFactory
    {
        /// <summary>
        /// Type tags matched against each AddressComponent.types list; a component can carry
        /// several tags, and the first match wins.
        /// </summary>
        private const string StateContainerType = "administrative_area_level_1";

        private const string CitiContainerType = "locality";

        private const string TownContainerType = "postal_town";

        private const string CountryContainerType = "country";

        private const string PostlCodeContainerType = "postal_code";

        private const string ReferencePointContainerType = "point_of_interest";

        private const string RouteContainerType = "route";

        private const string StreetNumberContainerType = "street_number";

        public DescriptiveLocation CreateLocation(Result point)
        {
            if (point == null)
            {
                return null;
            }

            var lat = point.geometry.location.lat;
            var lng = point.geometry.location.lng;

            // City falls back from the locality component to postal_town, and stays null when
            // neither exists.
            var city = point.address_components.FirstOrDefault(x => x.types.Contains(CitiContainerType))?.long_name ?? point.address_components.FirstOrDefault(x => x.types.Contains(TownContainerType))?.long_name;

            // State and country use short_name, giving codes; the other fields use long_name.
            var state = point.address_components.FirstOrDefault(x => x.types.Contains(StateContainerType))?.short_name;

            var country = point.address_components.FirstOrDefault(x => x.types.Contains(CountryContainerType))?.short_name;

            var postalCode = point.address_components.FirstOrDefault(x => x.types.Contains(PostlCodeContainerType))?.long_name;

            var referencePoint = point.address_components.FirstOrDefault(x => x.types.Contains(ReferencePointContainerType))?.long_name;

            var route = point.address_components.FirstOrDefault(x => x.types.Contains(RouteContainerType))?.long_name;

            var streetNumber = point.address_components.FirstOrDefault(x => x.types.Contains(StreetNumberContainerType))?.long_name;

            // With number "221" and route "Baker Street" this gives "221 Baker Street"; a blank or
            // missing number leaves the route alone, which may itself be null.
            var streetNumberAndRoute = !string.IsNullOrWhiteSpace(streetNumber) ? $"{streetNumber} {route}" : route;

            return new DescriptiveLocation(new GeoCoordinates(lat, lng))
            {
                AddressLine = point.formatted_address,

                CityName = city,

                StateCode = state,

                CountryCode = country,

                PostalCode = postalCode,

                ReferencePoint = referencePoint,

                Street = streetNumberAndRoute
            };
        }

        /// <summary>
        /// Static twin of the instance overload above, taking the coordinate-search Result type;
        /// any change to the field rules must be made in both.
        /// </summary>
        public static DescriptiveLocation CreateLocation(Fenvato.DataServices.GeoLocation.Models.Raw.GoogleLocationSearchByCoordinates.Result point)
        {
            if (point == null)
            {
                return null;
            }

            var lat = point.geometry.location.lat;
            var lng = point.geometry.location.lng;

            var city = point.address_components.FirstOrDefault(x => x.types.Contains(CitiContainerType))?.long_name ?? point.address_components.FirstOrDefault(x => x.types.Contains(TownContainerType))?.long_name;

            var state = point.address_components.FirstOrDefault(x => x.types.Contains(StateContainerType))?.short_name;

            var country = point.address_components.FirstOrDefault(x => x.types.Contains(CountryContainerType))?.short_name;

            var postalCode = point.address_components.FirstOrDefault(x => x.types.Contains(PostlCodeContainerType))?.long_name;

            var referencePoint = point.address_components.FirstOrDefault(x => x.types.Contains(ReferencePointContainerType))?.long_name;

            var route = point.address_components.FirstOrDefault(x => x.types.Contains(RouteContainerType))?.long_name;

            var streetNumber = point.address_components.FirstOrDefault(x => x.types.Contains(StreetNumberContainerType))?.long_name;

            var streetNumberAndRoute = !string.IsNullOrWhiteSpace(streetNumber) ? $"{streetNumber} {route}" : route;

            return new DescriptiveLocation(new GeoCoordinates(lat, lng))
            {
                AddressLine = point.formatted_address,

                CityName = city,

                StateCode = state,

                CountryCode = country,

                PostalCode = postalCode,

                ReferencePoint = referencePoint,

                Street = streetNumberAndRoute
            };
        }

        /// <summary>
        /// Gives a location with coordinates only, with every address field left unset.
        /// </summary>
        public static DescriptiveLocation CreateLocation(GeoCoordinates coordinates)
        {
            return new DescriptiveLocation(coordinates);
        }
    }
}
