/*
 * Guarantee and payment requirements are numbered implicitly from 0, so Deposit is the default and
 * inserting a member renumbers every member after it.
 */
using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    public enum GuaranteeType
    {
        [Description("Deposit Required")]
        Deposit,
        [Description("Guarantee Required")]
        Guarantee,
        [Description("Prepayment Required")]
        Prepayment,
        [Description("Unknown")]
        Unknown,
        /// <summary>
        /// GuaranteeRequired (4) shares the Description "Guarantee Required" with Guarantee, so
        /// mapping the text back to a value cannot separate them.
        /// </summary>
        [Description("Guarantee Required")]
        GuaranteeRequired,
        /// <summary>
        /// PrePay (5) and Prepayment (2) are distinct values with different Description text.
        /// </summary>
        [Description("Pre Payment Required")]
        PrePay,
        [Description("No Guarantee Required")]
        Free,
        [Description("Credit Card Guarantee Required")]
        CreditCard,
        [Description("None")]
        None,
        [Description("Deposit Honoured")]
        HonouredDeposit,
        [Description("Guaranteed By Hotel")]
        GuaranteedByHotel,
        [Description("Credit Card Guaranteed")]
        CreditCardGuaranteed,
        [Description("Hold")]
        Hold,
        [Description("Declinable")]
        Declinable,
        [Description("Fenvato Defined Payment")]
        FenvatoDefinedPayment,
        [Description("Always Hold Until Arrival Day, Prepay Required")]
        AlwaysHoldUntilArrivalDayPrepayRequired
    }
}
