/*
 * Location granularity from Airport to Country; Airport is the zero default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum GeographicLocationType
    {
        Airport,

        City,

        State,

        Country
    }
}
