/*
 * Matches GeographicSpecificationType member by member, so a cast between them keeps the names.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum TravelUnitType
    {
        Sector,

        Portion,

        Journey
    }
}
