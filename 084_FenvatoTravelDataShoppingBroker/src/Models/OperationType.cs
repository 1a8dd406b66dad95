/*
 * Two-member enum whose zero default is Search; the other member is Modify.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public enum OperationType {
        
        Search,
        
        Modify,
    }
}
