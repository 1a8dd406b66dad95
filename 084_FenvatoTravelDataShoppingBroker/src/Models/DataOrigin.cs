/*
 * Two-value enum labelling a data source; its zero default is Unknown.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public enum DataOrigin {
        
        Unknown,
        
        Rail,
    }
}
