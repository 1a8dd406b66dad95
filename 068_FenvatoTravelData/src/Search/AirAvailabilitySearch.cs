using System;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Search
{
    /// <summary>
    /// Represents an Air Availability Search.  It is the information required to send to the
    /// Air Availabilty shared service in order to retrieve a list of available flights for a specific city pairing on a date.
    /// </summary>
    public sealed class AirAvailabilitySearch : System.ICloneable
    {
        /// <summary>
        /// Stored in minutes; the setter allows only 0 or 60 through 960.
        /// </summary>
        private int overrideConnectionGroundTime;

        /// <summary>
        /// Initializes a new instance of the AirAvailabilitySearch class.
        /// </summary>
        public AirAvailabilitySearch()
        {
            // Every list starts empty rather than null, so validation and Clone can read Count and
            // enumerate them without null checks.
            CarrierSearchItems = new Collection<Fenvato.TravelData.Search.CarrierSearchItem>();
            ConnectionPoints = new Collection<Fenvato.TravelData.Search.ConnectionPointSearchItem>();
            // All flight and connection types are allowed by default, which satisfies the rule in
            // ValidateSearchParameters that at least one flight type be included.
            IncludeDirectFlights = true;
            IncludeDirectNonstopFlights = true;
            IncludeOnlineConnections = true;
            IncludeInterlineConnections = true;
            AllowOneConnection = true;
            AllowTwoConnections = true;
            AllowThreeConnectionsAndMore = true;
            AllowFactoryToDetermineCityOrAirportForOrigin = false;
            AllowFactoryToDetermineCityOrAirportForDestination = false;
            this.ExcludeTransportationType = Fenvato.TravelData.ExcludeTransportationType.None;
            SpecificClasses = new System.Collections.ObjectModel.Collection<char>();
            ExcludeOpenJaw = false;
            PermittedBookingCodes = new System.Collections.ObjectModel.Collection<string>();
            ProhibitedBookingCodes = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Initializes a new instance of the AirAvailabilitySearch class given a starting parameter set.
        /// </summary>
        /// <param name="originCode">Three-charactaer airport or city code for origin.</param>
        /// <param name="destinationCode">Three-character airport or city code for destination.</param>
        /// <param name="departureDate">The City-to-City departure date.</param>
        public AirAvailabilitySearch(string originCode, string destinationCode, DateTime departureDate)
            : this()
        {
            DepartureDate = departureDate;
            // Both ends are created as AirportOrCityAirportPreferred; other location types need
            // Origin or Destination to be set afterwards.
            Origin = new IataLocation(originCode, LocationType.AirportOrCityAirportPreferred);
            Destination = new IataLocation(destinationCode, LocationType.AirportOrCityAirportPreferred);
        }

        /// <summary>
        /// Gets or sets the departure airport or city for the City-to-City pairing based on departure date <see cref="DepartureDate"/>.
        /// </summary>
        public IataLocation Origin { get; set; }

        /// <summary>
        /// Gets or sets the arrival airport or city for the City-to-City pairing based on departure date <see cref="DepartureDate"/>.
        /// </summary>
        public IataLocation Destination { get; set; }

        /// <summary>
        /// Gets or sets the departure date-time for the City-to-City pairing based on departure date <see cref="DepartureDate"/>.
        /// </summary>
        public DateTime DepartureDate { get; set; }

        /// <summary>
        /// Gets or sets the specific class to search.  Leave empty to have no specific class search.
        /// </summary>
        /// <remarks><para>You can set a value between A-Z.</para>
        /// <para>Only one class can be set.  For multiple classes, see SpecificClasses <seealso cref="SpecificClasses"/>.</para>
        /// <para>A non-alpha character will cause <see cref="ValidateSearchParameters"/> to throw an InvalidOperationException.</para>
        /// </remarks>
        public char SpecificClass { get; set; }

        /// <summary>
        /// Gets the specific classes to search.  Clear the collection to have no specific classes search.
        /// </summary>
        public System.Collections.ObjectModel.Collection<char> SpecificClasses { get; internal set; }

        /// <summary>
        /// Gets or sets a value whether the search should allow similar booking classes.
        /// </summary>
        public bool AllowSimilarClass { get; set; }

        /// <summary>
        /// Gets or sets whether a widen search should be performed for the booking codes.  This is useful when you do not limit to the
        /// class of service, the code returned from <see cref="ClassOfService"/> will be used for the widen search.
        /// </summary>
        public bool WidenSearch { get; set; }

        /// <summary>
        /// Gets a value indicating whether the preferred time is used.
        /// </summary>
        public bool UsePreferredTime { get; internal set; }

        /// <summary>
        /// Gets or sets the departure time of day for the flights in the search requests.
        /// </summary>
        public TimeSpan? Time { get; set; }

        /// <summary>
        /// Gets or sets the time window start for a search by departure time.
        /// </summary>
        public TimeSpan? TimeWindowStart { get; set; }

        /// <summary>
        /// Gets or sets the time window end for a search by departure time.
        /// </summary>
        public TimeSpan? TimeWindowEnd { get; set; }

        /// <summary>
        /// Gets or sets the specified direct access carrier for the request.
        /// </summary>
        /// <remarks>You cannot have both a Direct Access Carrier and CarrierSearchItems in an Air Availability Search request.</remarks>
        public AirVendor DirectAccessCarrier { get; set; }

        /// <summary>
        /// Gets the collection of carrier filters.
        /// </summary>
        public Collection<Fenvato.TravelData.Search.CarrierSearchItem> CarrierSearchItems { get; private set; }

        /// <summary>
        /// Gets the collection of connection points.
        /// </summary>
        public Collection<ConnectionPointSearchItem> ConnectionPoints { get; private set; }

        /// <summary>
        /// Gets or sets whether the specified connection points should be excluded.
        /// </summary>
        public bool SpecifiedConnectionPointsShouldBeExcluded { get; set; }

        /// <summary>
        /// Gets or sets whether only specified connection points.
        /// </summary>
        public bool SpecifiedRoutingOnlyUsingConnectionPoints { get; set; }

        /// <summary>
        /// Gets or sets the exclude ad indicator.
        /// </summary>
        public string ExcludeAdIndicator { get; set; }

        /// <summary>
        /// Gets or sets whether tp override the connection ground time
        /// </summary>
        /// <remarks>
        /// <para>If OverrideConnectionGroundTime is between 1 and 59 inclusive, an exception will be thrown.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">OverrideConnectionGroundTime is set between 1 and 59 inclusive.</exception>
        /// <exception cref="ArgumentOutOfRangeException">OverrideConnectionGroundTime is less negative or greater than 960 (16 hours).</exception>
        public int OverrideConnectionGroundTime
        {
            get
            {
                return overrideConnectionGroundTime;
            }

            set
            {
                // Zero means no override, so 1 to 59 minutes is rejected; for example 45 throws
                // and 60 is accepted.
                if (value < 60 && value > 0)
                {
                    throw new ArgumentOutOfRangeException("value", Fenvato.TravelData.Properties.NonLocalizableResources.AirAvailabilitySearch_OverrideConnectionGroundTime_ArgumentOutOfRange);
                }

                // 960 minutes is the 16 hour ceiling; 961 and above throw.
                if (value > 960) // 16 hours
                {
                    throw new ArgumentOutOfRangeException("value", Fenvato.TravelData.Properties.NonLocalizableResources.AirAvailabilitySearch_OverrideConnectionGroundTime_ArgumentOutOfRange);
                }

                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Fenvato.TravelData.Properties.NonLocalizableResources.AirAvailabilitySearch_OverrideConnectionGroundTime_ArgumentOutOfRange);
                }

                // Only 0 or 60 through 960 inclusive get here.
                overrideConnectionGroundTime = value;
            }
        }

        /// <summary>
        /// Gets or sets whether direct non-stop flights should be included in search responses.
        /// </summary>
        public bool IncludeDirectNonstopFlights { get; set; }

        /// <summary>
        /// Gets or sets whether direct flights should be included in search responses.
        /// </summary>
        public bool IncludeDirectFlights { get; set; }

        /// <summary>
        /// Gets or sets whether online connections should be included in search responses.
        /// </summary>
        public bool IncludeOnlineConnections { get; set; }

        /// <summary>
        /// Gets or sets whether interline connections should be included in search responses.
        /// </summary>
        public bool IncludeInterlineConnections { get; set; }

        /// <summary>
        /// Gets or sets whether search responses for direct flights will include one connection.
        /// </summary>
        public bool AllowOneConnection { get; set; }

        /// <summary>
        /// Gets or sets whether search responses for direct flights will include two connections.
        /// </summary>
        public bool AllowTwoConnections { get; set; }

        /// <summary>
        /// Gets or sets whether search responses for direct flights will include three or more connections.
        /// </summary>
        public bool AllowThreeConnectionsAndMore { get; set; }

        /// <summary>
        /// Gets or sets the number of passengers the search availability is being performed for.
        /// </summary>
        public int NumberOfPassengers { get; set; }

        /// <summary>
        /// Gets or sets the class of service for which given flights will be searched.
        /// </summary>
        public ClassOfService ClassOfService { get; set; }

        /// <summary>
        /// Gets or sets whether travel profile and/or branch level preferences should be ignored when performing the search.
        /// </summary>
        /// <remarks>You can ignore one, multiple, or all of the following preferences when performing a
        /// search: Minimum Connect Time, Maximum Connect Time, Overhead Penalty/Bonus, Prefers
        /// Online/Interline Routings, Prefers X/Direct Routings, and Prefers Non-Stop/Connecting
        /// Routings.</remarks>
        public bool IgnoreTravelScreenPreferences { get; set; }

        /// <summary>
        /// Gets or sets whether search should consider if the origin would resolve to a city, an airport (in case of multi-airport city), or both.
        /// </summary>
        public bool AllowFactoryToDetermineCityOrAirportForOrigin { get; set; }

        /// <summary>
        /// Gets or sets whether search should perform an expanded search and include nearby airports based on distance encompassed.
        /// </summary>
        public bool ExpandOrigin { get; set; }

        /// <summary>
        /// Gets or sets whether search should perform an expanded search and include nearby airports based on distance given.
        /// </summary>
        public bool ExpandDestination { get; set; }

        /// <summary>
        /// Gets or sets whether search should complete a widen search which includes option from a lower class of service.
        /// </summary>
        public bool AllowCabinDowngradeForLowCostFareSearch { get; set; }

        /// <summary>
        /// Gets or sets whether search should complete a widen search which includes option from nearby permitted class of service.
        /// </summary>
        public bool IsPermittedCabin { get; set; }

        /// <summary>
        /// Gets or sets whether  search should consider if the destination would resolve to a city, an airport (in case of multi-airport city), or both.
        /// </summary>
        public bool AllowFactoryToDetermineCityOrAirportForDestination { get; set; }

        /// <summary>
        /// Gets or sets the order for which search results will be sorted.
        /// </summary>
        public ResultSortOrder SortOrder { get; set; }

        /// <summary>
        /// Offset mapping of flight number to class of service.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, (ClassOfService ClassOfService, bool IsNegotiatedFare)> ClassOfServicePerSector { get; internal set; }

        /// <summary>
        /// Gets or sets the specific carrier that the search should be limited to.
        /// </summary>
        /// <remarks>If the specific airline code is not a valid form, no results will be returned.</remarks>
        public AirVendor SpecificAirline { get; set; }

        /// <summary>
        /// Gets or sets the specific flight number to search for.
        /// </summary>
        public int SpecificFlightNumber { get; set; }

        /// <summary>
        /// Gets or sets whether search should perform a widen search in a forward or backward manner.
        /// </summary>
        public char AllowFwdBwdSearch { get; set; }

        /// <summary>
        /// Gets or sets whether search should exclude waitlists from flights.
        /// </summary>
        /// <remarks>Leave empty to not specify setting</remarks>
        public char WaitListIndicator { get; set; }

        /// <summary>
        /// Gets or sets whether search should remove open jaw options from the response.
        /// </summary>
        public bool ExcludeOpenJaw { get; set; }

        /// <summary>
        /// Gets or sets the collection of booking codes to include in the search.
        /// If not defined it will not include any restrictions for codes.
        /// Separate multiple codes using a pipe (|).
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> PermittedBookingCodes { get; set; }

        /// <summary>
        /// Gets or sets the collection of booking codes to exclude in the search.
        /// If not defined it will not exclude any restrictions for codes.
        /// Separate multiple codes using a pipe (|).
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> ProhibitedBookingCodes { get; set; }

        /// <summary>
        /// Gets or sets whether to exclude bus/train transport type results.
        /// </summary>
        /// <remarks>For Sabre: Set to ExcludeTransportationType.ExludeBusTrain (X) to exclude bus and train results from availability, defaulted to
        /// None (0) to not exclude any transportation type.</remarks>
        public ExcludeTransportationType ExcludeTransportationType { get; set; }

        /// <summary>
        /// Gets or sets the number of segments to retrieve in each search attempt.
        /// </summary>
        public int SegmentsToRetieve { get; set; }

        /// <summary>
        /// Gets or sets the line number for the fare to be priced with.
        /// </summary>
        /// <remarks>Set to an empty string to no specify a fare display line number.</remarks>
        public string FareDisplayLineNumber { get; set; }

        /// <summary>
        /// Gets or sets the seamless connectivity id.
        /// </summary>
        public string SccId { get; set; }

        /// <summary>
        /// Gets or sets the channel id.
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// Gets or sets whether search should exclude trains from the search results.
        /// </summary>
        /// <remarks>For Worldspan/Elsavan: Set to X to exclude all train results from Stival availability</remarks>
        public char RailIndicator { get; set; }

        /// <summary>
        /// Gets or sets an indicator for Retail Content Branded Search.
        /// </summary>
        public bool IsRcbCarrierSpecificAirSearch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it will search the Elsavan preference for allowing results with marketing code share flights.
        /// </summary>
        /// <remarks>Worldspan/Elsavan Specific</remarks>
        public bool ExcludeCodeShareMarketingFlightOptions { get; set; }

        /// <summary>
        /// Gets or sets post process source for airs. RestAPI - Refer to UAPI Constant "TransactionConstants".
        /// Applicable to IRJAIR availability and SearchFlightAvailabity.
        /// </summary>
        public string TransactionSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include journey times for slices and links.
        /// </summary>
        public bool JourneyTimeRequested { get; set; }

        /// <summary>
        /// Gets the GDS Type
        /// </summary>
        /// <remarks>If null, will use the facade's ServiceIdentifier</remarks>
        public Gds GdsType { get; internal set; }

        /// <summary>
        /// Gets or sets whether to search group search availabilites
        /// </summary>
        public bool IsGroupAvailabilitySearch { get; set; }

        /// <summary>
        /// Gets or sets whether to run a group availabilites search with  AIRAVAIL>IAGT
        /// </summary>
        public bool IsIntegratedGroupAvailabilitySearch { get; set; }

        /// <summary>
        /// Validates the search parameters.
        /// </summary>
        /// <param name="requireTimeWindowForTime">Indicates whether the time window should be validated.</param>
        public void ValidateSearchParameters(bool requireTimeWindowForTime)
        {
            if (requireTimeWindowForTime)
            {
                // The time window is needed for Time only when the caller asks; otherwise Time may
                // be set alone.
                if (Time.HasValue)
                {
                    if (!TimeWindowStart.HasValue || !TimeWindowEnd.HasValue)
                    {
                        throw new InvalidOperationException("If departure time is given, time window start and end must also be set.");
                    }
                }
            }

            // The window start and end must be set together; either alone fails.
            if (TimeWindowStart.HasValue)
            {
                if (!TimeWindowEnd.HasValue)
                {
                    throw new InvalidOperationException("If the time window start time is set, the end time must also be set.");
                }
            }

            if (TimeWindowEnd.HasValue)
            {
                if (!TimeWindowStart.HasValue)
                {
                    throw new InvalidOperationException("If the time window end time is set, the start time must also be set.");
                }
            }

            if (Origin == null)
            {
                throw new InvalidOperationException("Origin must be set.");
            }

            if (Destination == null)
            {
                throw new InvalidOperationException("Destination must be set.");
            }

            // The null char '\0' means no class; anything else must be a letter.
            if (SpecificClass != '\0')
            {
                // char.IsLetter accepts any Unicode letter, not only A to Z.
                if (char.IsLetter(SpecificClass))
                {
                    // ok
                }
                else
                {
                    throw new InvalidOperationException("Specific class must be left blank or set to a letter.");
                }
            }

            if (DirectAccessCarrier != null)
            {
                // A direct access carrier and carrier filters are mutually exclusive.
                if (CarrierSearchItems.Count > 0)
                {
                    throw new InvalidOperationException("When direct access carrier is set, no carriers can be added to carrier search items.");
                }
            }

            // Only the four Include flags count here; the Allow connection flags may all be false
            // without failing.
            if (!IncludeDirectFlights && !IncludeDirectNonstopFlights && !IncludeInterlineConnections && !IncludeOnlineConnections)
            {
                throw new InvalidOperationException("At least one type of flights (e.g. direct flights) must be allowed.");
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // base.ToString() appends the type name after the city pair and date.
            return string.Format(
                "{0}-{1} {2}, {3}",
                this.Origin,
                this.Destination,
                this.DepartureDate,
                base.ToString());
        }

        /// <summary>
        /// Creates a clone of this object.
        /// </summary>
        /// <returns>The clone object.</returns>
        public object Clone()
        {
            // Throws NullReferenceException when Origin or Destination is null; the copy then takes
            // Origin and Destination from the original, so their location type is kept.
            AirAvailabilitySearch clone = new AirAvailabilitySearch(Origin.Code, Destination.Code, DepartureDate)
            {
                Origin = Origin,
                Destination = Destination,
                AllowCabinDowngradeForLowCostFareSearch = AllowCabinDowngradeForLowCostFareSearch,
                AllowFactoryToDetermineCityOrAirportForDestination = AllowFactoryToDetermineCityOrAirportForDestination,
                AllowFactoryToDetermineCityOrAirportForOrigin = AllowFactoryToDetermineCityOrAirportForOrigin,
                AllowFwdBwdSearch = AllowFwdBwdSearch,
                AllowOneConnection = AllowOneConnection,
                AllowSimilarClass = AllowSimilarClass,
                AllowThreeConnectionsAndMore = AllowThreeConnectionsAndMore,
                AllowTwoConnections = AllowTwoConnections,
                ClassOfService = ClassOfService,
                DirectAccessCarrier = this.DirectAccessCarrier,
                ExcludeOpenJaw = ExcludeOpenJaw,
                ExcludeTransportationType = ExcludeTransportationType,
                ExpandDestination = ExpandDestination,
                ExpandOrigin = ExpandOrigin,
                FareDisplayLineNumber = FareDisplayLineNumber,
                IgnoreTravelScreenPreferences = IgnoreTravelScreenPreferences,
                IsRcbCarrierSpecificAirSearch = IsRcbCarrierSpecificAirSearch,
                IncludeDirectFlights = IncludeDirectFlights,
                IncludeDirectNonstopFlights = IncludeDirectNonstopFlights,
                IncludeInterlineConnections = IncludeInterlineConnections,
                IncludeOnlineConnections = IncludeOnlineConnections,
                OverrideConnectionGroundTime = OverrideConnectionGroundTime,
                NumberOfPassengers = NumberOfPassengers,
                PermittedBookingCodes = PermittedBookingCodes == null ? null : new System.Collections.ObjectModel.Collection<string>(new System.Collections.Generic.List<string>(PermittedBookingCodes)),
                ProhibitedBookingCodes = ProhibitedBookingCodes == null ? null : new System.Collections.ObjectModel.Collection<string>(new System.Collections.Generic.List<string>(ProhibitedBookingCodes)),
                RailIndicator = RailIndicator,
                SegmentsToRetieve = SegmentsToRetieve,
                SortOrder = SortOrder,
                SpecificAirline = SpecificAirline,
                SpecificClass = SpecificClass,
                SpecificClasses = SpecificClasses == null ? null : new System.Collections.ObjectModel.Collection<char>(new System.Collections.Generic.List<char>(SpecificClasses)),
                SpecificFlightNumber = SpecificFlightNumber,
                SpecifiedConnectionPointsShouldBeExcluded = SpecifiedConnectionPointsShouldBeExcluded,
                SpecifiedRoutingOnlyUsingConnectionPoints = SpecifiedRoutingOnlyUsingConnectionPoints,
                WidenSearch = WidenSearch,
                WaitListIndicator = WaitListIndicator,
                UsePreferredTime = UsePreferredTime,
                TimeWindowEnd = TimeWindowEnd,
                TimeWindowStart = TimeWindowStart,
                Time = Time,
                DepartureDate = DepartureDate,
                SccId = SccId,
                ChannelId = ChannelId,
                TransactionSource = TransactionSource,
                IsGroupAvailabilitySearch = IsGroupAvailabilitySearch,
                IsIntegratedGroupAvailabilitySearch = IsIntegratedGroupAvailabilitySearch,
                IsPermittedCabin = IsPermittedCabin,
                JourneyTimeRequested = JourneyTimeRequested,
                ExcludeAdIndicator = ExcludeAdIndicator,
                ClassOfServicePerSector = ClassOfServicePerSector == null ? null : new System.Collections.Generic.Dictionary<int, (ClassOfService ClassOfService, bool IsNegotiatedFare)>(ClassOfServicePerSector)
            };

            // New carrier and connection collections are built, but the items in them are the same
            // object references as in the original.
            foreach (Fenvato.TravelData.Search.CarrierSearchItem carrier in CarrierSearchItems)
            {
                clone.CarrierSearchItems.Add(carrier);
            }

            foreach (ConnectionPointSearchItem connection in ConnectionPoints)
            {
                clone.ConnectionPoints.Add(connection);
            }

            return clone;
        }
    }
}
