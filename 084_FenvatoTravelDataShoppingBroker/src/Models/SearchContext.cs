/*
 * Search context enum; GeneralSearch is its zero default value.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public enum SearchContext {
        
        GeneralSearch,
        
        IATALocationCode,
        
        VendorStationCode,
        
        UCode,
    }
}
