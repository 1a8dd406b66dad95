namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// Penalty Fee
    /// </summary>
    public class PenaltyFee
    {
        /// <summary>
        /// Code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        public float Amount { get; set; }

        /// <summary>
        /// Currency
        /// </summary>
        public string Currency { get; set; }
    }
}
