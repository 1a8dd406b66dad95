/*
 * Enterprise modules numbered 0 to 7; default(eEnterpriseModule) is PnrAssist, and no member
 * carries a Description.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Security
{
    public enum eEnterpriseModule
    {
        PnrAssist = 0,
        NonHostContent_Rail = 1,
        NonHostContent_Air = 2,
        Smartfee = 3,
        Smartshop = 4,
        GroupBooking = 5,
        ActivationService = 6,
        GallaDorSettings = 7
    }
}
