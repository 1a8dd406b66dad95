/*
 * Reasons an item is issued; AirTransportation is zero, so it is the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum IssuanceReasonType
    {
        AirTransportation,

        SurfaceTransportation,

        Baggage,

        FinancialImpact,

        AirportServices,

        Merchandise,

        InflightServices,

        IndividualAirlineUse
    }
}
