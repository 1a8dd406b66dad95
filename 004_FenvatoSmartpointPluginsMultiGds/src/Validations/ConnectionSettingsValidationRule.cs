/*
 * Validates the connection settings grid through a WPF BindingGroup that holds a
 * MultiGdsConnectionSettingsViewModel. All grouped connections are flattened into one list and
 * checked in order, and the first failing connection's message is reported. Each connection gets
 * at most one error, taken from the first failing check. Those checks are: distinct primary and
 * secondary cryptic languages, a secondary language other than the host GDS code, and the PCC and
 * sign-on formats. An invalid PCC or sign-on is also cleared on the model.
 */
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System;
using Fenvato.Logging;
using Fenvato.TravelData.Helpers;
using SmartpointResources = Fenvato.Smartpoint.Properties.Resources;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    public class ConnectionSettingsValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = ValidationResult.ValidResult;

            BindingGroup bg = value as BindingGroup;

            if (bg != null && bg.Items != null && bg.Items.OfType<MultiGdsConnectionSettingsViewModel>().Any() &&
                bg.Items.OfType<MultiGdsConnectionSettingsViewModel>().First().AvailableConnectionsGrouped != null)
            {
                // Ensures this loop ends at the first non valid connection.
                foreach (var connection in bg.Items.OfType<MultiGdsConnectionSettingsViewModel>().First().AvailableConnectionsGrouped
                                                   .SelectMany((IGrouping<string, MultiGdsConnectionType> g) => g).ToList())
                {
                    // The result is overwritten on each pass, so after the loop it holds either
                    // the first failure or the valid result. An empty grouping leaves it valid.
                    result = ValidateConnection(connection);
                    if (!result.IsValid)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The else-if chain means only the first failing check is reported. For example, equal
        /// languages hide a bad PCC until the languages are fixed.
        /// </summary>
        private ValidationResult ValidateConnection(MultiGdsConnectionType currentConnection)
        {
            string error = string.Empty;

            if (currentConnection.PrimaryCrypticLanguage.Key.Equals(currentConnection.SecondaryCrypticLanguage.Key, StringComparison.InvariantCultureIgnoreCase))
            {
                error = SmartpointResources.PRIMARY_AND_SECONDARY_CRYPTIC_LANGUAGES_CANNOT_BE_THE_SAME;
            }

            else if (currentConnection.SecondaryCrypticLanguage.Key.Equals(currentConnection.Connection.Gds.ToCode(), StringComparison.InvariantCultureIgnoreCase))
            {
                error = SmartpointResources.SECONDARY_CRYPTIC_LANGUAGE_CANNOT_BE_THE_SAME_AS_HOST_CONNECTION;
            }
            else if (!string.IsNullOrEmpty(currentConnection.DefaultPcc) && !Regex.IsMatch(currentConnection.DefaultPcc, "^[a-zA-Z0-9]{3,4}$"))
            {
                error = Resources.ERROR_FORMAT_PCC;
                // Validation has a side effect here: the rejected default value is wiped from the
                // connection.
                currentConnection.DefaultPcc = string.Empty;
            }
            else if (!string.IsNullOrEmpty(currentConnection.DefaultSignOn) && !Regex.IsMatch(currentConnection.DefaultSignOn, "^[a-zA-Z0-9/]{2,9}$"))
            {
                error = Resources.ERROR_FORMAT_SIGNON;
                currentConnection.DefaultSignOn = string.Empty;
            }

            if (!string.IsNullOrEmpty(error))
            {
                // The connection description prefixes the message so the user can tell which row
                // failed.
                return new ValidationResult(false, $"{currentConnection.Connection.Description}: {error}");
            }

            return ValidationResult.ValidResult;
        }
    }
}
