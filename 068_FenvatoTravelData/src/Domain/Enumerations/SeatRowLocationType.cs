/*
 * Seat positions across a row; Center is the zero default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum SeatRowLocationType
    {
        Center,

        Left,

        LeftCenter,

        Right,

        RightCenter
    }
}
