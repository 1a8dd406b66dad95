/*
 * Electronic ticket options; No is zero, so unset fields read as No.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum ElectronicTicketType
    {
        No,

        Required,

        Ticketless,

        Yes,
    
        NotAvailable
    }
}
