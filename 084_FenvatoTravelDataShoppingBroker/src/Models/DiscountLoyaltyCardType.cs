/*
 * Serializable enum that tells discount, loyalty and corporate card kinds apart.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    [System.SerializableAttribute()]
    public enum DiscountLoyaltyCardType {
        
        Discount,
        
        Loyalty,
        
        Corporate,
    }
}
