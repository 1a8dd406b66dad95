/*
 * How a carrier list applies: include, exclude, or restrict to selected carriers.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    public enum eCarrierAction
    {
        IncludeCarrier = 0,
        ExcludeCarrier = 1,
        OnlySelectedCarrier = 2
    }
}
