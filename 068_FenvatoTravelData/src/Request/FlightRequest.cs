/*
 * Holds flight-search preferences as separate, freely settable values: limits on connections and
 * stops, plus flags for direct flights and carrier-and-connection combinations. No member checks
 * or reconciles another.
 */
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    public class FlightRequest
    {
        /// <summary>
        /// No range check is made here. A new instance holds 0, and every flag below starts false.
        /// </summary>
        public int MaximumConnections { get; set; }

        public int MaximumStops { get; set; }

        public bool NonStopDirects { get; set; }

        public bool StopDirects { get; set; }

        public bool RequireSingleCarrier { get; set; }

        public bool SingleCarrierAndConnection { get; set; }

        public bool SingleCarrierAndDoubleConnection { get; set; }

        public bool SingleCarrierAndTripleConnection { get; set; }

        public bool MultipleCarrierAndSingleConnection { get; set; }

        public bool MultipleCarrierAndDoubleConnection { get; set; }

        public bool MultipleCarrierAndTripleConnection { get; set; }
    }
}
