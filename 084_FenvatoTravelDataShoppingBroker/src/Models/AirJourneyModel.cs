/*
 * Serializable data holder for one journey: its air segments, origin and destination, remarks and
 * train segment RPH references, with no logic of its own.
 */
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ShoppingBroker.Models {
    [System.Serializable]
    public class AirJourneyModel {
        public string Id { get; set; }
        public string Direction { get; set; }
        public List<AirSegmentModel> Segments { get; set; }
        public LocationModel Destination { get; set; }
        public LocationModel Origin { get; set; }
       public List<string> TrainSegmentRPH { get; set; }
        public List<RemarksModel> Remarks { get; set; }
    }
}
