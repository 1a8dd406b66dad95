/*
 * Names the two WebView2 runtime distribution modes: fixed version and evergreen.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Enums
{
    public enum WebView2Runtimes
    {
        FIXED,
        EVERGREEN
    }
}
