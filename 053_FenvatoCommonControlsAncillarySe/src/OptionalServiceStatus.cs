namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents the status of the optional service
    /// </summary>
    public enum OptionalServiceStatus
    {
        /// <summary>
        /// If there is no status available
        /// </summary>
        None,
        /// <summary>
        /// Ancillary service is selected by the user to be submitted with the booking.
        /// </summary>
        Selected,
        
        /// <summary>
        /// Sent
        /// </summary>
        Submitted,

        /// <summary>
        /// Rejected
        /// </summary>
        Rejected,

        /// <summary>
        /// Offered the ancillary service is available for purchase at a price specified.
        /// </summary>
        Offered,

        /// <summary>
        /// Confirmed
        /// </summary>
        Confirmed,

        /// <summary>
        /// The ancillary service has been delivered to the travelers.
        /// </summary>
        Fulfilled,

        /// <summary>
        /// The Ancillary Service has been cancelled.
        /// </summary>
        Cancelled,
    }
}
