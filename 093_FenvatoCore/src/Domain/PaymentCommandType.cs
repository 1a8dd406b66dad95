using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Represents Elsavan payment command types.
    /// </summary>
    public enum PaymentCommandType
    {
        /// <summary>
        /// This Description is a single space, not an empty string, unlike Deposit's four-letter
        /// code.
        /// </summary>
        [Description(" ")]
        Guarantee = 0,

        [Description("DPST")]
        Deposit = 1,
        CreditCard = 2,
        DepositCreditCard = 3,
        DepolySecurityCard = 4,

    }
}
