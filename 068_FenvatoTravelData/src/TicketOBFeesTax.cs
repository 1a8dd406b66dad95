namespace Fenvato.TravelData
{
    /// <summary>
    /// Tax which is part of OB fee.
    /// </summary>
    public sealed class TicketOBFeesTax
    {
        /// <summary>
        /// This parameter defines the amount of tax in this CarrierFees.
        /// When IsInclusive is False, the tax values provided in the Fees are amounts.
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// This contains the code for the tax in this CarrierFees only.
        /// </summary>
        public string Code { get; set; }
    }
}
