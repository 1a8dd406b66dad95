namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Kiosk is 0, so an unset fulfillment type reads as Kiosk.
    /// </summary>
    public enum FullfillmentType
    {
        /// <summary>
        /// Specifies that the ticket is to be delivered to a kiosk.
        /// </summary>
        Kiosk,

        /// <summary>
        /// Specifies that the ticket is to be delivered to a travel agency.
        /// </summary>
        TravelAgency,

        Courier,

        /// <summary>
        /// Specifies that the ticket is to be delivered by standard mail.
        /// </summary>
        StandardMail,

        Ticketless,

        /// <summary>
        /// Specifies that the ticket is to be delivered to the ticket counter or ticket office.
        /// </summary>
        TicketOffice,

        /// <summary>
        /// Specifies that the ticket is to be delivered by express mail.
        /// </summary>
        ExpressMail,

        /// <summary>
        /// Values follow declaration order, so new members belong after the last one to keep the
        /// existing numbers unchanged.
        /// </summary>
        CorporateKiosk,

        TrainStationServiceDesk,

        DirectPrintingOfTicket,

        PrintingOfTicketAtHome,

        DigitalPrintingOfTicketAtHome,

        RetrieveTicketAtEurostarInLondon
    }
}
