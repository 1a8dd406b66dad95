/*
 * Seat kinds; Seat is zero, and Unknown is last, not the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum SeatType
    {
        Seat,

        Aisle,

        Open,

        Unknown
    }
}
