namespace Fenvato.UnusedTicketGateway.Models
{
    using Fenvato.TravelData;

    /// <summary>
    /// This carries the account references, agency PCC, mode and person that a provider uses to
    /// fetch unused tickets.
    /// </summary>
    [System.Serializable]
    public class BaseUnusedTicketRequestModel
    {
        /// <summary>
        /// Gets or sets the BAR APE to get the unused ticket for.
        /// </summary>
        /// <value>The BAR APE.</value>
        public string BAR { get; set; }

        /// <summary>
        /// Gets or sets the MAR APE to get the unused ticket for.
        /// </summary>
        /// <value>The MAR APE.</value>
        public string MAR { get; set; }

        /// <summary>
        /// Gets or sets the PAR APE to get the unused ticket for.
        /// </summary>
        /// <value>The PAR APE.</value>
        public string PAR { get; set; }

        /// <summary>
        /// Gets or sets the PCC of the agency making the request.
        /// </summary>
        /// <value>The PCC.</value>
        public string PCC { get; set; }

        /// <summary>
        /// Gets or sets the Unused Ticket Tool mode.
        /// </summary>
        /// <value>The Unused Ticket Tool request mode.</value>
        public UttRequestModeEnum UttRequestMode { get; set; }

        /// <summary>
        /// Gets or sets the person.
        /// </summary>
        /// <value>The person.</value>
        public Person Person { get; set; }
    }
}
