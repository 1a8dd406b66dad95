/*
 * Payment forms are numbered implicitly from 0 in declaration order, so inserting a member shifts
 * every value after it. Cash is 0 and is the default.
 */
using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    public enum FormOfPayment
    {
        [Description("Cash")]
        Cash,
        [Description("Check/Cheque")]
        Cheque,
        [Description("Credit Card")]
        CreditCard,
        [Description("eNett VAN")]
        EnettVan,
        [Description("Invoice")]
        INV,
        [Description("Miscellaneous")]
        MS,
        [Description("Non-refundable")]
        NONREF,
        [Description("Non-system Credit Card")]
        CC,
        [Description("Agency Guarantee")]
        AgencyGuarantee,
        [Description("Conferma - New Deployment")]
        ConfermaNewDeployment,
        [Description("Conferma - Add Deployed Card")]
        ConfermaAlreadyDeployedCard,
        [Description("Other Form of Payment")]
        Other,
        /// <summary>
        /// From CCFreeText (12) to InvoicePaymentServices (17), no Description attribute is set,
        /// unlike the members above them.
        /// </summary>
        CCFreeText,
        Confermadirect,
        Confermatext,
        DefaultTableData,
        DirectBill,
        InvoicePaymentServices
    }
}
