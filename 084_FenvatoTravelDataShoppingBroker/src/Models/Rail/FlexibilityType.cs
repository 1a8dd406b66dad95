/*
 * Flexibility enum whose Description attributes carry short uppercase labels; for example,
 * Exchangeable maps to "SEMI FLEX" and NoSelection, the zero default, maps to "SELECT".
 */
using System.ComponentModel;

namespace Fenvato.TravelData.ShoppingBroker.Models.Rail
{
    public enum FlexibilityType {
        
        [Description("SELECT")]
        NoSelection,
        
        [Description("NON FLEX")]
        NotExchangeableAndNotRefundable,
        
        [Description("FULLY FLEX")]
        ExchangeableAndRefundable,
        
        [Description("SEMI FLEX")]
        Exchangeable,
    }
}
