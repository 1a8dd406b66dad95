/*
 * Checks that a keyword is one to six uppercase letters or digits, unless the rule has been
 * switched off through its shared Disabled flag. Validate first honours Disabled. It then unwraps
 * the value with GetBoundValue, which accepts either a raw value or a BindingExpression. Only a
 * string result is matched against the pattern; null and non-string values pass.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using Fenvato.Smartpoint.CommonLibrary.Validations;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    internal class KeywordValidationRule : ValidationRule
    {
        private string errorMessage = Properties.Resources.ERROR_FORMAT_KEYWORD;
        /// <summary>
        /// Held in a BoolContainer rather than a bool, so outside code can toggle validation by
        /// changing the container's Value.
        /// </summary>
        private BoolContainer disabled;

        public KeywordValidationRule()
            : base()
        {
            //create container with false value by default
            Disabled = new BoolContainer();
            Disabled.Value = false;
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public BoolContainer Disabled { get { return disabled; } set { disabled = value; } }

        /// <summary>
        /// Checks if keyword is in expected format.
        /// </summary>
        /// <param name="value">value to validate</param>
        /// <param name="cultureInfo">culture info used during validation process</param>
        /// <returns>Validation result object</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // While disabled, every value is accepted without being inspected.
            if (Disabled.Value)
            {
                return ValidationResult.ValidResult;
            }

            if (value != null)
            {
                string keyword = GetBoundValue(value) as string;
                // A non-string bound value, or a null one, is treated as valid.
                if (keyword == null)
                    return ValidationResult.ValidResult;
                else
                {
                    // "AB12" matches, while "ab12" (lowercase), "ABCDEFG" (seven characters) and
                    // the empty string (zero characters) fail.
                    var result = Regex.IsMatch(keyword, @"^[0-9A-Z]{1,6}$");
                    return result ? ValidationResult.ValidResult : new ValidationResult(false, ErrorMessage);
                }
            }

            return ValidationResult.ValidResult;
        }

        /// <summary>
        /// When the rule receives a BindingExpression instead of the raw value, it reads the source
        /// property named by the binding path from the data item through reflection. Otherwise it
        /// returns the value unchanged.
        /// </summary>
        private object GetBoundValue(object value)
        {
            BindingExpression bindingExpression = value as BindingExpression;
            if (bindingExpression != null)
            {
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
