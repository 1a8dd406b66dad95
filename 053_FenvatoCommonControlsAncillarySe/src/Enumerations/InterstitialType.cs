/*
 * Lists four interstitial kinds; an unset enum value defaults to Blank, not NotSet.
 */
namespace Fenvato.Common.Controls.AncillaryServices.Enumerations
{
    public enum InterstitialType
    {
        Blank,
        Blocking,
        NonBlocking,
        NotSet
    }
}
