using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Container class for Cruise segments.
    /// </summary>
    public class CruiseSegment : Segment, IEquatable<CruiseSegment>
    {
        /// <summary>
        /// Gets or sets the additional text.
        /// </summary>
        /// <value>
        /// The additional text.
        /// </value>
        public string AdditionalText { get; set; }

        /// <summary>
        /// Gets or sets the name of the agent.
        /// </summary>
        /// <value>
        /// The name of the agent.
        /// </value>
        /// <remarks></remarks>
        public string AgentName { get; set; }

        /// <summary>
        /// Gets or sets the cabin.
        /// </summary>
        /// <value>
        /// The cabin.
        /// </value>
        /// <remarks></remarks>
        public string Cabin { get; set; }

        /// <summary>
        /// Gets or sets the cabin bed config.
        /// </summary>
        /// <value>
        /// The cabin bed config.
        /// </value>
        /// <remarks></remarks>
        public string CabinBedConfig { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        /// <remarks></remarks>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the confirmation number.
        /// </summary>
        /// <value>
        /// The confirmation number.
        /// </value>
        public string ConfirmationNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the deck.
        /// </summary>
        /// <value>
        /// The name of the deck.
        /// </value>
        /// <remarks></remarks>
        public string DeckName { get; set; }

        /// <summary>
        /// Gets or sets the number of Cruise.
        /// </summary>
        /// <value>
        /// The cruise number.
        /// </value>
        public int CruiseNumber { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the date balance due.
        /// </summary>
        /// <value>
        /// The date balance due.
        /// </value>
        /// <remarks></remarks>
        public DateTime DateBalanceDue { get; set; }

        /// <summary>
        /// Gets or sets the date balance received.
        /// </summary>
        /// <value>
        /// The date balance received.
        /// </value>
        /// <remarks></remarks>
        public DateTime DateBalanceReceived { get; set; }

        /// <summary>
        /// Gets or sets the date first deposit.
        /// </summary>
        /// <value>
        /// The date first deposit.
        /// </value>
        /// <remarks></remarks>
        public DateTime DateFirstDeposit { get; set; }
        
        /// <summary>
        /// Gets or sets the decimal positions.
        /// </summary>
        /// <value>
        /// The decimal positions.
        /// </value>
        /// <remarks></remarks>
        public int DecimalPositions { get; set; }


        /// <summary>
        /// Gets or sets the end port.
        /// </summary>
        /// <value>
        /// The end port.
        /// </value>
        /// <remarks></remarks>
        public string EndPort { get; set; }

        /// <summary>
        /// Gets or sets the exist itinerary.
        /// </summary>
        /// <value>
        /// The exist itinerary.
        /// </value>
        /// <remarks></remarks>
        public bool ExistItinerary { get; internal set; }

        /// <summary>
        /// Gets or sets the exist remarks.
        /// </summary>
        /// <value>
        /// The exist remarks.
        /// </value>
        /// <remarks></remarks>
        public bool ExistRemarks { get; internal set; }

        /// <summary>
        /// Gets or sets the type of the fare.
        /// </summary>
        /// <value>
        /// The type of the fare.
        /// </value>
        public string FareType { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        /// <remarks></remarks>
        public string Location { get; set; }

        /// <summary>
        /// Total People on the segment.
        /// </summary>
        public int NumberOfPassengers { get; set; }

        /// <summary>
        /// Package / itinerary code, Used to explain the segment in itinerary.
        /// </summary>
        public string PackageDescrition { get; set; }


        /// <summary>
        /// Cruise booking status.
        /// </summary>
        public string SegmentStatus { get; set; }

        /// <summary>
        /// Always Cruise for this class. It is part of the Equals comparison below.
        /// </summary>
        public override SegmentType SegmentType { get { return SegmentType.Cruise; } }

        /// <summary>
        /// Ship name.
        /// </summary>
        public string ShipName { get; set; }

        /// <summary>
        /// The properties below take part in Equals along with those above.
        /// </summary>
        public string SmokingPreferenceInclude { get; set; }

        public string StartPort { get; set; }

        public int Total { get; set; }

        public string Vendor { get; set; }

        public string VendorName { get; set; }


        public string DiningInclude { get; set; }

        public string DiningStatus { get; set; }



        /// <summary>
        /// Compares every property declared in this class plus SegmentType. Other members of
        /// Segment are not compared. Strings are compared by exact, case-sensitive value. DateTime
        /// values are compared by ticks only, so Kind is ignored. A new property has to be added
        /// here before it takes part in equality.
        /// </summary>
        public bool Equals(CruiseSegment other)
        {
            if (other == null)
            {
                // A null segment is never equal to this one.
                return false;
            }

            // Two segments with all strings null and all numbers and dates at their defaults
            // compare equal.
            return
                other.AdditionalText == AdditionalText &&
                other.AgentName == AgentName &&
                other.Cabin == Cabin &&
                other.CabinBedConfig == CabinBedConfig &&
                other.Category == Category &&
                other.ConfirmationNumber == ConfirmationNumber &&                      
                other.CruiseNumber == CruiseNumber &&
                other.Currency == Currency &&
                other.DateBalanceDue == DateBalanceDue &&
                other.DateBalanceReceived == DateBalanceReceived &&
                other.DateFirstDeposit == DateFirstDeposit &&
                other.DecimalPositions == DecimalPositions &&
                other.DeckName == DeckName &&                
                other.DiningInclude == DiningInclude &&
                other.DiningStatus == DiningStatus &&
                other.EndPort == EndPort &&
                other.ExistItinerary == ExistItinerary &&
                other.ExistRemarks == ExistRemarks &&
                other.FareType == FareType &&
                other.Location == Location &&
                other.NumberOfPassengers == NumberOfPassengers &&
                other.PackageDescrition == PackageDescrition &&
                other.SegmentStatus == SegmentStatus &&
                other.SegmentType == SegmentType &&
                other.ShipName == ShipName &&
                other.SmokingPreferenceInclude == SmokingPreferenceInclude &&
                other.StartPort == StartPort &&
                other.Total == Total &&
                other.Vendor == Vendor &&
                other.VendorName == VendorName; 
        }
        /// <summary>
        /// Any argument that is not a CruiseSegment, null included, falls back to a reference
        /// comparison with this instance, so the result is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            CruiseSegment segment = obj as CruiseSegment;
            if (segment == null)
            {
                return this == obj;
            }

            return Equals(segment);
        }
    }
}
