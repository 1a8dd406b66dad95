/*
 * Plain classes that a JSON reader fills from a route response, nested as resource set, resource,
 * route legs with their itinerary items, and the route path line. The properties are lower-case so
 * their names match the JSON keys with no mapping attributes. Every list stays null until a
 * response fills it.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    // The rest of the route response read by the route mapper (beside RawBingRouteResult,
    // ActualStart and ActualEnd); names follow the JSON of the routes service.

    public class ResourceSet
    {
        public List<Resource> resources { get; set; }
    }

    public class Resource
    {
        public string distanceUnit { get; set; }
        public List<RouteLeg> routeLegs { get; set; }
        public RoutePath routePath { get; set; }
        public double travelDistance { get; set; }
        public double travelDuration { get; set; }
        public double travelDurationTraffic { get; set; }
    }

    public class RouteLeg
    {
        public ActualEnd actualEnd { get; set; }
        public ActualStart actualStart { get; set; }
        public List<ItineraryItem> itineraryItems { get; set; }
    }

    public class ItineraryItem
    {
        public Instruction instruction { get; set; }
        public ManeuverPoint maneuverPoint { get; set; }
    }

    public class Instruction
    {
        public string text { get; set; }
    }

    public class ManeuverPoint
    {
        /// <summary>
        /// One point as a list of numbers; Line.coordinates below holds a list of such points.
        /// </summary>
        public List<double> coordinates { get; set; }
    }

    public class RoutePath
    {
        public Line line { get; set; }
    }

    public class Line
    {
        public List<List<double>> coordinates { get; set; }
    }
}
