/*
 * Converts a deserialized Bing route response into the app's RouteResult and builds a matching
 * Bing Maps web link. MapRoute validates the status and shape of the response, then reads only the
 * first resource set, first resource and first route leg. Distances, durations and units are
 * copied as they arrive. Itinerary instruction text is stripped of HTML tags by GetDirectionText,
 * and GetBingLink encodes the leg's start and end points and the travel mode into a URL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Map;
using Fenvato.Core.Interfaces;
using Fenvato.DataServices.GeoLocation;

namespace Fenvato.DataServices.Directions
{
    public class BingRouteMapper : IBingRouteMapper
    {
        public RouteResult MapRoute(RawBingRouteResult rawRoute, DirectionsType directionsType)
        {
            RouteResult result = new RouteResult();

            // A status outside 200–299 or an empty resource set list means no route, reported as
            // GeoLocationServiceException so GetRouteAsync rethrows it to the caller.
            if (rawRoute.statusCode < 200 || rawRoute.statusCode > 299 || rawRoute.resourceSets.Count == 0)
            {
                throw new GeoLocationServiceException("No route was found for the waypoints provided.");
            }

            var res = rawRoute?.resourceSets?[0].resources?[0];

            if (res == null || res.routeLegs.Count == 0)
            {
                throw new GeoLocationServiceException("No route was found for the waypoints provided.");
            }

            // Start, end and itinerary points all come from the first leg, so the first and last
            // itinerary items give the start and end instruction text.
            RouteLeg leg1 = res.routeLegs[0];

            result.DrivingDistance = res.travelDistance;

            result.DrivingTime = res.travelDuration;

            result.DrivingTimeTraffic = res.travelDurationTraffic;

            result.DrivingUnits = res.distanceUnit;

            // Select is deferred, so the coordinate pairs are converted only when a consumer
            // enumerates Waypoints; each pair passes its first and second values in order.
            result.Waypoints = res.routePath.line.coordinates.Select(c => new GeoCoordinates(c[0], c[1]));

            // Start and End keep the raw instruction text, while ItineraryPoints below go through
            // GetDirectionText.
            result.Start = new ItineraryPoint(leg1.actualStart.coordinates[0], leg1.actualStart.coordinates[1], leg1.itineraryItems[0].instruction.text);

            result.End = new ItineraryPoint(leg1.actualEnd.coordinates[0], leg1.actualEnd.coordinates[1], leg1.itineraryItems[leg1.itineraryItems.Count - 1].instruction.text);

            result.ItineraryPoints = leg1.itineraryItems.Select(i => new ItineraryPoint(i.maneuverPoint.coordinates[0], i.maneuverPoint.coordinates[1], GetDirectionText(i)));

            result.Link = GetBingLink(res, directionsType);

            return result;
        }

        private static string GetDirectionText(ItineraryItem item)
        {
            var text = item.instruction.text;

            // The lazy pattern matches each tag up to its nearest closing bracket, even across
            // newlines, so "Turn <b>left</b>" becomes "Turn left".
            Regex replaceHtml = new Regex("<(.|\n)*?>");

            text = replaceHtml.Replace(text, string.Empty);

            return text;
        }

        private string GetBingLink(Resource res, DirectionsType directionsType)
        {
            string link = "http://bing.com/maps/default.aspx";

            List<double> start = res.routeLegs[0].actualStart.coordinates;

            List<double> end = res.routeLegs[0].actualEnd.coordinates;

            string mode = null;

            switch (directionsType)
            {
                case DirectionsType.Transit:
                    mode = "T";
                    break;

                case DirectionsType.Walking:
                    mode = "W";
                    break;

                case DirectionsType.Driving:
                default:
                    mode = "D";
                    break;
            }

            // F6 fixes six decimals with a dot, so 47.6 becomes "47.600000" in the rtp value
            // "pos.47.600000_…".
            var startLat = start[0].ToString("F6", CultureInfo.InvariantCulture);

            var startLon = start[1].ToString("F6", CultureInfo.InvariantCulture);

            var endLat = end[0].ToString("F6", CultureInfo.InvariantCulture);

            var endLon = end[1].ToString("F6", CultureInfo.InvariantCulture);

            StringBuilder stringBuilder = new StringBuilder($"{link}?rtp=pos.{startLat}_{startLon}~pos.{endLat}_{endLon}&mode={mode}&rtop=0~1~0");

            // Only transit links get the extra limit and time values, using the current UTC time
            // in compact form.
            if (string.Equals(mode, "T", StringComparison.InvariantCultureIgnoreCase))
            {
                var dateTime = DateTime.UtcNow.ToString("yyyyMMddHHmmss");

                stringBuilder.Append($"&limit=D&time{dateTime}");
            }

            return stringBuilder.ToString();
        }
    }
}
