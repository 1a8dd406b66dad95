/*
 * Air availability request kinds; Unknown, declared first, is the default value 0.
 */
namespace Fenvato.TravelData
{
    public enum AirAvailabilityType
    {
        Unknown,
        // Availability
        AirAvailability,
        // Quote
        FareScheduleDisplayAvailability
    }
}
