/*
 * Access levels with display text; Manage is 0, so default(eAccessType) is Manage, not NoAccess.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Security
{
    public enum eAccessType
    {
        [Description("MANAGE")]
        Manage = 0,
        [Description("READ")]
        Read = 1,
        [Description("NO ACCESS")]
        NoAccess = 2,
    }
}
