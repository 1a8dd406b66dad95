using Fenvato.TravelData.Air.Request;
namespace Fenvato.TravelData.Air.Request
{
    /// <summary>
    /// ETicketRetrievalRequest Class
    /// </summary>
    public sealed class ETicketRetrievalRequest
    {
        /// <summary>
        /// BagDisclosureIndicator
        /// </summary>
        public bool BagDisclosureIndicator { get; set; }
        /// <summary>
        /// IndReq2
        /// </summary>
        public string IndReq2 { get; set; }
        /// <summary>
        /// IndReq3
        /// </summary>
        public string IndReq3 { get; set; }
        /// <summary>
        /// IndReq4
        /// </summary>
        public string IndReq4 { get; set; }
        /// <summary>
        /// IndReq5
        /// </summary>
        public string IndReq5 { get; set; }
        /// <summary>
        /// TicketNumber
        /// </summary>
        public string TicketNumber { get; set; }
    }
}
