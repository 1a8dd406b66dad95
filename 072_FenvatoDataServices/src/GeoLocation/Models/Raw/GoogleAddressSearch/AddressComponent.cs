/*
 * Mirrors the JSON shape of a Google address-search result. Property names match the lower-case
 * JSON keys so deserialization binds them directly. Bounds and Viewport have the same corner
 * layout.
 */
using System.Collections.Generic;

namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleAddressSearch
{
    public class AddressComponent
    {
        public string long_name { get; set; }

        public string short_name { get; set; }

        /// <summary>
        /// DescriptiveLocationFactory looks up components by tags in this list, such as "locality"
        /// or "postal_code".
        /// </summary>
        public List<string> types { get; set; }
    }

    public class GoogleGeoCoordinates
    {
        public double lat { get; set; }

        public double lng { get; set; }
    }

    public class Bounds
    {
        public GoogleGeoCoordinates northeast { get; set; }

        public GoogleGeoCoordinates southwest { get; set; }
    }

    public class Viewport
    {
        public GoogleGeoCoordinates northeast { get; set; }

        public GoogleGeoCoordinates southwest { get; set; }
    }

    public class Geometry
    {
        public Bounds bounds { get; set; }

        public GoogleGeoCoordinates location { get; set; }

        public string location_type { get; set; }

        public Viewport viewport { get; set; }
    }

    public class Result
    {
        /// <summary>
        /// The factory reads these components, formatted_address and geometry.location.
        /// </summary>
        public List<AddressComponent> address_components { get; set; }

        public string formatted_address { get; set; }

        public Geometry geometry { get; set; }

        public string place_id { get; set; }

        public List<string> types { get; set; }
    }
}
