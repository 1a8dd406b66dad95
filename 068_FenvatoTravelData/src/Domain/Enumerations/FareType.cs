/*
 * Fare kinds; Base is zero, so None is not the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum FareType
    {
        Base,

        None,

        Total,

        VariesByItinerary
    }
}
