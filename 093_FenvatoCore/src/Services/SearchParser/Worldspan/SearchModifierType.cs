/*
 * Kinds of search modifier, such as dates, distance, chains, rate codes, amenities, currency and
 * maximum rate. The members have no explicit values, so inserting one renumbers every later entry.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public enum SearchModifierType
    {
        Availability,
        Address,
        Distance,
        Date,
        NumberOfPeople,
        PostalCode,
        FrequentGuest,
        AaaRating,
        NtmRating,
        Chains,
        HotelName,
        RateAccessCode,
        PropertyCodes,
        RateCategoryCode,
        Amenities,
        Segment,
        BedTypes,
        Currency,
        MaximumRate,
        UseKilometers,
        Transportation
    }
}
