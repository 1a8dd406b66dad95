using System.Globalization;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.Validations;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    /// <summary>
    /// Validation Rule to check that there are not special characters
    /// </summary>
    public class WithoutSpecialCharacters : ValidationRule
    {
        /// <summary>
        /// Used as the message for a failed match unless a binding sets ErrorMessage to something
        /// else.
        /// </summary>
        private string errorMessage = "The field can not contain special characters";
        /// <summary>
        /// Same default as the non-special pattern in the options dialog rule: letters, digits and
        /// whitespace, at least one character.
        /// </summary>
        private string regularExpression = "^([a-zA-Z0-9]|\\s)+$";
        private BoolContainer disabled;

        /// <summary>
        /// Main constructor
        /// </summary>
        public WithoutSpecialCharacters()
        {
            // Disabled is created here, so Validate can read it without a null check unless a
            // binding later replaces it with null.
            this.Disabled = new BoolContainer();
            this.Disabled.Value = false;
        }

        /// <summary>
        /// Gets or sets the error message which will be returned as 
        /// part of the validation result
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                this.errorMessage = value;
            }
        }

        /// <summary>
        /// Gets or sets the enable indicator
        /// </summary>
        public BoolContainer Disabled
        {
            get
            {
                return this.disabled;
            }

            set
            {
                this.disabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the regular expression property value
        /// </summary>
        public string RegularExpression
        {
            get
            {
                return this.regularExpression;
            }

            set
            {
                this.regularExpression = value;
            }
        }

        /// <summary>
        /// Runs validation rule on given value
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="cultureInfo">Culture</param>
        /// <returns>The result of validation</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A new regular-expression rule is built on each call so that changes to
            // RegularExpression or ErrorMessage made after construction are picked up.
            if (!this.Disabled.Value)
            {
                return new RegExpValidationRule 
                { 
                    RegularExpression = this.RegularExpression, 
                    ErrorMessage = this.ErrorMessage 
                }.Validate(value, cultureInfo);
            }

            // While disabled, every value passes, including empty or null ones.
            return ValidationResult.ValidResult;
        }
    }
}
