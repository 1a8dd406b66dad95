/*
 * Holds the rate access codes and rate categories for a hotel availability request, plus a slot
 * for the most recent hotel response, which the constructor starts at null.
 */
using System.Collections.Generic;
using Fenvato.SmartpointClient.Models.Wrappers;

namespace Fenvato.SmartpointClient.Models.Requests
{
    public class HotelAvailabilityRequestParameters
    {
        public HotelAvailabilityRequestParameters(List<string> codes, List<string> categories)
        {
            RateAccessCodes = codes;
            RateCategories = categories;
            LastResponse = null;
        }

        public List<string> RateAccessCodes { get; set; }
        public List<string> RateCategories { get; set; }
        public IHotelResponse LastResponse { get; set; }
    }
}
