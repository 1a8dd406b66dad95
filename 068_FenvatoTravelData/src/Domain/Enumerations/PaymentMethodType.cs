namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Used to indicate the form of payment method.
    /// </summary>
    public enum PaymentMethodType
    {
        /// <summary>
        /// Denotes that the following value should be handled as an agent voucher number.
        /// </summary>
        AgentVoucherNumber,

        /// <summary>
        /// Denotes that the following value should be handled as direct payment text.
        /// </summary>
        DirectPaymentText,

        /// <summary>
        /// Denotes that the following value should be handled as a ticket number.
        /// </summary>
        TicketNumber,

        /// <summary>
        /// Denotes that the following value should be handled as a United Nations number.
        /// </summary>
        UnitedNationsNumber
    }
}
