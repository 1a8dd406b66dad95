/*
 * One coordinate-search result, with the same fields the factory's second CreateLocation overload
 * reads.
 */
using System.Collections.Generic;

namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleLocationSearchByCoordinates
{
    public class Result
    {
        public List<AddressComponent> address_components { get; set; }
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public string place_id { get; set; }
        public List<string> types { get; set; }
        /// <summary>
        /// Extra list of this shape, not present on the address-search Result.
        /// </summary>
        public List<string> postcode_localities { get; set; }
    }
}
