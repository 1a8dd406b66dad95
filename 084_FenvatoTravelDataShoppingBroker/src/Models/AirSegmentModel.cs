/*
 * Adds a flight number, service type and per-passenger air fares to the shared segment model;
 * Clone is inherited as a shallow MemberwiseClone.
 */
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using System;
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ShoppingBroker.Models {
    [Serializable]
    public class AirSegmentModel : BaseSegmentModel, ICloneable {
        public string FlightNumber { get; set; }
        public TrainServiceTypeModel AirServiceType { get; set; }
        public List<AirFareModel> FaresPerPassenger { get; set; }
    }
}
