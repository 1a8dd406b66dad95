using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// This class represents a single AirSegment.
    /// </summary>
    public sealed class AirSegment : Segment, ICloneable 
    {
        /// <summary>
        /// The setter of FactoryProviderCode stores its value here and also copies it into
        /// DataSource, so the two stay in step.
        /// </summary>
        private string factoryProviderCode;
        private ReadOnlyCollection<AirAvailabilityInfo> _readOnlyAirAvailabilityInfos;
        private List<AirAvailabilityInfo> _underlyingAirAvailabilityInfos;
        private ReadOnlyCollection<FlightDetailInfo> _readOnlyFlightDetailsInfos;
        private List<FlightDetailInfo> _underlyingFlightDetailsInfos;
        /// <summary>
        /// This getter creates the backing list and its read-only view together the first time it
        /// is needed. Add methods go through it, so adding to an untouched segment never hits a
        /// null list.
        /// </summary>
        private List<AirAvailabilityInfo> UnderlyingAirAvailabilityInfos
        {
            get
            {
                // The same helper call runs in the public getter, so either path can be the first
                // to create the list and its wrapper.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<AirAvailabilityInfo>(ref this._underlyingAirAvailabilityInfos, ref this._readOnlyAirAvailabilityInfos);
                return this._underlyingAirAvailabilityInfos;
            }
        }

        private List<FlightDetailInfo> UnderlyingFlightDetailsInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FlightDetailInfo>(ref this._underlyingFlightDetailsInfos, ref this._readOnlyFlightDetailsInfos);
                return this._underlyingFlightDetailsInfos;
            }
        }

        /// <summary>
        /// Constructor of Airsegment with minimal parameters
        /// </summary>
        /// <param name="carrier">Airvendor object containing Carrier details</param>
        /// <param name="flightNumber">Flight number</param>
        /// <param name="origin">IataLocation object containing origin Details</param>
        /// <param name="destination">IataLocation object containing destination Details</param>
        /// <param name="bookingClass">Booking Class like Y,U etc..</param>
        /// <param name="departureDateTime">departure Time and Date</param>
        /// <param name="arrivalDateTime">Arrival Time and Date</param>
        public AirSegment(AirVendor carrier, int flightNumber, IataLocation origin, IataLocation destination, string bookingClass, DateTime departureDateTime, DateTime arrivalDateTime)
            : this()
        {
            // This constructor always sets RequestStatus to NormalSell. The longer overload
            // overwrites it afterwards.
            this.Carrier = carrier;
            this.FlightNumber = flightNumber;
            this.Origin = origin;
            this.Destination = destination;
            this.BookingClass = bookingClass;
            this.StartDateTime = departureDateTime;
            this.EndDateTime = arrivalDateTime;
            this.RequestStatus = AirSegmentRequestStatus.NormalSell;
        }

        /// <summary>
        /// Constructor of Airsegment object with all parameters
        /// </summary>
        /// <param name="carrier">Airvendor object containing Carrier details</param>
        /// <param name="flightNumber">Flight number</param>
        /// <param name="origin">IataLocation object containing origin Details</param>
        /// <param name="destination">IataLocation object containing destination Details</param>
        /// <param name="bookingClass">Booking Class like Y,U etc..</param>
        /// <param name="departureDateTime">departure Time and Date</param>
        /// <param name="arrivalDateTime">Arrival Time and Date</param>
        /// <param name="requestStatus">Type of flight segment request status, open, normal, etc.</param>
        /// <param name="connectingSegment">If a connecting flight, this argument will be the connecting AirSegment, otherwise null.</param>
        public AirSegment(AirVendor carrier, int flightNumber, IataLocation origin, IataLocation destination, string bookingClass, DateTime departureDateTime, DateTime arrivalDateTime, AirSegmentRequestStatus requestStatus, AirSegment connectingSegment)
            : this(carrier, flightNumber, origin, destination, bookingClass, departureDateTime, arrivalDateTime)
        {
            this.RequestStatus = requestStatus;
            // Linking updates both segments: each one points at the other and both get Connection
            // set to true. A null argument leaves this segment unconnected.
            if (connectingSegment != null)
            {
                this.ConnectingFromSegment = connectingSegment;
                this.Connection = true;
                // The earlier segment is changed by this call. If it already pointed to another
                // onward segment, that link is replaced.
                connectingSegment.ConnectingToSegment = this;
                connectingSegment.Connection = true;
            }
        }

        /// <summary>
        /// FareLinkList and FactoryHostTokenValues are created here, so every constructor path has
        /// them non-null before the public constructors assign any fields.
        /// </summary>
        internal AirSegment()
        {
            this.FareLinkList = new List<AirSegmentFareLink>();
            this.FactoryHostTokenValues = new Dictionary<string, string>();
        }

        /// <summary>
        /// AirAvailabilityInfos property of AirSegment class.
        /// </summary>
        public ReadOnlyCollection<AirAvailabilityInfo> AirAvailabilityInfos
        {
            get
            {
                // The list is created on first read, so this property never returns null, even
                // before anything has been added.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<AirAvailabilityInfo>(ref this._underlyingAirAvailabilityInfos, ref this._readOnlyAirAvailabilityInfos);
                return this._readOnlyAirAvailabilityInfos;
            }
        }

        /// <summary>
        /// FlightDetailInfos property of AirSegment class.
        /// </summary>
        public ReadOnlyCollection<FlightDetailInfo> FlightDetailInfos
        {
            get
            {
                // As with the availability infos, the first read creates the list, so this
                // property returns an empty collection rather than null.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FlightDetailInfo>(ref this._underlyingFlightDetailsInfos, ref this._readOnlyFlightDetailsInfos);
                return this._readOnlyFlightDetailsInfos;
            }
        }

        /// <summary>
        /// Set only internally; nothing in this class reads it.
        /// </summary>
        public bool AirportChange { get; internal set; }
        /// <summary>
        /// Key to access APIS requirement information from air pricing solutions
        /// </summary>
        public string APISRequirementReference { get; internal set; }
        /// <summary>
        /// Holds the Air code based on IATA 555b Standard list
        /// </summary>
        public APISRequirement APISRequirement { get; internal set; }
        /// <summary>
        /// Amenities details for the sistem
        /// </summary>
        public Amenities Amenities { get; internal set; }

        /// <summary>
        /// This provides the information to check whether it is an availabilty source such as Greeting or GDS.
        /// </summary>
        public AvailabilitySource AvailabilitySource { get; internal set; }

        /// <summary>
        /// Gets the availability type.
        /// </summary>
        public AvailabilityType AvailabilityType { get; internal set; }

        /// <summary>
        /// Gets or sets the bookingClass field of AirSegment class.
        /// BookingClass is defined as a two pound (#) delimted set of book code/number of seats. 
        /// For BE book codes the Number of seats will be the opposite of GWS. [0=OPEN, Z=Closed, A1-A4].
        /// More than one Class can be returned if inventory came from multiple PNRS (E1#A4##U3#W3).
        /// </summary>
        public string BookingClass { get; set; }

        /// <summary>
        /// BookingClassAvailability property of AirSegment class.
        /// </summary>
        public ReadOnlyCollection<AirBookingClass> BookingClassAvailability { get; internal set; }

        /// <summary>
        /// Gets or sets the flight carrier.
        /// </summary>
        public AirVendor Carrier { get; internal set; }

        /// <summary>
        /// Gets or sets whether the MoveSegmentRequest can request a specific carrier in the AirAvailRequest.
        /// </summary>
        public bool CarrierSpecificAvailabilityPossible { get; internal set; }

        /// <summary>
        /// Gets or sets the class of service. The GDS request for this property is different than other booking clients, so an adapter is used to create consistency.
        /// </summary>
        public ClassOfService? ClassOfService { get; internal set; }

        /// <summary>
        /// Gets or sets flight code share info.
        /// </summary>
        public CodeshareInfo CodeshareInfo { get; internal set; }

        /// <summary>
        /// Indication of connection from a prevoius segment
        /// </summary>
        public AirSegment ConnectingFromSegment { get; internal set; }

        /// <summary>
        /// Indication of connection to a next segment
        /// </summary>
        public AirSegment ConnectingToSegment { get; internal set; }

        /// <summary>
        /// Gets the connection this segment belongs to, in travel order: from the first segment of
        /// the chain (following <see cref="ConnectingFromSegment"/> back) to the last (following
        /// <see cref="ConnectingToSegment"/>). A segment without connections is a group of one.
        /// </summary>
        public Collection<AirSegment> GetConnectionGroup()
        {
            AirSegment first = this;
            while (first.ConnectingFromSegment != null)
            {
                first = first.ConnectingFromSegment;
            }

            var group = new Collection<AirSegment>();
            for (AirSegment segment = first; segment != null; segment = segment.ConnectingToSegment)
            {
                group.Add(segment);
            }

            return group;
        }

        /// <summary>
        /// Connecting Connection property of AirSegment class.
        /// </summary>
        public bool Connection { get; internal set; }

        /// <summary>
        /// Gets or sets the IataLocation Information of destination.
        /// </summary>
        public IataLocation Destination { get; internal set; }

        /// <summary>
        /// The destination airport's terminal code.
        /// </summary>
        public string DestinationTerminal { get; internal set; }

        /// <summary>
        /// Sets whether the MoveSegmentRequest.CarrierSpecificAvailability can direct access the GWS driven request or 
        /// cause the request to switch to factories given carrier preferences.
        /// </summary>
        public AirVendor DirectAccessCarrierRequested { get; internal set; }

        /// <summary>
        /// Journey time
        /// </summary>
        public TimeSpan Duration { get; internal set; }

        /// <summary>
        /// Gets or sets the type of equipment being used.
        /// </summary>
        public AirEquipment EquipmentType { get; internal set; }

        /// <summary>
        /// The GDS host token value corrosponds to the factory provider code value
        /// </summary>
        internal Dictionary<string, string> FactoryHostTokenValues { get; set; }

        /// <summary>
        /// Gets or sets the FactoryKey field of AirSegment class.
        /// FactoryKey is similar to a PNR Locator.  This should be defined as the ACTUAL vendor factory locator for Sabre and Apollo
        /// For Elsavan and Worldspan, set the FactoryLocator value to be equal to the PNR Locator value, since these Factories locate
        /// PNRs with their Locator (like Universal).
        /// </summary>
        internal string FactoryKey { get; set; }

        /// <summary>
        /// Fenvato GWS factory provider code associated with this Shopping session.
        /// </summary>
        public string FactoryProviderCode
        {
            // The same value is kept in factoryProviderCode and DataSource, so assigning
            // DataSource alone would let them differ.
            get { return this.factoryProviderCode; }
            set
            {
                this.factoryProviderCode = value;
                this.DataSource = value;
            }
        }

        /// <summary>
        /// This publicly accessible property for flightdetails is used when the solution is not cached so Hydration is not needed .
        /// </summary>
        public string FareBasis { get; internal set; }
        /// <summary>
        /// Fare Adjustments for Private Fare
        /// </summary>
        public string PrivateFareAccountCode { get; internal set; }

        /// <summary>
        /// Set only internally; nothing in this class reads it.
        /// </summary>
        public bool AccountCodeOnly { get; internal set; }
        
        /// <summary>
        /// A key used to uniquely match an air price solution and air segment to a fare info that
        /// was priced only for a specific air price solution and air segment.
        /// </summary>
        public string FareInfoReference { get; internal set; }

        /// <summary>
        /// Holds the fare brand/tier for a specific air price solution and air segment.
        /// </summary>
        public string BrandTier { get; internal set; }

        public bool BrandFound { get; internal set; }

        /// <summary>
        /// FareLinks property of AirSegment class.
        /// </summary>
        public ReadOnlyCollection<AirSegmentFareLink> FareLinks { get { return this.FareLinkList.AsReadOnly(); } }

        /// <summary>
        /// This list backs FareLinks. Clone gives each copy its own new empty list, so fare links
        /// are never shared between copies.
        /// </summary>
        internal List<AirSegmentFareLink> FareLinkList { get; set; }

        /// <summary>
        /// A flag to indicate whether a particular flight has been flown, provided by the OAG Booking Information.
        /// </summary>
        public bool FlightHaveBeenFlown { get; internal set; }

        /// <summary>
        /// Gets or sets the flight number of the AirSegment.
        /// </summary>
        public int FlightNumber { get; internal set; }
        
        /// <summary>
        /// Gets or sets the flight train number of the TrainSegment.
        /// </summary>
        public string TrainNumber { get; internal set; }

        /// <summary>
        /// This container will hold the 3 Line Json Object Key Information to display the Flight Details: Meals, Equipment, CO2 Emission, CO2 Estimate and ETicketable   
        /// </summary>
        public ReadOnlyCollection<string> FlightRelatedMessages { get; internal set; }

        /// <summary>
        /// Gets or sets the flight status of the AirSegment.
        /// </summary>
        public FlightStatus FlightStatus { get; internal set; }

        /// <summary>
        /// Gets or sets the Group of the AirSegment.
        /// Group specifies the segment (oneway Group 0 or outbound Group 0 and return Group 1) in which the fare was developed.
        /// Availability might return a multiple item object with the different groups.
        /// It may be valuable to consider multiple (Group 0 and Group 1) obejcts to be a connecting from multi-session segments.
        /// </summary>
        public string Group { get; internal set; }

        /// <summary>
        /// Gets or sets the HostTokenReference field of AirSegment class.
        /// Required for Adding To Itinerary
        /// </summary>
        public string HostTokenReference { get; internal set; }

        /// <summary>
        /// Gets or sets the HostReservationReference field of AirSegment class.
        /// Indicates whether the AirSegment has been sold.
        /// </summary>
        public string HostReservationReference { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is an electronic Ticket has been issued.
        /// </summary>
        public bool IsETicketEligible { get; internal set; }

        /// <summary>
        /// The identifier to use to set the IsEligibleSponsoredAirSegment field on the PnrItinerarySegment.
        /// </summary>
        public bool IsSponsoredFlight { get; internal set; }
        
        /// <summary>
        /// Whether or not booking the flight left the segment in an unconfirmed state.
        /// </summary>
        public bool IsVendorResponseConfirmed { get; internal set; }

        /// <summary>
        /// Total journey time
        /// </summary>
        public TimeSpan JourneyTime { get; internal set; }

        /// <summary>
        /// Key used to tie AvailabilitySecondaryActionsRequest in PNR Update mode with the availability response air segment.
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets whether the MoveSegmentRequest has the double zero set. Double zero tells the 
        /// service to not communicate last seat availability. Always returns false in requests.
        /// </summary>
        public bool LastSeatAvailabilityPossible { get; internal set; }

        /// <summary>
        /// Legs property of AirSegment class.
        /// </summary>
        public ReadOnlyCollection<AirSegmentLeg> Legs { get; internal set; }

        /// <summary>
        /// Gets or sets the MarriageNumber field of AirSegment class.
        /// This is the ordered sequence of a marriage.  A marriage is comprised of
        /// one or more segments.
        /// </summary>
        public int MarriageNumber { get; internal set; }

        /// <summary>
        /// Gets whether the returned AirSegment has more than one booking class (decomposed segment).
        /// </summary>
        public bool MultipleBookingClasses { get; internal set; }

        /// <summary>
        /// Gets or sets the neutral line number.
        /// </summary>
        public int? NeutralFlightLineNumber { get; internal set; }

        /// <summary>
        /// Gets or sets the number of seats.
        /// </summary>
        public int NumberOfSeats { get; set; }

        /// <summary>
        /// Gets the number of technical stops on the segment.
        /// </summary>
        public int NumberOfTechnicalStops { get; internal set; }

        /// <summary>
        /// Gets an open segment indicator for both availibility (true indicates the service return open options or no service has been determined while false returns last seat availability only), as well as for open requests
        /// details.
        /// </summary>
        public bool? OpenSegment { get; internal set; }

        /// <summary>
        /// Gets whether the flight is operated by another carrier and returns this carrier if available.
        /// </summary>
        public AirVendor OperatedBy { get; internal set; }

        /// <summary>
        /// Gets flight code operated by the carrier and returns this flight name if available.
        /// </summary>
        public string OperatingFlightName { get; internal set; }

        /// <summary>
        /// Gets or sets a bollean of IsOperatedByAnotherCarrier of the AirSegment.
        /// </summary>
        public bool IsOperatedByAnotherCarrier { get; internal set; }

        /// <summary>
        /// Operated By text property of AirSegment class.
        /// </summary>
        public ReadOnlyCollection<string> OperatedByText { get; internal set; }

        /// <summary>
        /// Gets or sets the origin field of AirSegment class.
        /// </summary>
        public IataLocation Origin { get; internal set; }

        /// <summary>
        /// The origin airport's terminal code.
        /// </summary>
        public string OriginTerminal { get; internal set; }

        /// <summary>
        /// Gets the performance information of the flight.
        /// </summary>
        public string Performance { get; internal set; }

        /// <summary>
        /// Gets the provider code of the segment.
        /// </summary>
        public string ProviderCode { get; internal set; }

        /// <summary>
        /// A key used to tie a move segment response segment to a move segment request segment. This 
        /// key is also used to associate a GetSegmentElementInfo response to the original cached segment.
        /// </summary>
        public string ReferenceSellToken { get; internal set; }

        /// <summary>
        /// Gets value of inventory request code for accessing restricted inventory.
        /// codes could include FF,ZP,SG,XP, etc.
        /// </summary>
        public string RequestCode { get; set; }

        /// <summary>
        /// Gets or sets the no availability indicator of the AirSegment.
        /// </summary>
        public AirSegmentRequestStatus RequestStatus { get; set; }

        /// <summary>
        /// Gets the route groupings for segments. Generally used by air fare shopping to determine how 
        /// to thread segments together.
        /// </summary>
        public int RouteGroup { get; internal set; }

        /// <summary>
        /// Gets the air segment status code.
        /// </summary>
        public string SegmentStatusCode { get; internal set; }

        /// <summary>
        /// Gets the NDC indicator of the air segment.
        /// </summary>
        public string AirNDCInd { get; internal set; }

        /// <summary>
        /// SegmentType property of AirSegment class.
        /// </summary>
        public override SegmentType SegmentType { get { return SegmentType.Air; } }
        
        /// <summary>
        /// Gets a flag to denote whether the StopOverIgnoreInd was set on the AirSegment
        /// </summary>
        public string StopoverIgnoreInd { get; internal set; }
        
        /// <summary>
        /// Gets the sell response messages of the segment.
        /// </summary>
        public ReadOnlyCollection<string> SellResponse { get; internal set; }

        /// <summary>
        /// Gets or sets the sell type of the AirSegment.
        /// </summary>
        public AirSegmentSellType SellType { get; internal set; }

        /// <summary>
        /// SponsoredFlightDatabaseKey denotes the database key that can be used to identify this object.
        /// </summary>
        public string SponsoredFlightDatabaseKey { get; internal set; }

        /// <summary>
        /// When using the Worldspan manual entry for sponsored flights, this is the required value.
        /// </summary>
        public int SponsoredFlightLineNumber { get; internal set; }

        /// <summary>
        /// Gets the total number of stops defined on the segment.
        /// </summary>
        public int NumberOfStops { get; internal set; }

        /// <summary>
        /// Indicates the FlightDetail key to look up flight information on the response FlightDetailsList.
        /// </summary>
        public string FlightDetailsRefKey { get; internal set; }

        /// <summary>
        /// The airline alliance information.
        /// </summary>
        public AllianceInformation AllianceInformation { get; internal set; }

        /// <summary>
        /// Additional Other Airline Participation information. This is only included 
        /// if the ex parm is used in the availability request message.
        /// </summary>
        public string OtherAirlineSineInformation { get; internal set; }

        /// <summary>
        /// World group indicator.
        /// </summary>
        public bool IsWorldGroup { get; internal set; }

        /// <summary>
        /// The carrier's participation level.
        /// </summary>
        public string CarrierParticipationLevel { get; internal set; }

        /// <summary>
        /// Get the Total Duration in hours.
        /// </summary>        
        public int DurationTotalHours
        {
            get
            {
                int hours;
                // Duration.Hours alone only covers 0 to 23. Days are added back in, so 1 day and 5
                // hours gives 29. Minutes are dropped, not rounded.
                if (Duration.Days > 0)
                    hours = (Duration.Days * 24) + Duration.Hours;
                else
                    hours = Duration.Hours;

                return hours;
            }
        }

        public string PriceByBrandModifier { get; set; }

        public bool IsApprovalRequired {  get; internal set; }

        public bool IsAdditionalDataRequired {  get; internal set; }

        public bool IsGroupFlight { get; internal set; }

        public string GroupSpaceIdentifier { get; internal set; }

        public string GroupName { get; internal set; }
        
        public string GroupPassiveInventory { get; internal set; }

        public string GroupVendorLocator { get; internal set; }


        /// <summary>
        /// The AddAirAvailabilityFareRule method adds an AirAvailabilityFareRule object to the underlying list 
        /// of air availability fare objects in the collection.
        /// </summary>
        /// <param name="airAvailabilityInfo">An air availability fare rule to be added to the collection.</param>
        /// <returns>String indicating if the maximum number of air availability fare rules in the collection has been exceeded; 
        /// this value is empty if the maximum has not been exceeded, and if it has then it holds the maximum transaction value.</returns>
        public string AddAirAvailabilityInfo(AirAvailabilityInfo airAvailabilityInfo)
        {
            // A null argument is rejected before the limit check. The limit check passes 1 as the
            // count being added, against a maximum of 400.
            Verify.ArgumentIsNotNull("airAvailabilityInfo", airAvailabilityInfo);
            string exceededMaximum = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingAirAvailabilityInfos, string.Empty, "Fare Rule", 1, 400);
            // An empty result means the limit holds, and only then is the item added. Otherwise
            // the collection stays unchanged and the message is returned to the caller.
            if (string.IsNullOrEmpty(exceededMaximum))
            {
                this.UnderlyingAirAvailabilityInfos.Add(airAvailabilityInfo);
            }
            return exceededMaximum;
        }

        /// <summary>
        /// The AddAirAvailabilityFareRules method adds a range of AirAvailabilityFareRule objects to the underlying list 
        /// of air availability fare objects in the collection.
        /// </summary>
        /// <param name="airAvailabilityInfos">A bundle of air availability fare info object that is to be added to the collection.</param>
        /// <returns>String indicating if the maximum number of air availability fare rules in the collection has been exceeded; 
        /// this value is empty if the maximum has not been exceeded, and if it has then it holds the maximum transaction value.</returns>
        public string AddAirAvailabilityInfo(ICollection<AirAvailabilityInfo> airAvailabilityInfos)
        {
            Verify.ArgumentIsNotNull("airAvailabilityInfos", airAvailabilityInfos);
            // The whole batch counts against the limit of 400, so a batch that would push the
            // total past the limit is rejected in full, not partly added.
            string exceededMaximum = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingAirAvailabilityInfos, string.Empty, "Fare Rule", airAvailabilityInfos.Count, 400);
            if (string.IsNullOrEmpty(exceededMaximum))
            {
                this.UnderlyingAirAvailabilityInfos.AddRange(airAvailabilityInfos);
            }
            return exceededMaximum;
        }

        /// <summary>
        /// The AddAirDetailInfo method adds an flightDetailInfo object to 
        /// the underlying list of UnderlyingFlightDetailsInfos in the collection.
        /// </summary>
        /// <param name="flightDetailInfo">A FlightDetailInfo rules object to be added to the collection.</param>
        public void AddFlightDetailInfo(FlightDetailInfo flightDetailInfo)
        {
            // There is no size limit here, unlike the availability infos.
            Verify.ArgumentIsNotNull("flightDetailInfo", flightDetailInfo);
            this.UnderlyingFlightDetailsInfos.Add(flightDetailInfo);
        }

        /// <summary>
        /// The Clone method is used to create a virtually exact copy of this object.
        /// </summary>
        /// <returns>Indicates a copy of the object</returns>
        public object Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the collections, connected segments
            // and other reference members with the original, except for the fare link list, which
            // is replaced below.
            AirSegment clone = this.MemberwiseClone() as AirSegment;
            if (clone != null)
            {
                // The clone starts with no fare links, so any links to it must be added again.
                clone.FareLinkList = new List<AirSegmentFareLink>();
            }
            return clone;
        }

        /// <summary>
        /// Flight Carrier for an Segment 
        /// </summary>
        /// <returns>Arline Name</returns>
        public override string ToString()
        {
            // The flight number is padded with zeros to four digits in invariant culture. For
            // example, a carrier code followed by 12 gives "0012". This throws if Carrier, Origin
            // or Destination is null.
            return this.Carrier.Code + this.FlightNumber.ToString("0000", NumberFormatInfo.InvariantInfo) + " " + this.Origin.Code + "-" + this.Destination.Code;
        }

        /// <summary>
        /// Compare Two AirSegment Objects
        /// </summary>
        /// <param name="airSegment">First AirSegment Object</param>
        /// <returns>Boolean variable describing whether AirSegment is same or not</returns>
        public bool Equals(AirSegment airSegment)
        {
            // Two segments match on carrier, origin, destination, flight number and departure
            // date, ignoring the time of day. Booking class, arrival and status are not compared.
            if (airSegment == null)
            {
                return false;
            }

            // If exactly one side has a null carrier, the segments are unequal. If both are null,
            // the carrier counts as equal. Origin and destination are handled the same way below.
            if (this.Carrier == null && airSegment.Carrier != null) { return false; }
            if (this.Carrier != null && airSegment.Carrier == null) { return false; }
            bool carrierEquals = true;
            if (this.Carrier != null && airSegment.Carrier != null)
            {
                carrierEquals = this.Carrier.Equals(airSegment.Carrier);
            }
            if (this.Origin == null && airSegment.Origin != null) { return false; }
            if (this.Origin != null && airSegment.Origin == null) { return false; }
            bool originEquals = true;
            if (this.Origin != null && airSegment.Origin != null)
            {
                originEquals = this.Origin.Equals(airSegment.Origin);
            }
            if (this.Destination == null && airSegment.Destination != null) { return false; }
            if (this.Destination != null && airSegment.Destination == null) { return false; }
            bool destinationEquals = true;
            if (this.Destination != null && airSegment.Destination != null)
            {
                destinationEquals = this.Destination.Equals(airSegment.Destination);
            }
            // The departure date is compared without its time, so the same flight departing twice
            // on one day would compare as equal.
            return (carrierEquals && originEquals && destinationEquals &&
                this.FlightNumber == airSegment.FlightNumber &&
                this.StartDateTime.Date.Equals(airSegment.StartDateTime.Date));
        }
    }
}
