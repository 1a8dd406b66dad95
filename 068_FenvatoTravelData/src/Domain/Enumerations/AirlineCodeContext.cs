/*
 * Single member, Iata, which is also the zero default value.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum AirlineCodeContext
    {
        Iata
    }
}
