/*
 * Chargeability states; Unavailable is zero, so it is the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum ServiceChargeableType
    {
        Unavailable,
        
        Chargeable,

        NotChargeable
    }
}
