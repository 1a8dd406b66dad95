/*
 * Provides a WPF validation rule that accepts only letters and spaces by delegating to a
 * regular-expression rule. Validation can be switched off through a shared BoolContainer, and the
 * error message can be replaced.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.Validations;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public class OnlyAlphabeticalCharactersValidationRule : ValidationRule
    {
        /// <summary>
        /// Requires one or more ASCII letters or whitespace characters, so digits, accented letters
        /// and the empty string do not match.
        /// </summary>
        private const string RegularExpression = @"^([a-zA-Z]|\s)+$";
        private BoolContainer disabled;
        private string errorMessage;
        private string fieldLabel;

        public OnlyAlphabeticalCharactersValidationRule()
        {
            // Starts enabled; setting Disabled.Value to true later turns the check off without
            // replacing the rule.
            Disabled = new BoolContainer {Value = false};
        }

        public BoolContainer Disabled
        {
            get => disabled;
            set => disabled = value;
        }

        public string ErrorMessage
        {
            get => errorMessage;
            set => errorMessage = value;
        }

        public string FieldLabel
        {
            get => fieldLabel;
            set
            {
                // Strips trailing whitespace and then one trailing colon, so "Surname: " is stored
                // as "Surname".
                fieldLabel = value.TrimEnd();
                if (!string.IsNullOrEmpty(fieldLabel) && fieldLabel[fieldLabel.Length - 1] == ':')
                {
                    fieldLabel = fieldLabel.Substring(0, fieldLabel.Length - 1);
                }
            }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // When the rule is disabled, every value passes.
            if (!Disabled.Value)
            {
                var reValidator = new RegExpValidationRule()
                {
                    RegularExpression = RegularExpression
                };
                const string DefaultErrorMessaage = "This field can only contain alphabetical characters";
                // A null or empty custom message falls back to the built-in text.
                reValidator.ErrorMessage = string.IsNullOrEmpty(errorMessage) ? DefaultErrorMessaage : errorMessage;
                return reValidator.Validate(value, cultureInfo);
            }

            return ValidationResult.ValidResult;
        }
    }
}
