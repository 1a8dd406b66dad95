/*
 * Contract for geographic lookups: address details by coordinates, coordinates or locations by a
 * text query or optional place id, autocomplete place items, and asynchronous routes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Map;

namespace Fenvato.DataServices.GeoLocation
{
    public interface IGeoLocationService
    {
        DescriptiveLocation FindLocationByCoordinates(GeoCoordinates coordinates);

        GeoCoordinates FindLocationCoordinates(string searchQuery);

        /// <summary>
        /// placeId is optional and defaults to null.
        /// </summary>
        List<DescriptiveLocation> FindLocations(string searchQuery, string placeId = null);

        List<MapPlaceItem> FindPlacesForAutocomplete(string query);

        GeoCoordinates FindReferencePointCoordinates(string query);

        DescriptiveLocation FindTheMostSuitableLocation(string searchQuery, string placeId = null);

        Task<RouteResult> GetRouteAsync(GeoCoordinates start, GeoCoordinates end, bool useKilometers, DirectionsType directionsType);
    }
}
