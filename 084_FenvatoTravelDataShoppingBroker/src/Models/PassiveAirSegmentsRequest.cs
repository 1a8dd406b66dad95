/*
 * Sends a collection of segment models, a Version string and an IsApollo flag on a BaseRequest.
 */
using System.Collections.Generic;
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class PassiveAirSegmentsRequest : BaseRequest
    {
        public ICollection<SegmentModel> SegmentModel { get; set; }
        public string Version { get; set; }

        public bool IsApollo { get; set; }
    }
}
