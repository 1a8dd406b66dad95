/*
 * Modify action enum; default(ModifyAction) is None, the zero value.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public enum ModifyAction {
        
        None,
        
        Add,
        
        Replace,
        
        Cancel,
        
        UpdatePassengers,
    }
}
