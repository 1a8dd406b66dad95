using System;
using System.ComponentModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Vendor type.
    /// </summary>
    public enum VendorType
    {

        /// <summary>
        /// Other
        /// </summary>
        Other,

        /// <summary>
        /// Air
        /// </summary>
        Air,

        /// <summary>
        /// Hotel
        /// </summary>
        Hotel,

        /// <summary>
        /// Car
        /// </summary>
        Car,

        /// <summary>
        /// Leisure Shopper
        /// </summary>
        LeisureShopper
    }

    /// <summary>
    /// Type of optional service.
    /// </summary>
    public enum OptionalServiceType
    {
        /// <summary>
        /// Baggage
        /// </summary>
        Baggage,

        /// <summary>
        /// Ground Transportation
        /// </summary>
        GroundTransportation,

        /// <summary>
        /// In-Flight Entertainment
        /// </summary>
        InFlightEntertainment,

        /// <summary>
        /// Lounge
        /// </summary>
        Lounge,

        /// <summary>
        /// Medical
        /// </summary>
        Medical,

        /// <summary>
        /// Meal Or Beverage
        /// </summary>
        MealOrBeverage,

        /// <summary>
        /// Pets
        /// </summary>
        Pets,       

        /// <summary>
        /// Rule Override
        /// </summary>
        RuleOverride,

        /// <summary>
        /// Pre-Reserved Seat Assignment
        /// </summary>
        PreReservedSeatAssignment,

        /// <summary>
        /// Priority Boarding
        /// </summary>
        PriorityBoarding,

        /// <summary>
        /// Sports Equipment
        /// </summary>
        SportsEquipment,

        /// <summary>
        /// Standby
        /// </summary>
        Standby,

        /// <summary>
        /// Store
        /// </summary>
        Store,

        /// <summary>
        /// Travel Services
        /// </summary>
        TravelServices,

        /// <summary>
        /// Unaccompanied Travel
        /// </summary>
        UnaccompaniedTravel,

        /// <summary>
        /// Upgrades
        /// </summary>
        Upgrades,

        /// <summary>
        /// Other
        /// </summary>
        Other

    }

    /// <summary>
    /// Optional service status.
    /// </summary>
    public enum OptionalServiceStatus
    {
        /// <summary>
        /// Optional service is Active (valid) in the PNR.
        /// </summary>
        Active,

        /// <summary>
        /// Optional service is cancelled.
        /// </summary>
        Canceled,

        /// <summary>
        /// Optional service is pending.
        /// </summary>
        Pending,

        /// <summary>
        /// Optional service is refunded.
        /// </summary>
        Refunded,

        /// <summary>
        /// Optional service is offered.
        /// </summary>
        Offered,

        /// <summary>
        /// Optional service is priced.
        /// </summary>
        Priced,

        /// <summary>
        /// Optional service is confirmed.
        /// </summary>
        Confirmed,

        /// <summary>
        /// Optional service is auto-priced.
        /// </summary>
        AutoPriced
    }

    /// <summary>
    /// Location preference type.
    /// </summary>
    public enum LocationPreference
    {
        /// <summary>
        /// Default for city.
        /// </summary>
        [Description("")]        
        DefaultForCity,

        /// <summary>
        /// North suburban.
        /// </summary>
        [Description("NORTH SUBURBAN")]      
        NS,

        /// <summary>
        /// East suburban.
        /// </summary>
        [Description("EAST SUBURBAN")]   
        ES,

        /// <summary>
        /// City Location.
        /// </summary>
        [Description("CITY LOCATION")]   
        C,

        /// <summary>
        /// Suburban Location.
        /// </summary>
        [Description("SUBURBAN LOCATION")]   
        S,

        /// <summary>
        /// South suburban.
        /// </summary>
        [Description("SOUTH SUBURBAN")]   
        SS,

        /// <summary>
        /// West suburban.
        /// </summary>
        [Description("WEST SUBURBAN")]   
        WS,

        /// <summary>
        /// Resort Location.
        /// </summary>
        [Description("RESORT LOCATION")]   
        R,

        /// <summary>
        /// Airport Terminal.
        /// </summary>
        [Description("AIRPORT TERMINAL")]   
        T,

        /// <summary>
        /// Off-Airport can be selected
        /// </summary>
        [Description("Off-Airport")]
        O,

        /// <summary>
        /// Hotel.
        /// </summary>
        [Description("HOTEL")]   
        H,

        /// <summary>
        /// Port.
        /// </summary>
        [Description("PORT")]   
        P,

        /// <summary>
        /// Military.
        /// </summary>
        [Description("MILITARY")]   
        M,

        /// <summary>
        /// Rail.
        /// </summary>
        [Description("Rail")]   
        X,

        /// <summary>
        /// Fixed based operations small airport.
        /// </summary>
        [Description("FIXED BASED OPERATIONS SMALL AIRPORT")]   
        F
    }

    /// <summary>
    /// Hotel property type options.
    /// </summary>
    public enum PropertyTypeOptions
    {
        /// <summary>
        /// Suites.
        /// </summary>
        [Description("Suites")]
        Suites,

        /// <summary>
        /// Condo.
        /// </summary>
        [Description("Condo")]
        Condo,

        /// <summary>
        /// Hotel.
        /// </summary>
        [Description("Hotel")]
        Hotel,

        /// <summary>
        /// Motel.
        /// </summary>
        [Description("Motel")]
        Motel,

        /// <summary>
        /// Resort.
        /// </summary>
        [Description("Resort")]
        Resort
    }

    /// <summary>
    /// Room location code.
    /// </summary>
    public enum RoomLocation
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Code BF.
        /// </summary>
        BF,

        /// <summary>
        /// Code BV.
        /// </summary>
        BV,

        /// <summary>
        /// Code GD.
        /// </summary>
        GD,

        /// <summary>
        /// Code GV.
        /// </summary>
        GV,

        /// <summary>
        /// Code MV.
        /// </summary>
        MV,

        /// <summary>
        /// Code OF.
        /// </summary>
        OF,

        /// <summary>
        /// Code OV.
        /// </summary>
        OV,

        /// <summary>
        /// Code PS.
        /// </summary>
        PS,

        /// <summary>
        /// Code SV.
        /// </summary>
        SV
    }

    /// <summary>
    /// Hotel vendor search status.
    /// </summary>
    public enum HotelVendorSearchStatus
    {

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Request Successful.
        /// </summary>
        Successful,

        /// <summary>
        /// Unmatched qualifiers.
        /// </summary>
        UnmatchedQualifiers,

        /// <summary>
        /// Invalid chain code.
        /// </summary>
        InvalidChainCode,

        /// <summary>
        /// Valid chain code.
        /// </summary>
        ValidChainCode,

        /// <summary>
        /// Found.
        /// </summary>
        PropertyFound,

        /// <summary>
        /// Found but not available.
        /// </summary>
        PropertyFoundButNotAvailable,        
    }

    /// <summary>
    /// Location type.
    /// </summary>
    public enum LocationType
    {
        /// <summary>
        /// Airport.
        /// </summary>
        Airport,

        /// <summary>
        /// City.
        /// </summary>
        City,

        /// <summary>
        /// Airport or City, airport preferred.
        /// </summary>
        AirportOrCityAirportPreferred,

        /// <summary>
        /// Airport or City, city preferred.
        /// </summary>
        AirportOrCityCityPreferred,

        /// <summary>
        /// Airports and cities alike (no filter on the location type).
        /// </summary>
        All,

        /// <summary>
        /// An airport or city code whose kind is not given.
        /// </summary>
        AirportCityNotSpecified,
        IataAirport,
        Unknown
    }

    /// <summary>
    /// Warning message.
    /// </summary>
    public enum WarningMessage
    {
        /// <summary>
        /// Zero is the default of this enum, so an unset field, a new array element or a missing
        /// value reads as NoWarningOrError rather than as a warning. Keep this member at zero so
        /// that an absent warning never looks like a failure.
        /// </summary>
        NoWarningOrError = 0,
        /// <summary>
        /// Every member has an explicit number, so reordering, inserting or deleting lines does not
        /// shift the others. Change a number only together with every place that stores or
        /// exchanges it.
        /// </summary>
        GeneralSystemError = 1,
        /// <summary>
        /// The numbers run without gaps from 0 to 25. A new member should take 26 or higher rather
        /// than reuse a number, because a stored or received number would otherwise take on a
        /// different meaning.
        /// </summary>
        NoMoreLaterFlights = 2,
        NoMoreEarlierFlights = 3,
        NoDisplayableFlights = 4,
        InvalidCarrier = 5,
        NoCarrierSpecificAvailabilityForThisCarrier = 6,
        CarrierLinkUnavailable = 7,
        DateOutsideSystemRange = 8,
        NoDirectServiceBetweenCities = 9,
        UnableToFareQuote = 10,
        PassengerNameNumberIsIncorrect = 11,
        NoAvailabilityForThisRequest = 12,
        /// <summary>
        /// The next three members differ only in the point of the journey they name, so callers
        /// should compare against the exact member. A range check is not valid here, because the
        /// numbers carry no order of severity.
        /// </summary>
        TravelRestrictionExistAtBoardingPoint = 13,
        TravelRestrictionExistAtOffPoint = 14,
        TravelRestrictionExistAtMidPoint = 15,
        TravelRestrictionExistForVendor = 16,
        InvalidExcludeTrains = 17,
        /// <summary>
        /// The name InvalidCannelId is used as written. Correcting the spelling would change its
        /// name in text and serialized forms while leaving its number unchanged.
        /// </summary>
        InvalidCannelId = 18,
        InvalidSCCId = 19,
        /// <summary>
        /// No member has a Description attribute, unlike most other enums in this assembly.
        /// Description-based display code therefore has nothing to read here, and ToString returns
        /// the member name.
        /// </summary>
        ModifierCombinationNotValid = 20,
        RestrictedByAgency = 21,
        UnauthorisedAgent = 22,
        InvalidExcludeCodeshare = 23,
        /// <summary>
        /// The name Unable_00 is used as written. Renaming it changes its ToString text and any
        /// serialized name without changing its number, so readers that match by name and readers
        /// that match by number would stop agreeing.
        /// </summary>
        Unable_00 = 24,
        /// <summary>
        /// This is the highest defined value. Casting an integer above 25 or below 0 to this enum
        /// does not throw; it produces a value with no name, for which Enum.IsDefined returns
        /// false. Any code that maps incoming numbers here needs to handle that case itself.
        /// </summary>
        FlightNotFoundCheckAvailability = 25
    }
}
