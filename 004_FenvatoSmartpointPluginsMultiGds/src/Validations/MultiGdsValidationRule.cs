/*
 * A binding-group rule that validates the sign-on credentials of every connection in the group's
 * first SignOnViewModel. Validate selects only the connections whose sign-on and password are both
 * filled in. It passes each one to GetErrorMessagesFromConnection and joins all returned messages
 * into a single newline-separated error. Each per-connection check resolves the password service
 * from PnrAssistContainer, so that container must be set up first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;
using System.Windows.Controls;
using System.Windows.Data;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Autofac;
using Fenvato.GallaDor.Container;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    public class MultiGdsValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var result = ValidationResult.ValidResult;

            BindingGroup bindingGroup = value as BindingGroup;
            // Groups without a SignOnViewModel item, or with no items at all, are reported valid.
            if (bindingGroup != null && bindingGroup.Items != null && bindingGroup.Items.OfType<SignOnViewModel>().Any())
            {
                var errorMessages = new List<string>();

                // Connections with an empty sign-on or password are skipped entirely, so partly
                // filled rows produce no messages here.
                foreach (MultiGdsConnectionType connection in bindingGroup.Items.OfType<SignOnViewModel>().First().Connections.Where(
                    conn => !String.IsNullOrEmpty(conn.SignOn) && !String.IsNullOrEmpty(conn.Password)))
                {
                    errorMessages.AddRange(GetErrorMessagesFromConnection(connection));
                }

                if (errorMessages.Any())
                    result = new ValidationResult(false, string.Join(Environment.NewLine, errorMessages));
            }

            return result;
        }

        /// <summary>
        /// Collects every failed check for one connection, each formatted with the connection's
        /// description, rather than stopping at the first failure. An empty list means the
        /// connection is valid.
        /// </summary>
        List<string> GetErrorMessagesFromConnection(MultiGdsConnectionType connection)
        {
            List<string> lstErrorMessages = new List<string>();
            IPasswordChangeService pswService = PnrAssistContainer.Instance.Resolve<IPasswordChangeService>();

            // Sign-on must be 2 to 9 letters, digits or slashes. For example, "AB/12" passes and
            // "A" fails.
            if(!string.IsNullOrEmpty(connection.SignOn) &&
                    !Regex.IsMatch(connection.SignOn, @"^[a-zA-Z0-9/]{2,9}$"))
            {
                lstErrorMessages.Add(String.Format(Resources.ERROR_FORMAT_SIGNON, connection.Connection.Description));
            }

            if (!pswService.IsValidPassword(connection.Password))
            {
                lstErrorMessages.Add(String.Format(Resources.ERROR_FORMAT_PASSWORD_GDS, connection.Connection.Description));
            }

            // The new-password checks run only when a password change is requested.
            if (connection.IsChangePasswordSelected)
            {
                // The comparison ignores case, so changing "Abc12345" to "ABC12345" counts as
                // reuse.
                if (connection.Password.Equals(connection.PasswordNew, StringComparison.InvariantCultureIgnoreCase))
                {
                    lstErrorMessages.Add(string.Format(Resources.ENTERED_PASSWORDS_REUSE, connection.Connection.Description));
                }
                if (!pswService.IsValidPassword(connection.PasswordNew))
                {
                    lstErrorMessages.Add(String.Format(Resources.ERROR_FORMAT_PASSWORD_GDS_NEW, connection.Connection.Description));
                }
                // The repeat entry must equal the new password, also compared without regard to
                // case.
                if (!connection.PasswordNew.Equals(connection.PasswordRepeat, StringComparison.InvariantCultureIgnoreCase))
                {
                    lstErrorMessages.Add(String.Format(Resources.ENTERED_PASSWORDS_DONT_MATCH_NEW, connection.Connection.Description));
                }

                // The keyword is validated when no watermark PCC is present, or when the user has
                // typed a keyword anyway.
                if (string.IsNullOrWhiteSpace(connection.WatermarkPcc) || !String.IsNullOrWhiteSpace(connection.Keyword))
                {
                    if (!pswService.IsValidKeyword(connection.Keyword))
                    {
                        lstErrorMessages.Add(String.Format(Resources.ERROR_FORMAT_KEYWORD_NEW, connection.Connection.Description));
                    }
                }
            }       
            return lstErrorMessages;
        }
    }
}
