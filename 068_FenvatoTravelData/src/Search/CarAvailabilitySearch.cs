namespace Fenvato.TravelData.Search
{
    using System;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Air;

    /// <summary>Criteria for a car availability search.</summary>
    public sealed class CarAvailabilitySearch
    {
        /// <summary>
        /// Initializes a new instance of the CarAvailabilitySearch class.
        /// </summary>
        public CarAvailabilitySearch()
        {
            // The collections are created here so that every constructor leaves them non-null and
            // validation can read Count without null checks.
            this.CarRentalVendors = new Collection<CarRentalVendor>();
            this.CarTypes = new Collection<CarType>();
            this.FrequentRenterOrCorporateDiscountIdentifiers = new Collection<FrequentCarRenterOrCorporateDiscount>();
            this.SpecificLocations = new Collection<CarVendorLocation>();
            this.SpecificDropOffLocations = new Collection<CarVendorLocation>();
            this.SpecialEquipment = new Collection<VehicleSpecialEquipment>();
        }

        /// <summary>
        /// Initializes a new instance of the CarAvailabilitySearch class.
        /// </summary>
        /// <param name="arrivalSegment">Arrival segment for which car availability is being looked up.</param>
        public CarAvailabilitySearch(AirSegment arrivalSegment)
            : this()
        {
            // Checked before any member of arrivalSegment is read, so a null segment fails with
            // the parameter name rather than a NullReferenceException.
            if (arrivalSegment == null)
            {
                throw new ArgumentNullException("arrivalSegment");
            }

            this.ArrivalSegment = arrivalSegment;
            // The car is picked up when the flight lands, so pickup takes the segment's end time
            // and its destination.
            this.PickupDateTime = arrivalSegment.EndDateTime;
            this.Location = arrivalSegment.Destination;
            // The segment-based constructors always start as an airport terminal pickup; callers
            // can change LocationType afterwards.
            this.LocationType = CarPickupLocation.AirportTerminal;
        }

        /// <summary>
        /// Initializes a new instance of the CarAvailabilitySearch class for when a car is required to be both 
        /// dropped-off and picked-up at the airport terminal.
        /// </summary>
        /// <param name="arrivalSegment">Arrival segment in the itinerary to determine the pick-up date/time.</param>
        /// <param name="departureSegment">Departure segment in the itinerary to determine the drop-off date/time.</param>
        public CarAvailabilitySearch(AirSegment arrivalSegment, AirSegment departureSegment)
            : this(arrivalSegment)
        {
            // The chained constructor has already run, so arrivalSegment was checked there and
            // this second check can never throw.
            if (departureSegment == null)
            {
                throw new ArgumentNullException("departureSegment");
            }
            if (arrivalSegment == null)
            {
                throw new ArgumentNullException("arrivalSegment");
            }

            this.DepartureSegment = departureSegment;
            // The car is dropped off when the outbound flight leaves, so drop-off takes the
            // departure segment's start time.
            this.DropOffDateTime = departureSegment.StartDateTime;

            // DropOffLocation stays null when the flight leaves from the airport it arrived at,
            // which means a return to the pickup location. It is set only for a one-way rental,
            // for example arriving at one airport and departing from another.
            if (!departureSegment.Origin.Equals(arrivalSegment.Destination))
            {
                this.DropOffLocation = departureSegment.Origin;
            }
        }

        /// <summary>Gets or sets sort order for car availability record.</summary>
        public CarAvailabilitySortOrder SortOrder { get; set; }

        /// <summary>Gets or sets pick-up date and time of car segment.</summary>
        public DateTime PickupDateTime { get; set; }

        /// <summary>Pick Up Time.</summary>
        public string PickUpTime { get; set; }

        /// <summary>Gets or sets drop-off date and time of car segment.</summary>
        public DateTime DropOffDateTime { get; set; }

        /// <summary>Drop off time.</summary>
        public string DropOffTime { get; set; }

        /// <summary>Gets or sets location of car segment.</summary>
        public IataLocation Location { get; set; }

        /// <summary>Gets or sets reference point of car segment.</summary>
        public string ReferencePoint { get; set; }

        /// <summary>Gets specific locations of car vendors to include in search.</summary>
        public Collection<CarVendorLocation> SpecificLocations { get; private set; }

        /// <summary>Gets drop-off locations for car segment.</summary>
        public Collection<CarVendorLocation> SpecificDropOffLocations { get; private set; }

        /// <summary>Gets or sets location type of car segment.</summary>
        public CarPickupLocation LocationType { get; set; }

        /// <summary>Gets or sets location preference of car segment.</summary>
        public LocationPreference LocationPreference { get; set; }

        /// <summary>Gets or sets drop-off location of car segment.</summary>
        public IataLocation DropOffLocation { get; set; }

        /// <summary>Gets or sets whether to pick up and drop off in different locations.</summary>
        public bool ShowDropOffLocation { get; set; }

        /// <summary>Gets the associated arrival segment in the itinerary.</summary>
        public AirSegment ArrivalSegment { get; private set; }

        /// <summary>Gets the associated departure segment in the itinerary.</summary>
        public AirSegment DepartureSegment { get; private set; }

        /// <summary>Gets or sets distance indication for search.</summary>
        public DistanceIndication DistanceSearch { get; set; }

        /// <summary>Gets or sets vehicle code for search.</summary>
        public string RateCategory { get; set; }

        /// <summary>Gets or sets rental rate type for search.</summary>
        public CarRateType RateType { get; set; }

        /// <summary>Gets or sets currency for search.</summary>
        public Currency Currency { get; set; }

        /// <summary>Gets or sets specific contractual rate code for search.</summary>
        public string SpecificRateCode { get; set; }

        /// <summary>Gets or sets whether to only include guaranteed rates in search.</summary>
        public bool GuaranteedRatesOnly { get; set; }

        /// <summary>Gets or sets whether to only include unlimited mileage rates in search.</summary>
        public bool UnlimitedMileageOnly { get; set; }

        /// <summary>Gets types of cars to search for.</summary>
        public Collection<CarType> CarTypes { get; private set; }

        /// <summary>Gets list of vendors to search for.</summary>
        public Collection<CarRentalVendor> CarRentalVendors { get; private set; }

        /// <summary>Gets or sets lowest daily rated to search for.</summary>
        public int LowestRate { get; set; }

        /// <summary>Gets or sets highest daily rate to search for.</summary>
        public int HighestRate { get; set; }

        /// <summary>Gets or sets whether to retrieve unvalidated car availability rates.</summary>
        public bool UnvalidatedRates { get; set; }

        /// <summary>Gets the frequent renter or corporate discount to search for.</summary>
        public Collection<FrequentCarRenterOrCorporateDiscount> FrequentRenterOrCorporateDiscountIdentifiers { get; private set; }

        /// <summary>Gets or sets whether to search while ignoring the rental vendor filtering in the travel screen.</summary>
        public bool IgnoreTravelScreenPreferences { get; set; }

        /// <summary>Gets special equipment vehicles type for search.</summary>
        public Collection<VehicleSpecialEquipment> SpecialEquipment { get; private set; }

        /// <summary>Gets or sets Booking source for GARRINO.</summary>
        public string BookingSource { get; set; }

        /// <summary>Gets or sets Customer ID for GARRINO.</summary>
        public string CustomerID { get; set; }

        /// <summary>Gets or sets number of vehicles for GARRINO.</summary>
        public int NoOfVehicle { get; set; }

        /// <summary>Gets or sets frequent flyer number for GARRINO.</summary>
        public string FrequentFlyerNumber { get; set; }

        /// <summary>Gets or sets the segment number.</summary>
        public int SegmentNumber { get; set; }

        /// <summary>Verifies that all the required parameters to search for car availability has been populated.</summary>
        public void ValidateSearchParameters()
        {
            // DateTime.MinValue is the default of an unset DateTime, so it stands for "not set"
            // here and in the drop-off check.
            if (this.PickupDateTime == DateTime.MinValue)
            {
                throw new System.InvalidOperationException("Pickup date and time must be set.");
            }

            if (this.DropOffDateTime == DateTime.MinValue)
            {
                throw new System.InvalidOperationException("Drop-off date and time must be set.");
            }

            // Either an IATA location or a reference point is enough to place the search; only
            // both missing is rejected.
            if (this.Location == null && this.ReferencePoint == null)
            {
                throw new System.InvalidOperationException("Location or reference point must be set.");
            }

            // Up to four vendors and three car types are allowed per request; the equal counts
            // pass.
            if (this.CarRentalVendors.Count > 4)
            {
                throw new System.InvalidOperationException("A maximum of four vendors can be searched in one request.");
            }

            if (this.CarTypes.Count > 3)
            {
                throw new System.InvalidOperationException("A maximum of three car types can be searched in one request.");
            }

            // Specific rate code
            if (!string.IsNullOrEmpty(this.SpecificRateCode) && this.CarRentalVendors.Count != 1 && (this.SpecificLocations.Count == 0 || this.SpecificLocations[0].Vendor == null))
            {
                throw new System.InvalidOperationException("When searching for a specific rate code, exactly one car vendor must be specifies.");
            }
        }

        /// <summary>Verifies that all the required parameters to search for car availability has been populated.</summary>
        public void ValidateSearchParametersGarrino()
        {
            // Same checks as ValidateSearchParameters, except there is no specific rate code rule
            // on this path.
            if (this.PickupDateTime == DateTime.MinValue)
            {
                throw new System.InvalidOperationException("Pickup date and time must be set.");
            }

            if (this.DropOffDateTime == DateTime.MinValue)
            {
                throw new System.InvalidOperationException("Drop-off date and time must be set.");
            }

            if (this.Location == null && this.ReferencePoint == null)
            {
                throw new System.InvalidOperationException("Location or reference point must be set.");
            }

            if (this.CarRentalVendors.Count > 4)
            {
                throw new System.InvalidOperationException("A maximum of four vendors can be searched in one request.");
            }

            if (this.CarTypes.Count > 3)
            {
                throw new System.InvalidOperationException("A maximum of three car types can be searched in one request.");
            }
        }
    }
}
