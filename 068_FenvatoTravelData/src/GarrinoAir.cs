using System.ComponentModel;
namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents instances of different baggage allowance types
    /// </summary>
    public enum BaggageFilterTypes
    {
        /// <summary>
        /// Eligible to bring checked baggage
        /// </summary>
        [Description("Checked Baggage")]
        CheckedBaggage = 0,
        /// <summary>
        /// Eligible to bring carry on hand baggage
        /// </summary>
        [Description("Carry On Hand Baggage")]
        CarryOnHandBaggage,
        /// <summary>
        /// Eligible for rebooking the flight ticket
        /// </summary>
        [Description("Rebooking")]
        ReBooking,
        /// <summary>
        /// Eligible for refund
        /// </summary>
        [Description("Refund")]
        Refund,
        /// <summary>
        /// Eligible for assigning seats
        /// </summary>
        [Description("Seat Assignment")]
        SeatAssignment,
        /// <summary>
        /// Eligible for various meals and beverages
        /// </summary>
        [Description("Meals and Beverages")]
        MealsAndBeverages,
        /// <summary>
        /// Eligible to use wifi connection during the flight
        /// </summary>
        [Description("WiFi")]
        WiFi,
        /// <summary>
        /// Eligible to access lounge
        /// </summary>
        [Description("Lounge Access")]
        LoungeAccess,
        /// <summary>
        /// Eligible to board during priority boarding
        /// </summary>
        [Description("Priority Boarding")]
        PriorityBoarding,
        /// <summary>
        /// Eligible for mileage accrual
        /// </summary>
        [Description("Mileage Accrual")]
        MileageAccrual,
        /// <summary>
        /// Eligible for cabin upgrade
        /// </summary>
        [Description("Upgraded")]
        Upgraded,
        /// <summary>
        /// Eligible for in flight entertainment
        /// </summary>
        [Description("In Flight Entertainment")]
        InFlightEntertainment,
        /// <summary>
        /// Eligible for chauffeur transfer
        /// </summary>
        [Description("Chauffuer Transfer")]
        ChauffuerTransfer,
        /// <summary>
        /// Eligible to use USB facility
        /// </summary>
        [Description("USB")]
        USB,
        /// <summary>
        /// Eligible for priority services
        /// </summary>
        [Description("Priority Services")]
        PriorityServices,
        /// <summary>
        /// Eligible for priority check in
        /// </summary>
        [Description("Priority Check In")]
        PriorityCheckIn,
        /// <summary>
        /// Eligible for priority baggage
        /// </summary>
        [Description("Priority Baggage")]
        PriorityBaggage,
        /// <summary>
        /// Eligible for priority security
        /// </summary>
        [Description("Priority Security")]
        PrioritySecurity,
        /// <summary>
        /// Eligible for extra leg room
        /// </summary>
        [Description("Extra Legroom")]
        ExtraLegroom,
    }
    /// <summary>
    /// Represents Various Class of services in the flight
    /// </summary>
    public enum ClassOfService
    {
        /// <summary>
        /// Represents the unknown Class of Service
        /// </summary>
        [Description("CLASS_OF_SERVICE_UNKNOWN_DESCRIPTION")]
        Unknown = 0,
        /// <summary>
        /// Represents recommended value - economy class
        /// </summary>
        [Description("CLASS_OF_SERVICE_ECONOMY_DESCRIPTION")]
        Economy,
        /// <summary>
        /// Represents recommended value - comfort (premium economy) class
        /// </summary>
        [Description("CLASS_OF_SERVICE_PREMIUM_ECONOMY_DESCRIPTION")]
        PremiumEconomy,
        /// <summary>
        /// Represents recommended value - business class
        /// </summary>
        [Description("CLASS_OF_SERVICE_BUSINESS_DESCRIPTION")]
        Business,
        /// <summary>
        /// Represents recommended value - first class
        /// </summary>
        [Description("CLASS_OF_SERVICE_FIRST_DESCRIPTION")]
        First,
        /// <summary>
        /// Represents recommended value - premium first class (eg: Lufthansa first class)
        /// </summary>
        [Description("CLASS_OF_SERVICE_PREMIUM_FIRST_DESCRIPTION")]
        PremiumFirst,
        /// <summary>
        /// Represents recommended value - as booked
        /// </summary>
        [Description("CLASS_OF_SERVICE_AS_BOOKED_DESCRIPTION")]
        AsBooked,
        /// <summary>
        /// Represents recommended value - upper
        /// </summary>
        [Description("CLASS_OF_SERVICE_UPPER_DESCRIPTION")]
        Upper,
        /// <summary>
        /// The cabin classes of the content broker's OTM offers (part 091): premium business,
        /// premium, all cabins and mixed cabins.
        /// </summary>
        PremiumBusiness,
        Premium,
        All,
        Mixed,
    }
}
