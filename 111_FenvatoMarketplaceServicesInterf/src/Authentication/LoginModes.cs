/*
 * Names five login modes; None comes first, so it is zero and the enum's default.
 */
namespace Fenvato.Marketplace.Services.Interface.Authentication
{
    public enum LoginModes
    {
        None,

        Default,

        Developer,

        Agency,

        ProSupervisor
    }
}
