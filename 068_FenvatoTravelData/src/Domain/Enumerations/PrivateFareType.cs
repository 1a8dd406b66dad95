/*
 * Private fare kinds; AgencyPrivateFare is zero, and UnknownType is last, not the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum PrivateFareType
    {
        AgencyPrivateFare,

        AirlinePrivateFare,

        PrivateFare,

        UnknownType
    }
}
