/*
 * Four-value environment enum; default(EnvironmentType) is Unknown, the zero value.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public enum EnvironmentType {
        
        Unknown,
        
        QA,
        
        PreProduction,
        
        Production,
    }
}
