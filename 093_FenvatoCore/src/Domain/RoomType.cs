/*
 * Any is the zero default. Suite and Suites are distinct members with distinct values, as are
 * NonsmokingRoom and NonSmoking.
 */
namespace Fenvato.Core.Domain
{
    public enum RoomType
    {
        Any,
        Standard,
        Deluxe,
        Superior,
        Moderate,
        NonsmokingRoom,
        Suite,
        All,
        Handicapped,
        Suites,
        Studio,
        View,
        NonSmoking
    }
}
