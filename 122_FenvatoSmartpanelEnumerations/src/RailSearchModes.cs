/*
 * Two rail modes: RailSearchMode is 0 and RailModifyMode is 1.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum RailSearchModes
    {
        RailSearchMode,
        RailModifyMode
    }
}
