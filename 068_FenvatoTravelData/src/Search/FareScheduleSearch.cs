namespace Fenvato.TravelData.Search
{
    using System;
    using Fenvato.TravelData.Air;

    /// <summary>Provides fare schedule search criteria.</summary>
    public sealed class FareScheduleSearch
    {
        /// <summary>Initializes a new instance of the FareScheduleSearch class.</summary>
        public FareScheduleSearch()
        {
            // Every flag is cleared here; PenaltyAmount, the dates and BookingCode keep their
            // default values.
            this.InitializeSearch();
        }

        /// <summary>Gets or sets the air search object needed to perform the search.</summary>
        public AirAvailabilitySearch AirAvailability { get; set; }

        /// <summary>Gets or sets whether to search only for base fares (no taxes).</summary>
        public bool BaseFareOnly { get; set; }
               
        /// <summary>Gets or sets whether to search only based on a penalty amount.</summary>
        public bool IsPenaltySpecified { get; set; }

        /// <summary>Gets or sets the penalty amount to use in the fare schedule search.</summary>
        public int PenaltyAmount { get; set; }

        /// <summary>Gets or sets whether to include advance purchase restrictions in the search.</summary>
        public bool IsAdvancePurchase { get; set; }

        /// <summary>Gets or sets whether to include minimum stay restrictions in the search.</summary>
        public bool IsMinimumStay { get; set; }

        /// <summary>Gets or sets whether to include maximum stay restrictions in the search.</summary>
        public bool IsMaximumStay { get; set; }

        /// <summary>Gets or sets whether to search only for one-way itineraries.</summary>
        public bool IsOneWay { get; set; }

        /// <summary>Gets or sets whether to search only for return itineraries.</summary>
        public bool IsReturn { get; set; }

        /// <summary>Gets or sets whether to search without any restrictions.</summary>
        public bool NoRestriction { get; set; }

        /// <summary>Gets or sets the new travel date of the booking.</summary>
        public DateTime TravelDate { get; set; }

        /// <summary>Gets or sets the end date.</summary>
        public DateTime EndDate { get; set; }

        /// <summary>Gets or sets the booking code.</summary>
        public string BookingCode { get; set; }

        /// <summary>Initializes the fare schedule search.</summary>
        private void InitializeSearch()
        {
            // These assignments set the values a bool already defaults to, so the object matches a
            // freshly created one.
            this.BaseFareOnly = false;
            this.IsPenaltySpecified = false;
            this.NoRestriction = false;
            this.IsMaximumStay = false;
            this.IsMinimumStay = false;
            this.IsReturn = false;
            this.IsOneWay = false;
            this.IsAdvancePurchase = false; 
        }
    }
}
