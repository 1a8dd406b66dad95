using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// 3.1.1.1 Action Code Transaction.
    /// </summary>
    public enum TransactionAction
    {
        /// <summary>
        /// Add.
        /// </summary>
        Add,

        /// <summary>
        /// Delete.
        /// </summary>
        Delete,

        /// <summary>
        /// Modify.
        /// </summary>
        Modify
    }

    /// <summary>
    /// 3.1.1.2 Type of Remark.
    /// </summary>
    public enum RemarkType
    {
        /// <summary>
        /// Associate.
        /// </summary>
        Associate = 1,

        /// <summary>
        /// General.
        /// </summary>
        General = 0,

        /// <summary>
        /// Unassociate.
        /// </summary>
        Unassociate = 2,

        /// <summary>
        /// Confidential.
        /// </summary>
        Confidential = 3,

        /// <summary>
        /// Historical.
        /// </summary>
        Historical = 4
    }

    /// <summary>
    /// Passenger type.
    /// </summary>
    public enum PassengerType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,

        /// <summary>
        /// ADT Adult
        /// </summary>
        [Description("ADT")]
        Adult,

        /// <summary>
        /// CHD Child
        /// </summary>
        [Description("CHD")]
        Child,

        /// <summary>
        /// INF Infant
        /// </summary>
        [Description("INF")]
        Infant,

        /// <summary>
        /// SRC Senior
        /// </summary>
        [Description("SRC")]
        Senior,

        /// <summary>
        /// Passenger type code
        /// </summary>
        PassengerTypeCode,

        /// <summary>
        /// ITX Inclusive Tour Type
        /// </summary>
        [Description("ITX")]
        InclusiveTourType,
        /// <summary>
        /// A rail twin passenger whose type comes from the specific passenger type code (content
        /// broker, part 057).
        /// </summary>
        BBPTwin,
        /// <summary>
        /// Any other passenger type; its own passenger type code tells which.
        /// </summary>
        Other,
        /// <summary>
        /// No passenger type given; its passenger type code may still tell which.
        /// </summary>
        NotSpecified,
    }

    /// <summary>
    /// Type of traveller
    /// </summary>
    public enum TypeResidency
    {
        /// <summary>
        /// Employee
        /// </summary>
        Employee,

        /// <summary>
        /// National,
        /// </summary>
        National,

        /// <summary>
        /// Resident
        /// </summary>
        Resident
    }

    /// <summary>
    /// Personal geography type.
    /// </summary>
    public enum PersonalGeographyType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Nation.
        /// </summary>
        Nation,

        /// <summary>
        /// State Province.
        /// </summary>
        StateProvince,

        /// <summary>
        /// City.
        /// </summary>
        City,

        /// <summary>
        /// Spanish Resident Nation.         
        /// </summary>
        SpanishResidentNation,

        /// <summary>
        /// Spanish Resident State Providence
        /// </summary>
        SpanishResidentStateProvidence,

        /// <summary>
        /// Spanish Resident City
        /// </summary>
        SpanishResidentCity,
    }

    /// <summary>
    /// Trip type..
    /// </summary>
    public enum TripType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,
        
        /// <summary>
        /// Oneway.
        /// </summary>
        OneWay = 1,
        
        /// <summary>
        /// Round trip.
        /// </summary>
        RoundTrip = 2
    }

    /// <summary>
    /// Last command used for a fare rule.
    /// </summary>
    public enum LastCommandForFareRule
    {
        /// <summary>
        /// Fare display.
        /// </summary>
        FareDisplay,

        /// <summary>
        /// Fare and schedule display.
        /// </summary>
        FareAndScheduleDisplay
    }

    /// <summary>
    /// Match type.
    /// </summary>
    public enum MatchType
    {
        /// <summary>
        /// Does not apply, not requested or not known.
        /// </summary>
        DoesNotApplyNotRequestedOrNotKnown,

        /// <summary>
        /// Match.
        /// </summary>
        Match,

        /// <summary>
        /// No match.
        /// </summary>
        NoMatch
    }

    /// <summary>
    /// Specification - Defines how much distance is associated with a mileage constraint.
    /// </summary>
    public enum Mileage
    {
        
        /// <summary>
        /// Values: Unlimited
        /// <value>
        /// MILEAGE_UNLIMITED
        /// </value>
        /// </summary>
        [Description("MILEAGE_UNLIMITED")]
        Unlimited,

        /// <summary>
        /// Values: OtherMiles
        /// <value>
        /// MILEAGE_OTHER_MILES
        /// </value>
        /// </summary>
        [Description("MILEAGE_OTHER_MILES")]
        OtherMiles,

        /// <summary>
        /// Values: OtherKilometers
        /// <value>
        /// MILEAGE_OTHER_KILOMETERS
        /// </value>
        /// </summary>
        [Description("MILEAGE_OTHER_KILOMETERS")]
        OtherKilometers
    }

    /// <summary>
    /// Travel screen carrier preference type
    /// </summary>
    public enum TravelScreenCarrierPreferenceType
    {
        /// <summary>
        /// No Airline Preference Specified.
        /// </summary>
        NoPreference,

        /// <summary>
        /// Include These Airlines.
        /// </summary>
        IncludeCarriers,

        /// <summary>
        /// Exclude These Airlines.
        /// </summary>
        ExcludeCarriers,
    }

    /// <summary>
    /// Travel screen preference type
    /// </summary>
    public enum TravelScreenPreferenceType
    {
        /// <summary>
        /// Unknown preferences
        /// </summary>
        Unknown,

        /// <summary>
        /// Business travel agency preference
        /// </summary>
        Business,

        /// <summary>
        /// Personal travel agency preference
        /// </summary>
        Personal,

        /// <summary>
        /// Merged business and personal travel agency preference
        /// </summary>
        Merged,
        Automatic,
        Full,
        HardStop,
        None
    }

    /// <summary>
    /// 3.3.6.2 Additional Data Style Indicator EMD.80.01 PNR air provider
    /// </summary>
    public enum SpecialServiceRequestAdditionalDataStyle
    {
        /// <summary>
        /// Unknown/Not Allowed - Additional Data Not Allowed.
        /// </summary>
        /// <value>
        /// UnknownOrNotAllowed = 0
        /// </value>
        UnknownOrNotAllowed,

        /// <summary>
        /// Freeform text
        /// </summary>
        /// <value>
        /// FreeformText = 1
        /// </value>
        FreeformText,

        /// <summary>
        /// Previous Passport entry in this PNR - Passport Number, Country, Birthday, Forename, Surname
        /// </summary>
        /// <value>
        /// PassportText = 2
        /// </value>
        PassportText
    }

    /// <summary>
    /// 3.3.6.2 Additional Data Style Indicator EMD.80.01
    /// </summary>
    public enum SpecialServiceRequestAdditionalDataRequirement
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        /// <value>
        /// Unknown = 0
        /// </value> 
        Unknown,

        /// <summary>
        /// Additional Data Required.
        /// </summary>
        /// <value>
        /// AdditionalDataRequired = 1
        /// </value> 
        AdditionalDataRequired,

        /// <summary>
        /// Additional Data Optional.
        /// </summary>
        /// <value>
        /// AdditionalDataOptional = 2
        /// </value> 
        AdditionalDataOptional,

        /// <summary>
        /// Additional Data Not Allowed.
        /// </summary>
        /// <value>
        /// AdditionalDataNotAllowed = 3
        /// </value> 
        AdditionalDataNotAllowed,
    }

    /// <summary>
    /// Result sort order
    /// </summary>
    public enum ResultSortOrder
    {
        /// <summary>
        /// Default.
        /// </summary>
        Default,

        /// <summary>
        /// By Departure time.
        /// </summary>
        ByDepartureTime,

        /// <summary>
        /// By Arrival time.
        /// </summary>
        ByArrivalTime,

        /// <summary>
        /// By Journey time.
        /// </summary>
        ByJourneyTime,

        /// <summary>
        /// By First available.
        /// </summary>
        ByFirstAvailable,

        /// <summary>
        /// By airline, carriers mixed.
        /// </summary>
        AirlineMixed,

        /// <summary>
        /// By elapsed flight time.
        /// </summary>
        ElapsedFlightTime,

        /// <summary>
        /// By fare, according to the class of service requested.
        /// </summary>
        FareAccordingToClassOfServiceRequested,

        /// <summary>
        /// Lowest fare in each carrier, then time of departure.
        /// </summary>
        LowestFareInEachCarrierThenTimeOfDeparture
    }
}
