namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    /// <summary>
    /// Discriminates the type of ticket. This is meant for describing a particular ticket type, not a journey or fare ticket type. 
    /// For corporate cards no ticket is currently issued, the cards themselves form the tickets for the trip. CARDS TRAIN cards begin with 1, CARDS
    /// NON TRAIN with 9.
    /// </summary>
    public enum TicketType
    {
        /// <summary>
        /// Default value is eTicket.
        /// </summary>
        eTicket,

        Paper,

        MCO
    }
}
