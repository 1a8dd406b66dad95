/*
 * Kinds of trip quote change; Add is value zero and therefore the default.
 */
namespace Fenvato.Core.Events
{
    public enum TripQuoteAction
    {
        Add,
        Remove,
        Replace,
        Move,
        Reset,
        Count,
        Update
    }
}
