/*
 * Named string values for brand modifiers, held in static readonly fields, so callers compare
 * strings, not enum values.
 */
namespace Fenvato.TravelData.Air
{
    public static class BrandModifierType
    {
        public static readonly string FareFamily = "FareFamily";

        public static readonly string MaintainBookingCode = "MaintainBookingCode";

        public static readonly string LowestFareInBrand = "LowestFareInBrand";
    }
}
