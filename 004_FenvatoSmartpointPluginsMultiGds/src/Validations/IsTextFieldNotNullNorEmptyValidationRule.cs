/*
 * A WPF validation rule that reports a missing value only for fields of the GDS currently in use.
 * It fails when the wrapper's current option matches this field's GDS type or is the both-GDS
 * option, and the value is null or converts to an empty string. Any other case passes.
 */
using System.Globalization;
using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models.Enumerator;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    public class IsTextFieldNotNullNorEmptyValidationRule : ValidationRule
    {
        string errorMessage = Properties.Resources.REQUIRED_ERROR_MESSAGE;
        GdsSelected textFieldOfGdsType;

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public GdsSelected TextFieldOfGdsType
        {
            get { return textFieldOfGdsType; }
            set { textFieldOfGdsType = value; }
        }

        /// <summary>
        /// Must be assigned before Validate runs, since Validate reads CurrentGdsOption from it
        /// without a null check.
        /// </summary>
        public Wrapper Wrapper { get; set; }

        public IsTextFieldNotNullNorEmptyValidationRule()
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A field for an inactive GDS is never required. For example, a field tagged for one
            // GDS passes empty while only the other GDS is selected.
            if (Wrapper.CurrentGdsOption.Equals(TextFieldOfGdsType) || Wrapper.CurrentGdsOption.Equals(GdsSelected.BothGdsOption))
            {
                if (value == null || value.ToString() == string.Empty)
                {
                    return new ValidationResult(false, ErrorMessage);
                }
            }
            return ValidationResult.ValidResult;
        }
    }
}
