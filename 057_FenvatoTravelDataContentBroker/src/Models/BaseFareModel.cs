using System;
using System.Collections.Generic;

using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// Binary serialization of this type also requires every element type in its lists to be
    /// serializable.
    /// </summary>
    [Serializable]
    public class BaseFareModel
    {
        /// <summary>
        /// If the fare for the journey must be bought from specific locations
        /// </summary>
        public List<ConditionsModel> Conditions { get; set; }

        /// <summary>
        /// description of fare
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Null means no flexibility level was supplied; the unsigned type rules out negative
        /// values.
        /// </summary>
        public uint? FlexibilityLevel { get; set; }

        /// <summary>
        /// FulfillmentsIds[]
        /// </summary>
        public List<string> FulfillmentsIds { get; set; }

        /// <summary>
        /// Reference of the fare
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Travel class
        /// </summary>
        public string Class { get; set; }

        public string TicketTypeCode { get; set; }

        public List<FareIdModel> FareIDs { get; set; }

        /// <summary>
        /// Vendor Passenger Type
        /// </summary>
        public string VendorPaxType { get; set; }

        /// <summary>
        /// Passenger Number
        /// </summary>
        public string PassengerNumber { get; set; }

        /// <summary>
        /// Sequence reference of this fare in the passenger fares related listed in a Vendor Pricing Option
        /// </summary>
        public string SequenceNumber { get; set; }

        /// <summary>
        /// Rate/Target/priced fare description
        /// </summary>
        public string RateDescription { get; set; }

        /// <summary>
        /// FareBasis
        /// </summary>
        public string FareBasis { get; set; }

        /// <summary>
        /// Identifier of the journey
        /// </summary>
        public string JourneyId { get; set; }

        /// <summary>
        /// Shallow copy. Conditions, FulfillmentsIds and FareIDs are the same list instances in
        /// both copies, so adding to one list shows in the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
