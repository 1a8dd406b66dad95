namespace Fenvato.UnusedTicketGateway.Interfaces
{
    using ViewModels;
    using UnusedTicketGateway.Models;

    /// <summary>
    /// Typical Unused Ticket Provider
    /// </summary>
    public interface IUnusedTicketProvider
    {
        /// <summary>
        /// Retrieve Unused Tickets from GDS
        /// </summary>
        /// <returns>UttTabsViewModel</returns>
        UttTabsViewModel RetrieveUnusedTickets();
        
        /// <summary>
        /// Get passenger type to be used for UTT
        /// </summary>
        /// <returns>PassengerTypeEnum</returns>
        PassengerTypeEnum GetPassengerType();
    }
}
