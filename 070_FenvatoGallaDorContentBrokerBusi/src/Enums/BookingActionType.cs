/*
 * Booking action steps, each tagged with an upper-case Description that the GetDescription
 * extension returns instead of the member name.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    using System.ComponentModel;

    public enum BookingActionType
    {
        [Description("INITIATE")]
        Initiate = 0,

        [Description("FINAL")]
        Final = 1,

        [Description("TICKET")]
        Ticket = 2,

        [Description("FINALTICKET")]
        FinalTicket = 3,

        [Description("GETTICKET")]
        GetTicket = 4
    }
}
