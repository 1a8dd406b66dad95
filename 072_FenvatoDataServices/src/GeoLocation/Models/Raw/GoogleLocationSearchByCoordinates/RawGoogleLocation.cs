/*
 * Data classes shaped like the JSON of a Google coordinate search response, with snake_case
 * property names that match the JSON keys so a serializer can fill them by name. RawGoogleLocation
 * is the root and holds the status string and the list of results, while Viewport pairs its
 * Northeast and Southwest corner points.
 */
using System.Collections.Generic;

namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleLocationSearchByCoordinates
{
    public class AddressComponent
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }
    }

    public class Location
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Northeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Southwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Viewport
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Northeast2
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
    public class RawGoogleLocation
    {
        public List<object> html_attributions { get; set; }
        public List<Result> results { get; set; }
        public string status { get; set; }
    }
}
