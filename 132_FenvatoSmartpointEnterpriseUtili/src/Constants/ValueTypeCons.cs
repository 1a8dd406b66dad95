/*
 * Maps each allowed value kind to a short code, from N for numeric to E for email.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class ValueTypeCons
    {
        public const string NumericOnly = "N";
        public const string AlphabetOnly = "A";
        public const string AlphaNumeric = "ANO";
        public const string AlphaNumericSpecials = "AN";
        public const string EmailOnly = "E";
    }
}
