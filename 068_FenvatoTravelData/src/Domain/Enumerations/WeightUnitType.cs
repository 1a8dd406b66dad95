/*
 * Weight units; Unknown is zero, so an unset field reads as Unknown.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum WeightUnitType
    {
        Unknown,

        Kilograms,

        Pounds
    }
}
