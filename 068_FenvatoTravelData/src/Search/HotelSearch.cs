#region Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Properties;
using Fenvato.TravelData.Search;

#endregion

namespace Fenvato.TravelData.Search
{
    /// <summary>
    /// This class encapsulates all the attributes necessary 
    /// to perform a hotel search for most supported providers.
    /// </summary>
    public sealed class HotelSearch
    {
        /// <summary>
        /// Starts true, so a new search is treated as an availability flow unless a caller turns it
        /// off.
        /// </summary>
        private bool _isHotelAvailabilityFlow = true;
        /// <summary>
        /// Starts true, so a new search is treated as a stand alone cryptic entry unless a caller
        /// turns it off.
        /// </summary>
        private bool _isStandAloneCrypticEntry = true;

        /// <summary>
        /// Constructor. Allocates memory for all collection properties and sets defaults.
        /// </summary>
        public HotelSearch()
        {
            // Every collection is created here and most setters are private, so callers can add to
            // them without a null check.
            BedTypes = new Collection<HotelBedType>();
            FrequentGuestIdentifiers = new Collection<FrequentHotelGuest>();
            Chains = new Collection<HotelVendor>();
            Amenities = new Collection<HotelAmenity>();
            RateCategories = new Collection<string>();
            TransportationOptions = new Collection<HotelTransportation>();
            RoomTypes = new Collection<HotelRoomType>();
            HotelNames = new Collection<string>();
            MultiLevelRateAccessCodes = new Collection<string>();
            PropertyTypes = new Collection<HotelPropertyType>();
            RoomLocations = new Collection<RoomLocation>();
            HotelLocations = new Collection<HotelLocation>();
            ChildAges = new Collection<int>();
            // HotelAddress must exist before the obsolete PostalCode and CountryCode wrappers are
            // used, since they dereference it without a check.
            HotelAddress = new HotelAddress();
            GarrinoAmenities = new Collection<GarrinoHotelAmenity>();
            GarrinoPropertyTypes = new Collection<GarrinoHotelPropertyType>();
            GarrinoRateCategories = new Collection<GarrinoHotelRateCategory>();
            // PropertyIdentifiers has a public setter, so it can still be set to null later; the
            // obsolete PropertyIdentifier setter would then throw.
            PropertyIdentifiers = new List<string>();
            // The default comes from application settings, so it differs by configuration rather
            // than by code.
            ExcludeAdIndicator = Settings.Default.ExcludeAdIndicator;
            // One adult and one room are the defaults; a search built without setting them still
            // asks for a single occupied room.
            NumberOfAdults = 1;
            NumberOfRooms = 1;
        }

        /// <summary>
        /// True if ADULTS specified as singular. False if ADULTS specified as plural.
        /// </summary>
        public bool SingleAdultSpecifiedExplicitly { get; set; }

        /// <summary>
        /// The source of the transaction.
        /// </summary>
        public string TransactionSource { get; set; }

        /// <summary>
        /// The date the room is needed.
        /// </summary>
        public DateTime CheckInDate { get; set; }

        /// <summary>
        /// The date the room sis no longer needed.
        /// </summary>
        public DateTime CheckOutDate { get; set; }

        /// <summary>
        /// Gets the number of nights for the hotel stay.
        /// </summary>
        public int NumberOfNights
        {
            // Times of day are dropped before subtracting, so only calendar days count. For
            // example, check-in 10 June 23:00 and check-out 12 June 08:00 gives 2 nights.
            get
            {
                var start = new DateTime(CheckInDate.Year, CheckInDate.Month, CheckInDate.Day);
                var end = new DateTime(CheckOutDate.Year, CheckOutDate.Month, CheckOutDate.Day);
                // The result is negative when CheckOutDate is before CheckInDate, and zero when
                // both fall on the same day; nothing here rejects either case.
                return end.Subtract(start).Days;
            }
        }

        /// <summary>
        /// The location to area in the continent to look for the hotel.
        /// </summary>
        public IataLocation Location { get; set; }

        /// <summary>
        /// All hotel results will be returned within 10 statute miles of this point.
        /// </summary>
        public string ReferencePoint { get; set; }

        /// <summary>
        /// The property identifier defined by HIP.
        /// Use the hotelname field for known non-hip propertyids.
        /// </summary>
        public Collection<HotelVendor> Chains { get; private set; }

        /// <summary>
        /// Gets or sets the number of rooms to search for.
        /// </summary>
        public int NumberOfRooms { get; set; }

