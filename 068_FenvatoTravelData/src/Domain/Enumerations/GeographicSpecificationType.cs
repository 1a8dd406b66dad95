/*
 * Sector, Portion and Journey scopes; Sector is zero, the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum GeographicSpecificationType
    {
        Sector,

        Portion,

        Journey
    }
}
