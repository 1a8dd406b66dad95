/*
 * Serializable fare fields shared by derived fare models such as AirFareModel: conditions,
 * fulfillment and fare id lists, and descriptive codes.
 */
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using System;
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    [Serializable]
    public class BaseFareModel
    {
        public List<ConditionsModel> Conditions { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so an unset level stays null rather than zero.
        /// </summary>
        public uint? FlexibilityLevel { get; set; }
        public List<string> FulfillmentsIds { get; set; }
        public string Reference { get; set; }
        public string Class { get; set; }
        public string TicketTypeCode { get; set; }
        public List<FareIdModel> FareIDs { get; set; }
        public string VendorPaxType { get; set; }
        public string PassengerNumber { get; set; }
        public string SequenceNumber { get; set; }
        public string RateDescription { get; set; }
        public string FareBasis { get; set; }
        public string JourneyId { get; set; }
        /// <summary>
        /// Shallow copy: the clone shares the same Conditions, FulfillmentsIds and FareIDs list
        /// instances, so changing a list through one copy changes the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
