/*
 * Turns coordinates, free text or a place id into locations through the Google geocoding and
 * places web services, and passes route requests unchanged to the injected directions service.
 * Every lookup logs its input and then goes through the private Get, which builds one GET request
 * holding the query parameter and the API key, runs it synchronously and reads the JSON body into
 * the raw model type it is given. Get hands back null for an empty body or any status but OK, so
 * the public methods turn null into a null result or an empty list instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Map;
using Fenvato.Core.Services;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.DataServices.Directions;
using Fenvato.DataServices.GeoLocation.Factory;
using Newtonsoft.Json;
using RestSharp;
using AddressSearch = Fenvato.DataServices.GeoLocation.Models.Raw.GoogleAddressSearch;
using Autocomplete = Fenvato.DataServices.GeoLocation.Models.Raw.GoogleAutocomplete;
using CoordinatesSearch = Fenvato.DataServices.GeoLocation.Models.Raw.GoogleLocationSearchByCoordinates;
using PlaceSearch = Fenvato.DataServices.GeoLocation.Models.Raw.GooglePlaceSearch;

namespace Fenvato.DataServices.GeoLocation
{
    /// <summary>
    /// Places and addresses from the Google geocoding and places services, routes from the
    /// directions service.
    /// </summary>
    public class GeoLocationService : IGeoLocationService
    {
        /// <summary>
        /// Get appends the API path after a slash, e.g. "geocode/json" or "place/textsearch/json".
        /// </summary>
        private const string GoogleApiBaseAddress = "https://maps.googleapis.com/maps/api";
        /// <summary>
        /// Compared with == in Get, so the match is exact and case-sensitive.
        /// </summary>
        private const string StatusOk = "OK";

        private readonly IDirectionsService directionsService;
        private readonly ISettingsManager settingsManager;
        private readonly ILoggingService loggingService;
        private readonly DescriptiveLocationFactory locationFactory = new DescriptiveLocationFactory();

        public GeoLocationService(IDirectionsService directionsService, ISettingsManager settingsManager, ILoggingService loggingService)
        {
            this.directionsService = directionsService;
            this.settingsManager = settingsManager;
            this.loggingService = loggingService;
        }

        /// <summary>
        /// The address at the coordinates; null when the service knows none.
        /// </summary>
        public DescriptiveLocation FindLocationByCoordinates(GeoCoordinates coordinates)
        {
            loggingService.LogInfo($"Coordinates: {coordinates}");
            // Invariant culture keeps a dot as the decimal separator whatever the thread culture
            // is, so the comma only separates latitude from longitude, e.g. 51.5 and -0.12 become
            // "51.5,-0.12".
            var answer = Get<CoordinatesSearch.RawGoogleLocation>("geocode/json", "latlng",
                coordinates.Latitude.ToString(CultureInfo.InvariantCulture) + "," + coordinates.Longitude.ToString(CultureInfo.InvariantCulture), a => a.status);
            // A null answer or an empty result list passes null to the factory, and its result for
            // null is returned as it stands.
            return DescriptiveLocationFactory.CreateLocation(answer?.results?.FirstOrDefault());
        }

        public GeoCoordinates FindLocationCoordinates(string searchQuery)
        {
            // Null when no address matches.
            return FindLocations(searchQuery).FirstOrDefault()?.Coordinates;
        }

        /// <summary>
        /// The addresses matching the text, or the one place of the place id when one is given.
        /// </summary>
        public List<DescriptiveLocation> FindLocations(string searchQuery, string placeId = null)
        {
            loggingService.LogInfo($"Query: {searchQuery}; place id: {placeId}");
            // A non-empty place id wins and the search text is then not sent at all.
            var answer = string.IsNullOrEmpty(placeId)
                ? Get<AddressSearch.RawGoogleLocation>("geocode/json", "address", searchQuery, a => a.status)
                : Get<AddressSearch.RawGoogleLocation>("geocode/json", "place_id", placeId, a => a.status);
            // Results the factory maps to null are dropped; the method never returns null.
            return answer?.results?.Select(locationFactory.CreateLocation).Where(l => l != null).ToList() ?? new List<DescriptiveLocation>();
        }

        /// <summary>
        /// Suggestions for a partly typed place, each with its place id.
        /// </summary>
        public List<MapPlaceItem> FindPlacesForAutocomplete(string query)
        {
            loggingService.LogInfo($"Query: {query}");
            var answer = Get<Autocomplete.RawGoogleAutocomplete>("place/autocomplete/json", "input", query, a => a.status);
            // The description becomes the item's text and the place id rides along for a later
            // place-id lookup.
            return answer?.predictions?.Select(p => new MapPlaceItem(p.description) { PlaceID = p.place_id }).ToList() ?? new List<MapPlaceItem>();
        }

        /// <summary>
        /// The coordinates of the first place a text search finds, e.g. a landmark name.
        /// </summary>
        public GeoCoordinates FindReferencePointCoordinates(string query)
        {
            loggingService.LogInfo($"Query: {query}");
            // Only the first result counts; a missing link anywhere in the chain gives null.
            var location = Get<PlaceSearch.RawGooglePlace>("place/textsearch/json", "query", query, a => a.status)?.results?.FirstOrDefault()?.geometry?.location;
            return location == null ? null : new GeoCoordinates(location.lat, location.lng);
        }

        public DescriptiveLocation FindTheMostSuitableLocation(string searchQuery, string placeId = null)
        {
            return FindLocations(searchQuery, placeId).FirstOrDefault();
        }

        public Task<RouteResult> GetRouteAsync(GeoCoordinates start, GeoCoordinates end, bool useKilometers, DirectionsType directionsType)
        {
            return directionsService.GetRouteAsync(start, end, useKilometers, directionsType);
        }

        /// <summary>
        /// Null when the service answers with a status other than OK (e.g. no results); a failed
        /// call raises GeoLocationServiceException.
        /// </summary>
        private T Get<T>(string api, string name, string value, Func<T, string> status) where T : class
        {
            string content;
            try
            {
                var request = new RestRequest(Method.GET);
                request.AddParameter(name, value);
                // The key is read on every call, so a changed setting applies to the next request;
                // missing settings send a null key.
                request.AddParameter("key", settingsManager.GeolocationSettings?.GoogleApiKey);
                // A new client is built per call on the base address plus the API path.
                content = new RestClient(GoogleApiBaseAddress + "/" + api).Execute(request).Content;
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                // The original exception is kept as the inner exception after being logged.
                throw new GeoLocationServiceException("Error getting locations from Google.", e);
            }

            // Deserialization sits outside the try, so malformed JSON raises the serializer's own
            // exception, not GeoLocationServiceException.
            var answer = string.IsNullOrEmpty(content) ? null : JsonConvert.DeserializeObject<T>(content);
            // The caller's selector reads the status, since each raw model type keeps it in its
            // own field.
            return answer != null && status(answer) == StatusOk ? answer : null;
        }
    }
}
