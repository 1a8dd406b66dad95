/*
 * Holds one air segment with its fare quote and the low-cost search that produced it, so they stay
 * together as one shop result.
 */
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost
{
    public class LccFlightShopOption
    {
        public AirSegment Segment { get; set; }
        public AirfareQuote AirfareQuote { get; set; }
        public LowCostFareSearch OriginalSearchParameters { get; set; }

        /// <summary>
        /// Stores the three references as given, with no null checks.
        /// </summary>
        public LccFlightShopOption(AirSegment segment, AirfareQuote airfareQuote, LowCostFareSearch search)
        {
            Segment = segment;
            AirfareQuote = airfareQuote;
            OriginalSearchParameters = search;
        }
    }
}
