/*
 * Lists work area states: unknown, not emulated, or emulated with or without a PNR.
 */
namespace Fenvato.Smartpoint.Controls.Enumerators
{
    public enum WorkAreaStates
    {
        Unknown,
        NotEmulated,
        EmulatedWithNoPnr,
        EmulatedWithPnr
    }
}
