/*
 * T is value zero, so default(TicketingType) is T; None sits at value five.
 */
namespace Fenvato.Core.Domain.Pnr
{
    public enum TicketingType
    {
        T,
        TAU,
        TAW,
        TL,
        OtherManual,
        None,
        XXX,
        PPPP,
        ADV,
        TAX,
        TRL,
        TRH,
        TAS
    }
}
