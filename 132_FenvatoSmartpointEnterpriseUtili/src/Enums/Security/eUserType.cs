using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Security
{
    /// <summary>
    /// Values rise with the level of access, from Standard at 0 to FenvatoAdministrator at 3.
    /// </summary>
    public enum eUserType
    {
        [Description("Standard")]
        Standard = 0,
        [Description("Support Readonly")]
        Support = 1,
        [Description("Support Full Access")]
        SupportFull = 2,
        [Description("Fenvato Administrator")]
        FenvatoAdministrator = 3
    }
}
