namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of ticket made.
    /// </summary>
    public enum TicketType
    {
        /// <summary>
        /// Ticket made is an electronic ticket (ET).
        /// </summary>
        ElectronicTicket,

        /// <summary>
        /// Ticket made is a miscellaneous charge order coupon (MCO).
        /// </summary>
        MiscellanousChargeOrder,

        /// <summary>
        /// Ticket made is a paper ticket (TKT).
        /// </summary>
        Paper,

        /// <summary>
        /// Ticket made is a ticketless ticket (TKLS).
        /// </summary>
        Ticketless,

        /// <summary>
        /// The e-ticketing choices of a low fare search as the content broker's OTM adapters
        /// (part 091) name them.
        /// </summary>
        Electronic,
        None,
        Required,
        Eticket,
        ConditionalEticket
    }
}
