namespace Fenvato.TravelData
{
    //
    // Summary:
    //     Specifies the vendor ticket type.
    public enum SelectVendorTicketType
    {
        //
        // Summary:
        //     ticket type is electronic ticket
        ElectronicTicket,
        //
        // Summary:
        //     ticket type is non electronic ticket
        NonElectronicTicket
    }
}
