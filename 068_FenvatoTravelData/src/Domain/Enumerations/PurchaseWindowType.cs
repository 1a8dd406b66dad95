/*
 * When an item may be bought; BookingOnly is the zero default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum PurchaseWindowType
    {
        BookingOnly,

        TicketingOnly,

        CheckInOnly,

        Anytime,

        PostTicketing
    }
}
