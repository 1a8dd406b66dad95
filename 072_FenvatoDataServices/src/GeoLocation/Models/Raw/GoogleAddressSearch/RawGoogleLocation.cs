/*
 * Top-level address-search response: the list of matching results and the status string.
 */
using System.Collections.Generic;

namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleAddressSearch
{
    public class RawGoogleLocation
    {
        public List<Result> results { get; set; }
        public string status { get; set; }
    }
}
