/*
 * Lists products with display names; the numbers are 1 and 3 to 9, skipping 2, so values must not
 * be assumed contiguous.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum eProducts
    {
        [Description("PNR Assist")]
        pnrbuilder = 1,
        [Description("Trip Quotes+")]
        tripquotes = 3,
        [Description("Smart Shop")]
        shoppingbroker = 4,
        [Description("Smart Fees")]
        markup = 5,
        [Description("API Rail")]
        NonHostContentRail = 6,
        [Description("API Air")]
        NonHostContentAir = 7,
        [Description("Global Settings")]
        globalsettings = 8,
        [Description("Policy")]
        policy = 9
    }
}
