/*
 * A WPF binding validation rule that accepts text amounts from 0 to 999999, parsed with the
 * invariant culture.
 */
namespace Fenvato.UnusedTicketGateway.ValidationRules
{
    using System.Globalization;
    using System.Windows.Controls;
    using Properties;
    public class AmountValueValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value,CultureInfo cultureInfo)
        {
            // AllowDecimalPoint rejects signs, thousands separators and spaces, so "12.50" passes
            // while "1,250" and "-5" fail the parse; a null value also fails and gets the illegal
            // characters message.
            double amount;

            //Validate whether we have received a valid amount 
            if (!double.TryParse((string)value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out amount))
            {
                return new ValidationResult(false, Resources.ErrorMessageAmountFilter_IllegalCharacters);
            }

            //Validate whether the received amount does not exceed the limit
            if ((amount < 0) || (amount > double.Parse("999999")))
            {
                // The range message fills its two placeholders with 0 and 999999.
                return new ValidationResult(false, string.Format(Resources.ErrorMessageAmountFilter_Range, 0, "999999"));
            }

            return new ValidationResult(true, null);
        }
    }
}
