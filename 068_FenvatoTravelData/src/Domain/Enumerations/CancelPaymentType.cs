namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// pay type for the cancel request.
    /// </summary>
    /// <remarks>
    /// Used in the AirCancel* classes to determine charge, forfeiture, refund or retain.
    /// </remarks>
    public enum CancelPaymentType
    {
        /// <summary>
        /// Charge is 0, so an unset pay type defaults to Charge.
        /// </summary>
        Charge,
        Forfeiture,
        Refund,
        Retain,
    }
}
