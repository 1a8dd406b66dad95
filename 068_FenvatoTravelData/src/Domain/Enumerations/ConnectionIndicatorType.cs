/*
 * Five connection indicators; Connection is declared first, so it is the zero default value.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum ConnectionIndicatorType
    {
        Connection,

        Stopover,

        NotFareBreakPoint,

        NotFareBreakPointOrStopover,

        DestinationAndStopover
    }
}
