/*
 * Undefined is value zero, so an unset amenity reads as Undefined rather than Wifi.
 */
namespace Fenvato.Core.Domain
{
    public enum TopAmenityType
    {
        Undefined,
        Wifi,
        BreakfastIncluded,
        AirportShuttle,
        Parking,
        FitnessCenter,
        Pool
   }
}
