/*
 * Two limit forms, Ratio or Sum; Ratio is the zero default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum LimitType
    {
        Ratio,

        Sum
    }
}
