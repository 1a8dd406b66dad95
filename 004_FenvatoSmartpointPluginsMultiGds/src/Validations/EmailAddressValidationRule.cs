/*
 * Checks the email address held by an EmailAddressViewModel in a WPF BindingGroup against a fixed
 * pattern. It returns a localized format error when the address does not match. Groups without
 * that view model pass.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    public class EmailAddressValidationRule : ValidationRule
    {
        private readonly string emailRegex = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$";

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var result = ValidationResult.ValidResult;

            if (value is BindingGroup bg && bg.Items != null && bg.Items.OfType<EmailAddressViewModel>().Any())
            {
                if (!Regex.IsMatch(bg.Items.OfType<EmailAddressViewModel>().First().EmailAddress, this.emailRegex))
                {
                    result = new ValidationResult(false, Resources.EMAILADDRESS_INVALIDFORMAT);
                }
            }

            return result;
        }
    }
}
