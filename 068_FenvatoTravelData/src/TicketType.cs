namespace Fenvato.TravelData
{
    //
    // Summary:
    //     Specifies the type of ticketing.
    public enum TicketType
    {
        //
        // Summary:
        //     Indicates ticket type electronic miscellaneous document.
        ElectronicMiscellaneousDocument = 0,
        //
        // Summary:
        //     Indicates ticket type electronic ticket.
        ElectronicTicket = 1
    }
}
