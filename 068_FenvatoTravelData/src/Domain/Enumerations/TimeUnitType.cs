/*
 * Calendar time units from Days to Years; Days is the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum TimeUnitType
    {
        Days,

        Weeks,

        Months,

        Years
    }
}
