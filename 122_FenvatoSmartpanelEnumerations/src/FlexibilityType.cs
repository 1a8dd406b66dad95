/*
 * Flexibility levels with uppercase Description labels, valued 0 to 3 in order.
 */
using System.ComponentModel;

namespace Fenvato.Smartpanel.Enumerations
{
    public enum FlexibilityType
    {
        /// <summary>
        /// NoSelection is 0, so an unset value maps to the SELECT label.
        /// </summary>
        [Description("SELECT")]
        NoSelection,
        [Description("NON FLEX")]
        NotExchangeableAndNotRefundable,
        [Description("FULLY FLEX")]
        ExchangeableAndRefundable,
        [Description("SEMI FLEX")]
        Exchangeable
    }
}
