/*
 * Validation support for the ancillary editing UI. ValidationMessage pairs a ValidationMessageType
 * with either plain text and a key, or a WPF ValidationError. IntegerRangeValidationRule is a
 * binding rule that accepts blank input or a whole number inside an inclusive range, and reports
 * failures with a formatted resource message.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Markup;

    using Fenvato.Common.Controls.AncillaryServices.Properties;
    using Fenvato.Common.Controls.AncillaryServices.Validations;

    public class ValidationMessage
    {
        #region Fields

        private readonly string _message;

        #endregion

        #region Constructors and Destructors

        public ValidationMessage(ValidationMessageType validationMessageType, string message)
            : this(validationMessageType, message, string.Empty)
        {
        }

        public ValidationMessage(ValidationMessageType validationMessageType, string message, string messageKey)
        {
            this.ValidationMessageType = validationMessageType;
            this.MessageKey = messageKey;
            this._message = message;
            this.ValidationError = null;
        }

        public ValidationMessage(ValidationMessageType validationMessageType, ValidationError validationError)
        {
            this.ValidationMessageType = validationMessageType;
            this.ValidationError = validationError;
            this.MessageKey = string.Empty;
            this._message = string.Empty;
        }

        #endregion

        #region Public Properties

        public string Message
        {
            get
            {
                // A ValidationError, when one is set, takes precedence over the stored text, so
                // assigning ValidationError later changes what Message returns.
                return this.ValidationError != null ? this.ValidationError.ErrorContent.ToString() : this._message;
            }
        }

        public string MessageKey { get; set; }

        public ValidationMessageType ValidationMessageType { get; set; }

        public ValidationError ValidationError { get; set; }

        #endregion
    }

    public class IntegerRangeValidationRule : ValidationRule
    {
        #region Constructors and Destructors

        /// <summary>
        /// The defaults span the whole int range, so without explicit bounds only text that is not
        /// an int, such as "abc" or "3000000000", fails.
        /// </summary>
        public IntegerRangeValidationRule()
        {
            MaximumValue = Int32.MaxValue;
            MinimumValue = Int32.MinValue;
        }

        #endregion

        #region Public Properties

        public int MinimumValue { get; set; }

        public int MaximumValue { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Null, empty, whitespace-only and non-string values all pass. Bounds are inclusive: with
        /// 1 and 9, "9" passes and "10" fails. Parsing uses int.TryParse with the current culture
        /// rather than the cultureInfo argument, and unparsable text gets the same out-of-range
        /// message.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var input = value as string;
            if (string.IsNullOrEmpty(input) || string.IsNullOrWhiteSpace(input))
            {
                return ValidationResult.ValidResult;
            }

            int number;
            if (!int.TryParse(input, out number) || number < this.MinimumValue || number > this.MaximumValue)
            {
                return new ValidationResult(false, string.Format(Resources.MessageNumberOutOfRange, this.MinimumValue, this.MaximumValue));
            }

            return ValidationResult.ValidResult;
        }

        #endregion
    }
}
