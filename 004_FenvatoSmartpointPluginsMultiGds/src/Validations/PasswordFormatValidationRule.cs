/*
 * Validates password format for a single bound field. Empty or null values are accepted. Any other
 * text must be 7 to 10 letters or digits and contain at least one of each.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Data;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;


namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    public class PasswordFormatValidationRule : ValidationRule
    {
        public string ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var result = ValidationResult.ValidResult;

            if (value != null)
            {
                string pswString = GetBoundValue(value)?.ToString();
                // The two lookaheads reject all-digit and all-letter strings. So "abc1234" passes,
                // while "1234567", "abcdefg" and "abc12" (too short) fail.
                if (!string.IsNullOrEmpty(pswString) && !Regex.IsMatch(pswString, @"(?!^[0-9]*$)(?!^[a-zA-Z]*$)^([a-zA-Z0-9]{7,10})$"))
                {
                    result = new ValidationResult(false, ErrorMessage);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the raw value, or reads the source property named by the binding path from the
        /// data item when given a BindingExpression.
        /// </summary>
        private object GetBoundValue(object value)
        {
            if (value is BindingExpression)
            {
                BindingExpression bindingExpression = (BindingExpression)value;
                object data = bindingExpression.DataItem;
                string propertyName = bindingExpression.ParentBinding.Path.Path;
                return data.GetType().GetProperty(propertyName).GetValue(data, null);
            }
            else
            {
                return value;
            }
        }
    }
}
