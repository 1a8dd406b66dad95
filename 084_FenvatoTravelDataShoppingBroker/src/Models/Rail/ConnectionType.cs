/*
 * Connection-count enum whose underlying values 0 to 3 match the digit text in each Description,
 * so CeroConnections maps to "0" and ThreeConnections to "3".
 */
using System.ComponentModel;

namespace Fenvato.TravelData.ShoppingBroker.Models.Rail
{
    public enum ConnectionType {
        
        [Description("0")]
        CeroConnections,
        
        [Description("1")]
        OneConnection,
        
        [Description("2")]
        TwoConnections,
        
        [Description("3")]
        ThreeConnections,
    }
}
