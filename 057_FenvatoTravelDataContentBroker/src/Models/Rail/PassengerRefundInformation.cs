namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    /// <summary>
    /// Model with the information of the passenger on a refund process
    /// </summary>
    public class PassengerRefundInformation
    {
		/// <summary>
		/// Gets or sets the passenger number.
		/// </summary>
		/// <value>
		/// The passenger number.
		/// </value>
        public string PassengerNumber { get; set; }

		/// <summary>
		/// Gets or sets the refund amount.
		/// </summary>
		/// <value>
		/// The refund amount.
		/// </value>
        public double RefundAmount { get; set; }

		/// <summary>
		/// Gets or sets the refund fee.
		/// </summary>
		/// <value>
		/// The refund fee.
		/// </value>
        public double RefundFee { get; set; }

		/// <summary>
		/// Gets or sets the segment RPH.
		/// </summary>
		/// <value>
		/// The segment RPH.
		/// </value>
        public string SegmentRPH { get; set; }
    }
}
