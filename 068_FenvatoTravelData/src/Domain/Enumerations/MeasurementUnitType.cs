/*
 * Length units; Centimeter is zero, and there is no Unknown member.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum MeasurementUnitType
    {
        Centimeter,

        Foot,

        Inch,

        Meter,

        Millimeter,

        Yard
    }
}
