using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Validations
{
    /// <summary>
    /// Valid when the value's text matches the regular expression; otherwise invalid with the
    /// error message. A null value is checked as empty text; no expression accepts everything.
    /// </summary>
    public class RegExpValidationRule : ValidationRule
    {
        public string RegularExpression { get; set; }

        public string ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(RegularExpression))
            {
                return ValidationResult.ValidResult;
            }

            string text = value == null ? string.Empty : value.ToString();
            return Regex.IsMatch(text, RegularExpression)
                ? ValidationResult.ValidResult
                : new ValidationResult(false, ErrorMessage);
        }
    }
}
