/*
 * Lists reservation systems: Apollo is 0 with 1V, Elsavan is 1 with 1G, and 9998 and 9999 stand
 * for all and not defined.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum Gds
    {
        [Description("Not defined")]
        NotDefined = 9999,
        [Description("All")]
        All = 9998,
        [Description("1V")]
        Apollo = 0,
        [Description("1G")]
        Elsavan = 1
    }
}
