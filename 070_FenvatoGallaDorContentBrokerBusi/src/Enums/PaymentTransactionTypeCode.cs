namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    /// <summary>
    /// Specify the payment transaction type. (RCH 5.24)
    /// </summary>
    public enum PaymentTransactionTypeCode
    {
        /// <summary>
        /// Payment (RCH 5.24)
        /// Indicates a charge based on a fare that has been calculated.
        /// </summary>
        charge = 0,

        /// <summary>
        /// Deposit (RCH 5.24)
        /// Indicates a deposit for a reservation where the fare has not be calculated. When a deposit transaction
        /// is used the PaymentAmount is required.
        /// </summary>
        reserve = 1
    }
}
