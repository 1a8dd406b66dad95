/*
 * Has the same members in the same order as FlexibilityType, but its Description attributes hold
 * longer phrases, and NoSelection's description is a single space, not empty.
 */
using System.ComponentModel;

namespace Fenvato.TravelData.ShoppingBroker.Models.Rail
{
    public enum RailFlexibilityType {
        
        [Description(" ")]
        NoSelection,
        
        [Description("Not Exchangeable and Not Refundable")]
        NotExchangeableAndNotRefundable,
        
        [Description("Exchangeable and Refundable")]
        ExchangeableAndRefundable,
        
        [Description("Exchangeable")]
        Exchangeable,
    }
}
