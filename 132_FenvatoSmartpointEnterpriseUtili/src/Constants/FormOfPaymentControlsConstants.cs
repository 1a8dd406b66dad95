/*
 * Gives, for each form of payment field, its control key, a label and a watermark text, and for
 * two fields a value type code.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    /// <summary>
    /// Fenvato constants for form of payment within a PNR.
    /// </summary>
    public class FormOfPaymentControlsConstants
    {
        //Type
        public const string Type = "FOPTYPE";
        /// <summary>
        /// Label and watermark differ from the key in case here: FOPType against FOPTYPE.
        /// </summary>
        public const string TypeLabel = "FOPType";
        public const string TypeWatermark = "FOPType";

        //CardVendor
        public const string CardVendor = "FOPCARDVENDOR";
        public const string CardVendorLabel = "Vendor";
        public const string CardVendorWatermark = "Card Vendor";

        //InvoiceNumber
        public const string InvoiceNumber = "FOPINVOICENUMBER";
        public const string InvoiceNumberLabel = "InvoiceNumber";
        public const string InvoiceNumberWatermark = "Invoice Number";
        /// <summary>
        /// ANO and N are the same codes as AlphaNumeric and NumericOnly in ValueTypeCons.
        /// </summary>
        public const string InvoiceNumberValueType = "ANO";

        //Card Number
        public const string CardNumber = "FOPCARDNUMBER";
        public const string CardNumberLabel = "Card Number";
        public const string CardNumberWatermark = "Card Number";
        public const string CardNumberValueType = "N";

        //Expiration Date
        public const string ExpirationDate = "FOPEXPIRATIONDATE";
        /// <summary>
        /// Unlike the other fields, the label and watermark here reuse the raw key text.
        /// </summary>
        public const string ExpirationDateLabel = "FOPEXPIRATIONDATE";
        public const string ExpirationDateWatermark = "FOPEXPIRATIONDATE";

        //Card Hold Name
        public const string CardHoldName = "FOPCARDHOLDERNAME";
        /// <summary>
        /// The key has the FOP prefix, but the label and watermark drop it.
        /// </summary>
        public const string CardHoldNameLabel = "CARDHOLDERNAME";
        public const string CardHoldNameWatermark = "CARDHOLDERNAME";
    }
}
