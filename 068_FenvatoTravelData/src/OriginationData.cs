namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents data specifying the origination.
    /// </summary>
    public sealed class OriginationData
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public OriginationData()
        {
        }

        /// <summary>
        /// Agency System Code.
        /// </summary>
        public string SystemCode { get; set; }

        /// <summary>
        /// Agency Location Code.
        /// </summary>
        public string LocationCode { get; set; }

        /// <summary>
        /// Used when the ticket is to be issued on a central PCC, but with a sell code of
        /// an outlet. Travel agent code is the Travel Iron Id (TIDS) of the agent proposing
        /// the ticket.
        /// </summary>
        public string TravelAgentCode { get; set; }

        /// <summary>
        /// Used only when an access group password is required, e.g. for synchronization
        /// with external billing systems, and the access group band does not permit a password
        /// in band, as required for highly secure environments.
        /// </summary>
        public string PseudoCityCode { get; set; }

        /// <summary>
        /// Alternate Location Code when tickets are to be issued on a location different
        /// than the location of the sell.
        /// </summary>
        public string LocationCodeOther { get; set; }

        /// <summary>
        /// OriginatorCode.
        /// </summary>
        public string OriginatorCode { get; set; }

        /// <summary>
        /// AuthorityCode.
        /// </summary>
        public string AuthorityCode { get; set; }
    }
}
