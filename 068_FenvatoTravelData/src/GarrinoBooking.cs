using System.ComponentModel;
using System.Linq;

namespace Fenvato.TravelData
{
    //
    // Summary:
    //     Specifies the various reasons for booking a service. It is used for Mail Address.
    public enum BookingReason
    {
        //
        // Summary:
        //     Indicates that a low rate public bed and breakfast is used.
        [Description("BOOKING_REASON_BED_BREAKFAST_LODGING")]
        BedAndBreakfastLodging = 0,
        //
        // Summary:
        //     Indicates that a valid customer rate is used.
        [Description("BOOKING_REASON_CUSTOMER_RATE")]
        CustomerRate = 1,
        //
        // Summary:
        //     Indicates that a travel agency directly stores payment after booking a travel
        //     itinerary.
        [Description("BOOKING_REASON_DIRECT_PAYMENT")]
        DirectPayment = 2,
        //
        // Summary:
        //     Indicates that a group booking is used.
        [Description("BOOKING_REASON_GROUP_BOOKING")]
        GroupBooking = 3,
        //
        // Summary:
        //     Indicates that the booking for a service is not listed in IATA, ARC, or TIDS
        //     because the property is for personal use only.
        [Description("BOOKING_REASON_PROPERTY_NOT_LISTED")]
        PropertyNotListed = 4,
        //
        // Summary:
        //     Indicates that an Internet customer is quoted a rate that is not available through
        //     other channels.
        [Description("BOOKING_REASON_INTERNET_RATE_ONLY")]
        InternetRateOnly = 5,
        //
        // Summary:
        //     Indicates that a hotel does not have a LRA or street rate and charges less than
        //     $40 a night under a negotiated hotel/travel agency agreement.
        [Description("BOOKING_REASON_NO_LRA_FOR_NEG_RATE")]
        NoLraForNegRate = 6,
        //
        // Summary:
        //     Indicates that a booking reason 00 or 01, reservation rates 1-6 (AAA, AARP, SRC,
        //     GOV, MIL) are the only rates available and multiple rates are offered to qualifying
        //     travel agents.
        [Description("BOOKING_REASON_MULTI_LEVEL_RATE_NOT_OFFERED")]
        MultiLevelRateNotOffered = 7,
        //
        // Summary:
        //     Indicates that a travel agency is booking for a government or military employee
        //     and the hotel/travel agency agreement does not include the government or military
        //     rate.
        [Description("BOOKING_REASON_GOVERNMENT_OR_MILITARY_RATE")]
        GovernmentOrMilitaryRate = 8,
        //
        // Summary:
        //     Indicates that a service is booked for a traveler (that is, if the traveler provides
        //     the property with a credit card or cash for payment or financial guarantee upon
        //     arrival).
        [Description("BOOKING_REASON_TRAVELER_BOOKED")]
        TravelerBooked = 9,
        //
        // Summary:
        //     Indicates that a package or tour rate is used when neither is offered in the LRA
        //     or negociated rates.
        [Description("BOOKING_REASON_PACKAGE_OR_TOUR_RATE_NOT_OFFERED")]
        PackageOrTourRateNotOffered = 10,
        //
        // Summary:
        //     Indicates that a travel agency booked a hotel for a traveler under similar circumstances,
        //     the property provided a rate to the travel agency electronically or by phone,
        //     and the booking agency send the booking without booking reason code 00 to the
        //     Global Distribution Service (GDS).
        [Description("BOOKING_REASON_RATE_NOT_OFFERED")]
        RateNotOffered = 11,
        //
        // Summary:
        //     Indicates that the requested service is sold out.
        [Description("BOOKING_REASON_PROPERTY_SOLD_OUT")]
        PropertySoldOut = 12,
        //
        // Summary:
        //     Indicates that a hotel is offering a rate that is different than the rate booked
        //     in the passenger name record (PNR), and the LRA is unchanged.
        [Description("BOOKING_REASON_LIVE_HTL_CHG_OUTSIDE_SYS")]
        LiveHtlChgOutsideSys = 13
    }
    //
    // Summary:
    //     Specifies the detail level of information returned in response to a service availability
    //     request.
    public enum DistributionDetailLevel
    {
        //
        // Summary:
        //     Indicates that the scripts must include the number of available services of each
        //     type, the maximum availability, and packaging units.
        Normal = 0,
        //
        // Summary:
        //     Indicates that the scripts contain detailed information about each service available.
        //     This includes: packaging units, text qualifiers (only agency text scripts), commission
        //     percentage, and negotiated rates.
        Full = 1
    }
    //
    // Summary:
    //     Specifies the various categories of hotel types.
    public enum HotelCategory
    {
        //
        // Summary:
        //     Indicates that this is a low-rate (unlisted rate), owned and operated hotel.
        BudgetOrEconomy = 0,
        //
        // Summary:
        //     Indicates that this is a conventional first-class, full-service, independent,
        //     or major chain hotel.
        Conventional = 1,
        //
        // Summary:
        //     Indicates that this is a high-rate (listed rate) hotel.
        Deluxe = 2,
    }
    //
    // Summary:
    //     Specifies the hotel pick up point. It is used for for Mail Address.
    public enum HotelPickUpPoint
    {
        //
        // Summary:
        //     Indicates that the pickup is at a train station or in its vicinity.
        [Description("HOTEL_PICKUP_AT_TRAIN_STATION")]
        AtTrainStation = 0,
        //
        // Summary:
        //     Indicates that the transfer is provided at the hotel's downtown site.
        [Description("HOTEL_PICKUP_AT_DOWNTOWN_SITE")]
        AtDowntownSite = 1,
        //
        // Summary:
        //     Indicates that the pickup is at a specific location other than the hotel, train
        //     station, or airport.
        [Description("HOTEL_PICKUP_AT_SET_LOCATION")]
        AtSetLocation = 2,
        //
        // Summary:
        //     Indicates that the pickup is at the hotel.
        [Description("HOTEL_PICKUP_AT_HOTEL")]
        AtHotel = 3,
        //
        // Summary:
        //     Indicates that the transfer is provided only from a cruise line pickup point.
        [Description("HOTEL_PICKUP_AT_CRUISE_LINE")]
        AtCruiseLine = 4,
        //
        // Summary:
        //     Indicates that the pickup is at or near the airport.
        [Description("HOTEL_PICKUP_AT_AIRPORT")]
        AtAirport = 5,
        //
        // Summary:
        //     Indicates that information on where to retrieve the transfer is provided by the
        //     hotel (at the time of reservation).
        [Description("HOTEL_PICKUP_WHERE_PROVIDED_BY_HOTEL")]
        WhereProvidedByHotel = 6
    }
}
