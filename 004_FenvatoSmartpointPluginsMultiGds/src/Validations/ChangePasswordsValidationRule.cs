/*
 * Validates a password-change form submitted through a WPF BindingGroup. When the group holds a
 * ChangePasswordsViewModel, every check runs and each failure adds its own message. The checks
 * are: a connection or the both-systems option must be selected, the new password must be accepted
 * by the resolved IPasswordChangeService, and the repeated password must match. All failures are
 * reported together, joined by newlines. A group without that view model always passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Autofac;
using Fenvato.Logging;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;
using Fenvato.GallaDor.Container;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    public class ChangePasswordsValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = ValidationResult.ValidResult;

            BindingGroup bg = value as BindingGroup;

            if (bg != null && bg.Items != null && bg.Items.OfType<ChangePasswordsViewModel>().Any())
            {
                List<string> message = new List<string>();
                ChangePasswordsViewModel passVm = bg.Items.OfType<ChangePasswordsViewModel>().First();

                // Either a single selected connection or BothSelected is enough to pass this
                // check.
                if (!passVm.Connections.Any((MultiGdsConnectionType conn) => conn.IsSelected) && !passVm.BothSelected)
                {
                    message.Add(Resources.CHANGEPASSWORD_SELECT_OPTION);
                }

                // The password service is resolved from the container on every validation, so the
                // format rule lives entirely in that service.
                if (!PnrAssistContainer.Instance.Resolve<IPasswordChangeService>().IsValidPassword(passVm.PasswordNew))
                {
                    message.Add(Resources.ERROR_FORMAT_PASSWORD);
                }

                // The comparison ignores case, so "Secret1" and "SECRET1" count as matching.
                if (!passVm.PasswordNew.Equals(passVm.PasswordRepeat, StringComparison.InvariantCultureIgnoreCase))
                {
                    message.Add(Resources.ENTERED_PASSWORDS_DONT_MATCH);
                }

                if (message.Any())
                {
                    // Joining the messages by newline shows, for example, a missing option and a
                    // mismatch as two lines of one error.
                    result = new ValidationResult(false, string.Join(Environment.NewLine, message));
                }
            }

            return result;
        }
    }
}
