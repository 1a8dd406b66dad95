/*
 * Names the amenity codes by their numeric value, and each attribute holds a readable label for
 * that code. A numeric code that is not listed still casts to this type but has no name, and
 * Enum.IsDefined returns false for it. Changing a number breaks the link between code and member.
 */
using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Hotel amenities by their OpenTravel hotel amenity code (HAC), so a numeric code from a
    /// provider parses straight into the type. Holds the codes the hotel retail code looks for.
    /// </summary>
    public enum HotelAmenityType
    {
        /// <summary>
        /// Label text is read through DescriptionAttribute on the member's field; parsing a member
        /// name or a number never looks at it.
        /// </summary>
        [Description("Exercise gym")]
        ExerciseGym = 35,
        /// <summary>
        /// Shuttle service appears under two codes, 41 and 282, so a check for any airport shuttle
        /// has to test both.
        /// </summary>
        [Description("Free airport shuttle")]
        FreeAirportShuttle = 41,
        /// <summary>
        /// Parking is spread over many codes (42, 53, 64, 65, 68, 97, 184, 185, 230, 293, 329), so
        /// a test for any kind of parking must list each of them.
        /// </summary>
        [Description("Free parking")]
        FreeParking = 42,
        [Description("Health club")]
        HealthClub = 48,
        /// <summary>
        /// Pools are 49, 54, 66 and 71, and fitness is 35, 48 and 345; none of these share a
        /// contiguous range.
        /// </summary>
        [Description("Heated pool")]
        HeatedPool = 49,
        [Description("Indoor parking")]
        IndoorParking = 53,
        [Description("Indoor pool")]
        IndoorPool = 54,
        [Description("On-site parking")]
        OnSiteParking = 64,
        [Description("Outdoor parking")]
        OutdoorParking = 65,
        [Description("Outdoor pool")]
        OutdoorPool = 66,
        [Description("Parking")]
        Parking = 68,
        [Description("Pool")]
        Pool = 71,
        [Description("Valet parking")]
        ValetParking = 97,
        /// <summary>
        /// Breakfast codes are 138, 141, 142, 157, 159, 161, 173, 227 and 249 to 252; only some of
        /// them are complimentary, so a free-breakfast test cannot match on the word breakfast
        /// alone.
        /// </summary>
        [Description("Complimentary buffet breakfast")]
        ComplimentaryBuffetBreakfast = 138,
        [Description("Complimentary continental breakfast")]
        ComplimentaryContinentalBreakfast = 141,
        [Description("Complimentary full American breakfast")]
        ComplimentaryFullAmericanBreakfast = 142,
        /// <summary>
        /// Meal plans are 156, 160, 162 and 163, separate from the breakfast codes.
        /// </summary>
        [Description("All-inclusive meal plan")]
        AllInclusiveMealPlan = 156,
        [Description("Buffet breakfast")]
        BuffetBreakfast = 157,
        [Description("Continental breakfast")]
        ContinentalBreakfast = 159,
        [Description("Full meal plan")]
        FullMealPlan = 160,
        [Description("Full American breakfast")]
        FullAmericanBreakfast = 161,
        [Description("Meal plan available")]
        MealPlanAvailable = 162,
        [Description("Modified American meal plan")]
        ModifiedAmericanMealPlan = 163,
        [Description("Breakfast served in restaurant")]
        BreakfastServedInRestaurant = 173,
        [Description("Parking lot")]
        ParkingLot = 184,
        [Description("Parking deck")]
        ParkingDeck = 185,
        /// <summary>
        /// Internet access is 222, 259, 286, 343 and 344, and only 222 and 286 say they are free or
        /// complimentary.
        /// </summary>
        [Description("Free high speed internet connection")]
        FreeHighSpeedInternetConnection = 222,
        [Description("Complimentary breakfast")]
        ComplimentaryBreakfast = 227,
        [Description("Secured parking")]
        SecuredParking = 230,
        [Description("Carryout breakfast")]
        CarryoutBreakfast = 249,
        [Description("Deluxe continental breakfast")]
        DeluxeContinentalBreakfast = 250,
        [Description("Hot continental breakfast")]
        HotContinentalBreakfast = 251,
        [Description("Hot breakfast")]
        HotBreakfast = 252,
        [Description("High speed internet access")]
        HighSpeedInternetAccess = 259,
        [Description("Airport shuttle service")]
        AirportShuttleService = 282,
        [Description("Complimentary wireless internet")]
        ComplimentaryWirelessInternet = 286,
        [Description("Parking - controlled access gates to enter parking area")]
        ControlledAccessGatesEnterParkingArea = 293,
        [Description("Limited parking")]
        LimitedParking = 329,
        [Description("Guestroom wired internet")]
        GuestroomWiredInternet = 343,
        [Description("Guestroom wireless internet")]
        GuestroomWirelessInternet = 344,
        [Description("Fitness center")]
        FitnessCenter = 345
    }
}
