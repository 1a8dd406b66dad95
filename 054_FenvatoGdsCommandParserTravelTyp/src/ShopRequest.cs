/*
 * Top-level shop request: routes, price and search modifiers, passenger count and availability
 * flags, plus Success and Errors from TravelType; NumberOfPax starts at zero.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class ShopRequest : TravelType
    {
        public List<Route> Routes { get; set; }
        public PriceModifiers PriceModifiers { get; set; }
        public SearchModifiers SearchModifiers { get; set; }
        public int NumberOfPax { get; set; }
        public bool IgnoreAvailability { get; set; }
        public bool IsBookedShopRequest { get; set; }
        public bool IncludeWaitListAndUnconfirmed { get; set; }
    }
}