        /// <summary>
        /// Gets or sets the number of adults to search for.
        /// </summary>
        public byte NumberOfAdults { get; set; }

        /// <summary>
        /// Gets or sets the number of children to search for.
        /// </summary>
        public int NumberOfChildren { get; set; }

        /// <summary>
        /// Gets or sets the ages of the children staying. Used in several search providers.
        /// </summary>
        public Collection<int> ChildAges { get; internal set; }

        /// <summary>
        /// Gets or sets the number of adult roll-aways to search for.
        /// </summary>
        public int NumberOfAdultRollaways { get; set; }

        /// <summary>
        /// Gets or sets the number of child roll-aways to search for.
        /// </summary>
        public int NumberOfChildRollaways { get; set; }

        /// <summary>
        /// Gets or sets the number of cribs to search for.
        /// </summary>
        public int NumberOfCribs { get; set; }

        /// <summary>
        /// Guest Program to use to monitor the search.
        /// This is normally a combination of vendor code and program code.
        /// </summary>
        public Collection<FrequentHotelGuest> FrequentGuestIdentifiers { get; private set; }

        /// <summary>
        /// Gets or sets the hotel amenities to search for.
        /// </summary>
        public Collection<HotelAmenity> Amenities { get; private set; }

        /// <summary>
        /// Gets or sets the property types to search for, e.g. Hotel, Resort, Motel, etc.
        /// </summary>
        public Collection<HotelPropertyType> PropertyTypes { get; private set; }

        /// <summary>
        /// Gets or sets the rate categories to search for.
        /// </summary>
        public Collection<string> RateCategories { get; private set; }

        /// <summary>
        /// Gets or sets hotel transportation options to search for.
        /// </summary>
        public Collection<HotelTransportation> TransportationOptions { get; private set; }

        /// <summary>
        /// Gets or sets the room type code to search for.
        /// </summary>
        public string RoomAndBedTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the room types to search for.
        /// </summary>
        public Collection<HotelRoomType> RoomTypes { get; private set; }

        /// <summary>
        /// Gets or sets the bed types to search for.
        /// </summary>
        public Collection<HotelBedType> BedTypes { get; private set; }

        /// <summary>
        /// Gets or sets the hotel names to search for. 
        /// If non-hip property ids are needed, specify here. Use at your own risk. 
        /// </summary>
        public Collection<string> HotelNames { get; private set; }

        /// <summary>
        /// Gets or sets values indicating the distance from an address
        /// to search within.
        /// </summary>
        public DistanceIndication DistanceSearch { get; set; }

        /// <summary>
        /// Gets or sets the property identifier for property level search.
        /// </summary>
        [Obsolete("This property is now obsolete. Please use the property PropertyIdentifiers instead")]
        public string PropertyIdentifier
        {
            // Keeps the single-identifier API working on top of the list; with several identifiers
            // it returns only the first.
            get
            {
                // Returns null both when the list is null and when it is empty.
                if (PropertyIdentifiers != null && PropertyIdentifiers.Any())
                {
                    return PropertyIdentifiers.First();
                }
                return null;
            }
            set
            {
                // Assigning replaces every identifier already in the list; assigning null leaves a
                // list that holds one null entry.
                PropertyIdentifiers.Clear();
                PropertyIdentifiers.Add(value);
            }
        }

        /// <summary>
        /// Gets or sets the property identifier for property level search.
        /// </summary>
        public List<string> PropertyIdentifiers { get; set; }

        /// <summary>
        /// Gets or sets the currency to display rates in.
        /// </summary>
        public Currency Currency { get; set; }

        /// <summary>
        /// Gets or sets the multi-level rate codes to search for.
        /// </summary>
        public Collection<string> MultiLevelRateAccessCodes { get; private set; }

        /// <summary>
        /// Gets or sets the corporate discount number.
        /// </summary>
        public string CorporateDiscountNumber { get; set; }

        /// <summary>
        /// Gets or sets the location to housing guests during search.
        /// </summary>
        public Collection<HotelLocation> HotelLocations { get; private set; }

        /// <summary>
        /// Gets or sets the location in the hotel properties to search for.
        /// </summary>
        public Collection<RoomLocation> RoomLocations { get; private set; }

        /// <summary>
        /// Gets or sets the minimum rate to search for.
        /// </summary>
        public int MinimumRateAmount { get; set; }

