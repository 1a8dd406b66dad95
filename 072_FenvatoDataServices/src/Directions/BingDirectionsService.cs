/*
 * Fetches a route between two coordinates from the Bing Maps REST routes API and returns it as a
 * RouteResult. GetRouteAsync builds the query parameters and picks the driving, walking or transit
 * endpoint. It then calls Get inside a telemetry dependency wrapper, and Get sends the HTTP GET
 * and returns the raw body. That JSON is deserialized into RawBingRouteResult and handed to the
 * injected IBingRouteMapper. A GeoLocationServiceException reaching GetRouteAsync is logged and
 * rethrown; any other exception is logged and the method returns null.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Map;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.DataServices.GeoLocation;
using Fenvato.Tracking;

namespace Fenvato.DataServices.Directions
{
    public class BingDirectionsService : IDirectionsService
    {
        /// <summary>
        /// Get appends one of the three route paths below to this, with a slash between, to form
        /// the client's base URL.
        /// </summary>
        private const string BingApiBaseAddress = "https://dev.virtualearth.net/REST/v1";

        private const string DrivingDirectionsApiAddress = "Routes/Driving";

        private const string WalkingDirectionsApiAddress = "Routes/Walking";

        private const string TransitDirectionsApiAddress = "Routes/Transit";

        private readonly IBingRouteMapper bingRouteMapper;

        private readonly ISettingsManager settingsManager;

        private readonly ILoggingService loggingService;

        public BingDirectionsService(
            IBingRouteMapper bingRouteMapper,
            ISettingsManager settingsManager,
            ILoggingService loggingService)
        {
            this.bingRouteMapper = bingRouteMapper;

            this.settingsManager = settingsManager;

            this.loggingService = loggingService;
        }

        /// <summary>
        /// Gets an object which contains all the needed directory information. The route is calculated from a starting point to ending point;
        /// Requires the bing key;
        /// </summary>
        /// <returns>The route async.</returns>
        /// <param name="start">Start.</param>
        /// <param name="end">End.</param>
        public async Task<RouteResult> GetRouteAsync(GeoCoordinates start, GeoCoordinates end, bool useKilometers, DirectionsType directionsType)
        {
            loggingService.LogInfo($"Start: {start}; End: {end}; useKilometers: {useKilometers}; directionsType: {directionsType}");

            string directionsApiAddress;

            // Coordinates use the invariant culture so the decimal separator is always a dot:
            // latitude 47.6 and longitude -122.3 become "47.6,-122.3", where a comma-decimal
            // culture would give an ambiguous "47,6,-122,3". The routePath and points options
            // return the coordinate line that the mapper turns into Waypoints, and du is "km" or
            // "mi".
            Dictionary<string, string> parameters = new Dictionary<string, string>
                {
                    { "waypoint.1", start.Latitude.ToString(CultureInfo.InvariantCulture) + "," + start.Longitude.ToString(CultureInfo.InvariantCulture) },
                    { "waypoint.2", end.Latitude.ToString(CultureInfo.InvariantCulture) + "," + end.Longitude.ToString(CultureInfo.InvariantCulture) },
                    { "key", settingsManager.GeolocationSettings.BingApiKey},
                    { "routeAttributes", "routePath"},
                    { "routePathOutput", "points" },
                    { "du", useKilometers ? "km" : "mi" },
                };

            RouteResult mappedResult = null;

            // Only transit adds parameters: a departure time type and the current UTC time,
            // written as month/day/year hours:minutes:seconds.
            switch (directionsType)
            {
                case DirectionsType.Transit:

                    directionsApiAddress = TransitDirectionsApiAddress;

                    parameters.Add(
                        "timeType",
                        "Departure");

                    parameters.Add(
                        "dateTime",
                        DateTime.UtcNow.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                    break;

                case DirectionsType.Walking:

                    directionsApiAddress = WalkingDirectionsApiAddress;
                    break;

                case DirectionsType.Driving:

                // Driving and any unlisted enum value share the driving endpoint.
                default:

                    directionsApiAddress = DrivingDirectionsApiAddress;
                    break;
            }

            try
            {
                RestRequest request = new RestRequest(Method.GET);

                foreach (KeyValuePair<string, string> parameter in parameters)
                {
                    request.AddParameter(parameter.Key, parameter.Value);
                }

                // The tracker records the call as an HTTP dependency and passes back the response
                // text from Get for deserialization.
                var result = JsonConvert.DeserializeObject<RawBingRouteResult>(await Telemetry.Tracker.TrackAsyncDependency(TrackingDependencyTypes.HttpAsync.ToString(), "Bing: Get Route", async () =>
                {
                    return await Get(request, directionsApiAddress);
                }));

                // The mapper throws GeoLocationServiceException when the JSON status code is
                // outside 200–299 or no route is present.
                mappedResult = bingRouteMapper.MapRoute(result, directionsType);

                loggingService.LogInfo("Result *Attached", mappedResult);
            }
            catch (GeoLocationServiceException ex)
            {
                loggingService.LogError(ex);
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as malformed JSON, is only logged, so the caller gets
                // the still-null mappedResult.
                loggingService.LogError(ex);
            }

            return mappedResult;
        }

        /// <summary>
        /// Makes a request to the Bing routes API
        /// </summary>
        /// <returns>The response content.</returns>
        /// <param name="request">Request.</param>
        /// <param name="directionsApiAddress">Directions API address.</param>
        /// <exception cref="GeoLocationServiceException"></exception>
        private async Task<string> Get(RestRequest request, string directionsApiAddress)
        {
            try
            {
                // A new client is built for each call, and the endpoint path is part of its base
                // URL, so the request itself carries no resource path.
                var client = new RestClient(BingApiBaseAddress + "/" + directionsApiAddress);

                loggingService.LogInfo(client.BaseUrl.ToString());

                // Nothing ever cancels this token source.
                var cancelSource = new CancellationTokenSource();

                var dataResult = await client.ExecuteAsync(request, cancelSource.Token);

                // Only the body text is returned and the HTTP status is not inspected here, so an
                // error body still reaches deserialization and the mapper's status check.
                return dataResult.Content;
            }
            catch (Exception e)
            {
                loggingService.LogError(e);

                // Any failure while sending becomes a GeoLocationServiceException, which the
                // matching catch in GetRouteAsync rethrows.
                throw new GeoLocationServiceException("Error getting directions from bing.");
            }
        }
    }
}
