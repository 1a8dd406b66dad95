namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// A station search sent as JSON to the rail stations service: what the criteria is (a name,
    /// an IATA code, a vendor station code or a U-code), the criteria and the vendors, comma
    /// separated.
    /// </summary>
    public class RailStationsRequest
    {
        public RailStationsRequest(SearchContext searchContext, string searchCriteria, string vendorCodes)
        {
            this.SearchContext = searchContext;
            this.SearchCriteria = searchCriteria;
            this.VendorCodes = vendorCodes;
        }

        public SearchContext SearchContext { get; set; }

        public string SearchCriteria { get; set; }

        public string VendorCodes { get; set; }
    }
}
