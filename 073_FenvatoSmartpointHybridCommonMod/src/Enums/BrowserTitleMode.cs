/*
 * Lists three browser title modes: normal, always blank, always fixed.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Enums
{
    public enum BrowserTitleMode
    {
        Normal,
        AlwaysBlank,
        AlwaysFixed
    }
}
