using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A route between two points: its length and duration, the path to draw, the turn-by-turn
    /// points and a link to open the route on the map site.
    /// </summary>
    public class RouteResult
    {
        public double DrivingDistance { get; set; }
        public double DrivingTime { get; set; }
        public double DrivingTimeTraffic { get; set; }
        public string DrivingUnits { get; set; }
        public ItineraryPoint Start { get; set; }
        public ItineraryPoint End { get; set; }
        public IEnumerable<GeoCoordinates> Waypoints { get; set; }
        public IEnumerable<ItineraryPoint> ItineraryPoints { get; set; }
        public string Link { get; set; }
    }
}
