namespace Fenvato.TravelData.Search
{
    using System;

    /// <summary>Criteria for a car rental locations search.</summary>
    public sealed class CarRentalLocationsSearch
    {
        /// <summary>Gets or sets the search start date.</summary>
        public DateTime StartDate { get; set; }

        /// <summary>Gets or sets the search location.</summary>
        public IataLocation Location { get; set; }

        /// <summary>Gets or sets the vendor code for the search.</summary>
        public CarRentalVendor Vendor { get; set; }
                
        /// <summary>Gets or sets the city airport (boundary) for the search.</summary>
        public string ReferencePoint { get; set; }
        
        /// <summary>Verifies that all the required parameters to search for car rental locations has been populated.</summary>
        public void ValidateSearchParameters()
        {
            // DateTime.MinValue means the start date was never set.
            if (this.StartDate == DateTime.MinValue)
            {
                throw new System.InvalidOperationException("Start date must be set.");
            }

            // ReferencePoint cannot replace Location here, unlike in the car availability search.
            if (this.Location == null)
            {
                throw new System.InvalidOperationException("The location must be set.");
            }
        }
    }
}
