/*
 * Three dimensions plus Unknown; Height, not Unknown, is the zero default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum DimensionType
    {
        Height,

        Length,

        Width,

        Unknown
    }
}