        /// <summary>
        /// Gets or sets the maximum rate to search for.
        /// </summary>
        public int MaximumRateAmount { get; set; }

        /// <summary>
        /// Gets or sets the logical lower bounder of the AAA rating to search for.
        /// </summary>
        public int AaaMinimumRating { get; set; }

        /// <summary>
        /// Gets or sets the logical higher bounder of the AAA rating to search for.
        /// </summary>
        public int AaaMaximumRating { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the search should ignore travel screen preferences.
        /// </summary>
        public bool IgnoreTravelScreenPreferences { get; set; }

        /// <summary>
        /// Returns the maximum priority order number from all the priority order properties.
        /// </summary>
        public int MaximumPriorityOrderNumber
        {
            // Gives the highest priority number in use, so a caller can assign the next free slot.
            // With every order at 0 the result is 0.
            get
            {
                // NtmPriorityOrder is not among the values compared, so it never raises the
                // result. PropertyTypePriorityOrder appears three times, which does not change the
                // maximum.
                return Math.Max(AmenityPriorityOrder,
                                Math.Max(RoomTypePriorityOrder,
                                         Math.Max(RateCategoryPriorityOrder,
                                                  Math.Max(DistancePriorityOrder,
                                                           Math.Max(AaaPriorityOrder,
                                                                    Math.Max(FrequentGuestPriorityOrder,
                                                                             Math.Max(MultiLevelRatePriorityOrder,
                                                                                      Math.Max(PropertyNamePriorityOrder,
                                                                                               Math.Max(TransportationTypePriorityOrder,
                                                                                                        Math.Max(ChainsPriorityOrder,
                                                                                                                 Math.Max(PropertyTypePriorityOrder,
                                                                                                                          Math.Max(PropertyTypePriorityOrder,
                                                                                                                                   Math.Max(LocationPriorityOrder,
                                                                                                                                            Math.Max(PropertyTypePriorityOrder,
                                                                                                                                                     RoomLocationPriorityOrder))))))))))))));
            }
        }

        /// <summary>
        /// Gets or sets the hotel amenity priority order.
        /// </summary>
        public int AmenityPriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the room type priority order.
        /// </summary>
        public int RoomTypePriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the rate category priority order.
        /// </summary>
        public int RateCategoryPriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the distance priority order.
        /// </summary>
        public int DistancePriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the AAA rating priority order.
        /// </summary>
        public int AaaPriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the frequent guest identifier priority order.
        /// </summary>
        public int FrequentGuestPriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the multi-level rate priority order.
        /// </summary>
        public int MultiLevelRatePriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the property name priority order.
        /// </summary>
        public int PropertyNamePriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the transportation type priority order.
        /// </summary>
        public int TransportationTypePriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the chain priority order.
        /// </summary>
        public int ChainsPriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the property type priority order.
        /// </summary>
        public int PropertyTypePriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the location priority order.
        /// </summary>
        public int LocationPriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the room location type priority order.
        /// </summary>
        public int RoomLocationPriorityOrder { get; set; }

        /// <summary>
        /// Gets or sets the minimum NTM property rating number to search for.
        /// 1 is 1-Star...5 is 5-Star
        /// </summary>
        public int NtmMinimumRating { get; set; }

        /// <summary>
        /// Gets or sets the maximum NTM property rating number to search for.
        /// </summary>
        public int NtmMaximumRating { get; set; }

        /// <summary>
        /// Gets or sets the hotel NTM priority order. 
        /// </summary>
        public int NtmPriorityOrder { get; set; }

        /// <summary>
        /// Represents address of entity for geocode search.
        /// </summary>
        public HotelAddress HotelAddress { get; set; }

        /// <summary>
        /// Gets or sets if only hotels participatin with AccessPlus will be returned.
        /// </summary>
        public bool IsAccessPlusIndicator { get; set; }

        /// <summary>
        /// Set by callers and read outside this class; nothing here sets or checks it.
        /// </summary>
        public bool IsSameCountry { get; set; }

        /// <summary>
        /// This property is deprecated and is kept for backwad compatibility.
        /// Please use HotelAddress.PostalCode
        /// </summary>
        [Obsolete("This property is deprecated. Please use HotelAddress.PostalCode")]
        public string PostalCode
        {
            // Reads and writes HotelAddress directly; if HotelAddress has been set to null, both
            // accessors throw NullReferenceException.
            get { return HotelAddress.PostalCode; }
            set { HotelAddress.PostalCode = value; }
        }

        /// <summary>
        /// This property is deprecated and is kept for backwad compatibility.
        /// Please use HotelAddress.CountryCode
        /// </summary>
        [Obsolete("This property is deprecated. Please use HotelAddress.CountryCode")]
        public string CountryCode
        {
            // Same dependency on a non-null HotelAddress as PostalCode.
            get { return HotelAddress.CountryCode; }
            set { HotelAddress.CountryCode = value; }
        }

        /// <summary>
        /// Gets or sets the hotel amenities to Garrino search for.
        /// </summary>
        public Collection<GarrinoHotelAmenity> GarrinoAmenities { get; private set; }

        /// <summary>
        /// Gets or sets the property types to search for, e.g. Hotel, Resort, Motel, etc.
        /// </summary>
        public Collection<GarrinoHotelPropertyType> GarrinoPropertyTypes { get; private set; }

        /// <summary>
        /// Gets or sets the rate categories to search for.
        /// </summary>
        public Collection<GarrinoHotelRateCategory> GarrinoRateCategories { get; private set; }

        /// <summary>
        /// Gets or sets the property identifier for property level search in Garrino.
        /// </summary>
        [Obsolete("This property is now obsolete. Please use the property PropertyIdentifiers instead")]
        public Collection<string> GarrinoPropertyId
        {
            // Each read returns a new wrapper around the same list. The wrapper is read-only, so
            // adding to it throws, and the values still come from PropertyIdentifiers. Throws if
            // PropertyIdentifiers is null.
            get
            {
                return new Collection<string>(PropertyIdentifiers);
            }
            // Private setter; it replaces PropertyIdentifiers entirely, and assigning null leaves
            // the list empty.
            private set
            {
                PropertyIdentifiers.Clear();
                if (value != null)
                {
                    PropertyIdentifiers.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets if available rooms should be returned.
        /// </summary>
        public bool IsAvailableRooms { get; set; }

        /// <summary>
        /// Gets or sets the equivalent currency.
        /// </summary>
        public string EquivalentCurrency { get; set; }

        /// <summary>
        /// Gets or sets if family plan is used.
        /// </summary>
        public bool FamilyPlan { get; set; }

        /// <summary>
        /// Gets or sets if smoking is allowed.
        /// </summary>
        public bool FireSafety { get; set; }

        /// <summary>
        /// Gets or sets if transportation is required.
        /// </summary>
        public bool IsTransportation { get; set; }

        /// <summary>
        /// Gets or sets the total number of occupants.
        /// </summary>
        public int TotalOccupants { get; set; }

        /// <summary>
        /// Gets or sets if participation is restricted
        /// </summary>
        public bool IsSourceParticipant { get; set; }

        /// <summary>
        /// Gets or sets if match is exact.
        /// </summary>
        public bool IsExactMatch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this is a HotelAvailability flow.
        /// </summary>
        public bool IsHotelAvailabilityFlow
        {
            get { return _isHotelAvailabilityFlow; }
            set { _isHotelAvailabilityFlow = value; }
        }

        /// <summary>
        /// Gets or sets if this is a stand alone cryptic entry.
        /// It has impact on some attributes which are configured in travel screen
        /// and second level entries are used.
        /// So currently only Catering is configured, all other attributes should be set
        /// as full cryptic call entries.
        /// </summary>
        public bool IsStandAloneCrypticEntry
        {
            // Per the summary, this mainly affects attributes configured in the travel screen; the
            // other attributes are expected as full cryptic entries.
            get { return _isStandAloneCrypticEntry; }
            set { _isStandAloneCrypticEntry = value; }
        }

        /// <summary>
        /// Gets or sets if AD hotels will be returned.
        /// </summary>
        public bool ExcludeAdIndicator { get; set; }

        /// <summary>
        /// This method iterates over the properties of this instance and determines
        /// if the required properties are set. It will throw an exception if any are
        /// missing and the exception will contain a message with the properties that are missing.
        /// </summary>
        public void ValidateSearchParameters()
        {

            // DateTime.MinValue is the default of an unset DateTime, so it is treated as "not
            // set". Only the two dates are checked; the order of the dates and the guest and room
            // counts are not validated.
            if (CheckInDate == DateTime.MinValue)
            {
                throw new InvalidOperationException("Check-in date must be set.");
            }

            if (CheckOutDate == DateTime.MinValue)
            {
                throw new InvalidOperationException("Check-out date must be set.");
            }
        }
    }
}
