using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData {
    /// <summary>
    /// Represents a hotel property.
    /// </summary>
    public sealed class HotelProperty {

        #region constructor
        /// <summary>
        /// Defines the constructor for class.
        /// </summary>
        /// <param name="propertyIdentifier">property Identifier</param>
        /// <param name="checkInDate">checkInDate</param>
        /// <param name="checkOutDate">checkOutDate</param>
        public HotelProperty(string propertyIdentifier, DateTime checkInDate, DateTime checkOutDate) :this() {
            // Calls the internal constructor first so the room and extension lists exist before
            // any property is set.
            PropertyIdentifier = propertyIdentifier;
            CheckInDate = checkInDate;
            CheckOutDate = checkOutDate;
        }
        #endregion

        #region private members
        /// <summary>
        /// Both flags default to true, so a new property counts as availability flow and standalone
        /// entry until the caller says otherwise.
        /// </summary>
        private bool _isHotelAvailabilityFlow =true;
        private bool _isStandAloneCrypticEntry = true;
        #endregion

        #region internal members


        /// <summary>
        /// Initializes a new instance of the HotelProperty class.
        /// </summary>
        internal HotelProperty() {
            // The lists are created here so Rooms and HotelRateExtensions are never null.
            this.RoomList = new List<HotelRoom>();
            this.HotelRateExtensions = new List<HotelRateExtension>();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Gets the hotel chain vendor.
        /// </summary>
        public HotelVendor Vendor { get; set; }

        /// <summary>
        /// Gets the property identifier that represents the hotel chain.
        /// </summary>
        public string PropertyIdentifier { get; set; }

        /// <summary>
        /// Gets a HotelAvailability instance representing the availability status of the property.
        /// </summary>
        public HotelAvailability Availability { get; internal set; }

        /// <summary>
        /// Gets the check in date.
        /// </summary>
        public DateTime CheckInDate { get; set; }

        /// <summary>
        /// Gets the check out date.
        /// </summary>
        public DateTime CheckOutDate { get; set; }

        /// <summary>
        /// Gets the number of nights for this hotel reservation.
        /// </summary>
        public int NumberOfNights {
            // The time of day is dropped before subtracting, so a check-in at 23:00 on the 1st and
            // a check-out at 08:00 on the 3rd gives 2 nights rather than 1.
            get {
                DateTime checkInDateWithoutTime = new DateTime(CheckInDate.Year, CheckInDate.Month,
                    CheckInDate.Day);
                DateTime checkOutDateWithoutTime = new DateTime(CheckOutDate.Year, CheckOutDate.Month,
                    CheckOutDate.Day);
                TimeSpan diff = checkOutDateWithoutTime.Subtract(checkInDateWithoutTime);
                // Days is truncated and can be zero or negative when check-out is not after
                // check-in.
                return diff.Days;
            }
        }

        /// <summary>
        /// Gets or sets the number of adults.
        /// </summary>
        public int NumberOfAdults { get; set; }

        /// <summary>
        /// Gets the property name (this is the same as <see cref="LongName"/> for Worldspan).
        /// </summary>
        public string ShortName { get; internal set; }

        /// <summary>
        /// Gets the Name of the Hotel.
        /// </summary>
        public string LongName { get; set; }

        /// <summary>
        /// Gets the Full address of the Hotel.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets the address of the Hotel (this is the same as Address for Worldspan).
        /// </summary>
        public ReadOnlyCollection<string> AddressLines { get; internal set; }

        /// <summary>
        /// Gets the Phone Number of the Hotel.
        /// </summary>
        public string PhoneNumber { get; internal set; }

        /// <summary>
        /// Gets the Fax Number of the Hotel.
        /// </summary>
        public string FaxNumber { get; internal set; }

        /// <summary>
        /// Gets the Check-in Time of the Hotel.
        /// </summary>
        public TimeSpan? CheckInTime { get; internal set; }

        /// <summary>
        /// Gets the Check-out Time of the Hotel.
        /// </summary>
        public TimeSpan? CheckOutTime { get; internal set; }

        /// <summary>
        /// Gets the nearest airport Code.
        /// </summary>
        public IataLocation NearestAirport { get; internal set; }

        /// <summary>
        /// Gets the Distance to the nearest airport from the Hotel.
        /// </summary>
        public Direction NearestAirportDirection { get; internal set; }

        /// <summary>
        /// Gets the IATA Code.
        /// </summary>
        public IataLocation Location { get; set; }

        /// <summary>
        /// Gets the Aaa Rating.
        /// </summary>
        public int AaaRating { get; internal set; }

        /// <summary>
        /// Gets the distance of the Hotel.
        /// </summary>
        public decimal Distance { get; internal set; }

        /// <summary>
        /// Gets the unit of measure for the distance.
        /// </summary>
        public DistanceUnit DistanceUnit { get; internal set; }

        /// <summary>
        /// Gets the Direction of the Hotel.
        /// </summary>
        public CompassHeading Direction { get; internal set; }

        /// <summary>
        /// Gets the Nearest Airport Shuttle Transporation.
        /// </summary>
        public HotelTransportation TransportationType { get; internal set; }

        /// <summary>
        /// Gets the currency Code.
        /// </summary>
        public Currency Currency { get; set; }

        /// <summary>
        /// Gets the Alternate Currency Code.
        /// </summary>
        public Currency AlternateCurrency { get; internal set; }

        /// <summary>
        /// Gets the Alternate Currency Minimum Rates.
        /// </summary>
        /// <remarks>
        /// This only applies for conversions from the international space (1I) to sabre
        /// space.
        /// </remarks>
        public double AlternateCurrencyMinimumRate { get; internal set; }

        /// <summary>
        /// Gets the Alternate Currency Maximum Rates.
        /// </summary>
        /// <remarks>
        /// This only applies for conversions from the international space (1I) to sabre
        /// space.
        /// </remarks>
        public double AlternateCurrencyMaximumRate { get; internal set; }

        /// <summary>
        /// Gets the taxes.
        /// </summary>
        public bool TaxesIncluded { get; internal set; }

        /// <summary>
        /// Gets or sets a flag indicating if the property is participated in the Best Available Rate Program.
        /// </summary>
        public BestAvailableRateParticipantType BestAvailableRateParticipant { get; internal set; }

        /// <summary>
        /// Gets or sets a flag indicating if the property participates in InsideLink.
        /// </summary>
        public bool InsideLinkParticipant { get; internal set; }

        /// <summary>
        /// Gets the minimum Rate of the Hotel room.
        /// </summary>
        public double MinimumRate { get; internal set; }

        /// <summary>
        /// Gets the flag indicating if the minimum rate charged can change during guests stay.
        /// </summary>
        /// <remarks>
        /// This flag applies to minimum rattes only and does not include maximum rates.
        /// </remarks>
        public bool MinimumRateChangesDuringStay { get; internal set; }

        /// <summary>
        /// Gets the maximum Rate of the Hotel room.
        /// </summary>
        public double MaximumRate { get; set; }

        /// <summary>
        /// Gets the flag indicating if the maximum rate charged can change during guests stay.
        /// </summary>
        /// <remarks>
        /// This flag applies to maximum rattes only and does not include minimum rates.
        /// </remarks>
        public bool MaximumRateChangesDuringStay { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether there is corporate match data
        /// available for this hotel property.
        /// </summary>
        public bool MatchDataPresent { get; internal set; }

        /// <summary>
        /// Gets the number of rooms.
        /// </summary>
        public ReadOnlyCollection<HotelRoom> Rooms { get { return this.RoomList.AsReadOnly(); } }

        /// <summary>
        /// Gets the Marketing texts.
        /// </summary>
        public ReadOnlyCollection<string> MarketingText { get; internal set; }

        /// <summary>
        /// Returns true when more room rates or packages are available for this property.
        /// </summary>
        public bool MoreRoomRatesAvailable { get; internal set; }

        /// <summary>
        /// Gets or sets the Provider Info.
        /// </summary>
        public ProviderInfo ProviderInfo { get; set; }

        #endregion //End of public methods

        #region internal methods
        /// <summary>
        /// Only the internal code adds rooms; Rooms makes a new read-only view over this list.
        /// </summary>
        internal List<HotelRoom> RoomList { get; private set; }

        internal IList<HotelRateExtension> HotelRateExtensions { get; private set; }

        internal string MoreRoomCode { get; set; }

        /// <summary>
        /// Internal flag kept alongside the public data; it does not affect any member shown here.
        /// </summary>
        internal bool SameCountry { get; set; }

        #endregion //End of internal methods

        /// <summary>
        /// Gets or sets the NTM Rating.
        /// </summary>
        public int NtmRating { get; internal set; }

        /// <summary>
        /// Gets or sets the NetTrans commission indicator.
        /// </summary>
        public string NetTransCommissionInd { get; internal set; }

        /// <summary>
        /// Gets or sets the featured property flag.
        /// </summary>
        [Obsolete("Deprecated, Planned to be removed in next release. Please use FeaturedPropertyIndicator property for the new values")]
        public bool FeaturedProperty { get; internal set; }

        /// <summary>
        /// Gets the display AAA Rating property.
        /// </summary>
        public bool DisplayAaaRating {
            get {
                // A rating of zero or below counts as not rated, so nothing is displayed.
                if (this.AaaRating > 0) {
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// Gets the display NTM Rating property.
        /// </summary>
        public bool DisplayNtmRating {
            get {
                // As with the AAA rating, only a positive value is displayed.
                if (this.NtmRating > 0) {
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// Returns the Property Name and Code of the Hotel as a string representation of the <see cref="HotelProperty"/>.
        /// </summary>
        /// <returns>A string consisting of Code - ShortName.</returns>
        public override string ToString() {
            // Both the short name and a location are needed; if either is missing, the type name
            // is returned.
            if (!String.IsNullOrEmpty(this.ShortName) && this.Location != null) {
                return this.Location.Code + " - " + this.ShortName;
            } else {
                return base.ToString();
            }
        }

        /// <summary>
        /// Gets the Sponsored Search Indicator.
        /// </summary>
        public string SponsoredSearchIndicator { get; internal set; }

        /// <summary>
        /// Gets the token value.
        /// </summary>
        /// <remarks>This value can be used in goups 
        /// <see cref="Fenvato.TravelData.HotelAvailability"/>, <see cref="Fenvato.TravelData.HotelAvailabilityDetails"/>, <see cref="Fenvato.TravelData.HotelProperty"/>,
        /// <see cref="Fenvato.TravelData.HotelRateCategory"/>, <see cref="Fenvato.TravelData.HotelRoom"/>
        /// <see cref="Fenvato.TravelData.HotelRoomRate"/> only.</remarks>
        public string TokenValue { get; internal set; }

        /// <summary>
        /// Gets the Sponsored Property.
        /// </summary>
        public bool IsSponsoredProperty { get; internal set; }

        /// <summary>
        /// Gets or sets the Line Number.
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// Gets the Latitude.
        /// </summary>
        public double? Latitude { get; internal set; }

        /// <summary>
        /// Gets the Longitude.
        /// </summary>
        public double? Longitude { get; internal set; }

        /// <summary>
        /// Gets the Trip Advisor Id.
        /// </summary>
        public string TripAdvisorId { get; internal set; }

        /// <summary>
        /// Gets the Trip Advisor Score.
        /// </summary>
        public double? TripAdvisorScore { get; internal set; }

        /// <summary>
        /// Gets the Trip Advisor Number Of Reviews.
        /// </summary>
        public int? TripAdvisorNumberOfReview { get; internal set; }

        /// <summary>
        /// Gets the Error Messages.
        /// </summary>
        public List<string> ErrorMessages { get; internal set; }

        /// <summary>
        /// Gets a flag which indicates if we are in hotel availability flow.
        /// </summary>
        public bool IsHotelAvailabilityFlow {
            // Backed by a field so the default of true applies without a constructor setting it.
            get { 
                return _isHotelAvailabilityFlow; 
            }
            set { 
                _isHotelAvailabilityFlow = value; 
            }
        }

        /// <summary>
        /// Gets a flag which indicates if we are in standalone cryptic entry.
        /// </summary>
        public bool IsStandAloneCrypticEntry {
            get { 
                return _isStandAloneCrypticEntry; 
            }
            set { 
                _isStandAloneCrypticEntry = value; 
            }
        }

        /// <summary>
        /// Gets the Featured Property Indicator.
        /// </summary>
        public string FeaturedPropertyIndicator { get; internal set; }
    }
}
