// Stand-in for Microsoft.Maps.MapControl.WPF.Location, LocationCollection and LocationRect (Bing
// Maps WPF control), which no registry here serves.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Maps.MapControl.WPF
{
    /// <summary>A point on the earth, in degrees.</summary>
    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", Latitude, Longitude);
        }
    }

    public class LocationCollection : ObservableCollection<Location>
    {
    }

    /// <summary>An area bounded by two latitudes and two longitudes.</summary>
    public class LocationRect
    {
        /// <summary>
        /// Unlike the Bing Maps class, whose constructors are public, a LocationRect can only be
        /// built inside this assembly, here or through Around. West, East and Center are internal
        /// too.
        /// </summary>
        internal LocationRect(double north, double west, double south, double east)
        {
            North = north;
            West = west;
            South = south;
            East = east;
        }

        public Location Northwest
        {
            get { return new Location(North, West); }
        }

        public Location Southwest
        {
            get { return new Location(South, West); }
        }

        public double North { get; set; }

        internal double West { get; private set; }

        public double South { get; set; }

        internal double East { get; private set; }

        internal Location Center
        {
            get { return new Location((North + South) / 2, (West + East) / 2); }
        }

        internal static LocationRect Around(IEnumerable<Location> locations)
        {
            List<Location> points = locations.Where(l => l != null).ToList();
            if (points.Count == 0)
            {
                throw new ArgumentException("No location to bound.", nameof(locations));
            }

            return new LocationRect(
                points.Max(l => l.Latitude),
                points.Min(l => l.Longitude),
                points.Min(l => l.Latitude),
                points.Max(l => l.Longitude));
        }
    }
}
