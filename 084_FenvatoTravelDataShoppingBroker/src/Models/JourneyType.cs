/*
 * Journey direction enum whose zero default value is Single.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public enum JourneyType {
        
        Single,
        
        Outbound,
        
        Inbound,
    }
}
