/*
 * Five tab actions, Focus through Disable, valued 0 to 4.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum ModifyTabAction
    {
        Focus,
        Show,
        Hide,
        Enable,
        Disable
    }
}
