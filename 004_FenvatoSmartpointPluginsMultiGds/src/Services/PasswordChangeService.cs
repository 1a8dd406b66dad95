using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using System.Diagnostics;


namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services
{
    /// <summary>
    /// The password change service
    /// </summary>
    /// <seealso cref="Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces.IPasswordChangeService" />
    public class PasswordChangeService: IPasswordChangeService
    {
        /// <summary>
        /// The connections service
        /// </summary>
        private IConnectionsService connectionsService;
        
        /// <summary>
        /// The smartpoint core service
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordChangeService" /> class.
        /// </summary>
        /// <param name="connectionsService">The connections service.</param>
        /// <param name="smartpointCoreService">The smartpoint core service.</param>
        public PasswordChangeService(IConnectionsService connectionsService, ISmartpointCoreService smartpointCoreService)
        {
            this.connectionsService = connectionsService;
            this.smartpointCoreService = smartpointCoreService;
        }

        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <param name="multiGdsConnectionType">Type of the multi GDS connection.</param>
        /// <returns>
        /// return change password
        /// </returns>
        /// <exception cref="HostException"></exception>
        public bool ChangePassword(MultiGdsConnectionType multiGdsConnectionType)
        {
            var changedPasswordSuccessful = false;

            // Nothing is sent unless a change was asked for and the password was not already
            // changed today; in that case the method returns false.
            if (multiGdsConnectionType.IsChangePasswordSelected && !multiGdsConnectionType.IsPasswordChangedToday)
            {
                var connection = this.connectionsService.GetConnection(multiGdsConnectionType);
                // The password is upper-cased before sending, but the keyword is sent as entered.
                var responseChangePassword = this.SendChangePasswordRequest(connection, multiGdsConnectionType.PasswordNew.ToUpper(), multiGdsConnectionType.Keyword);
                // Either reply text counts as success; any other host text becomes a HostException
                // tagged ChangePass so it can be turned into a readable message later.
                if (responseChangePassword.Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_CHANGED) || responseChangePassword.Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_SIGNONCOMPLETE))
                {
                    changedPasswordSuccessful = true;
                }
                else
                {
                    throw new HostException(responseChangePassword, connection.ConnectionType.Gds, connection.ConnectionType.Description, HostException.MultiGDSErrorType.ChangePass);
                }
            }

            return changedPasswordSuccessful;
        }

        /// <summary>
        /// Gets the exception change password message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="gds">The GDS.</param>
        /// <returns>
        /// return custom exception change password message
        /// </returns>
        public string GetExceptionChangePasswordMessage(string message, Gds gds)
        {
            var customMessage = string.Empty;

            // Only this first check matches case-sensitively; the others upper-case the host text
            // first.
            if (message.Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_ALLOW))
            {
                customMessage = string.Format(Resources.VALIDATION_CHANGE_PASS_NOT_ALLOWED, gds);
            }
            else if (message.ToUpper().Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_RESTRICTED))
            {
                customMessage = string.Format(Resources.VALIDATION_PASS_RESTRICTED_WORD, gds);
            }
            else if (message.ToUpper().Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_REUSE))
            {
                customMessage = string.Format(Resources.VALIDATION_PASS_PREVIOUS_PASS, gds);
            }
            else if (message.ToUpper().Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_MORE))
            {
                customMessage = string.Format(Resources.VALIDATION_PASS_CHANGE_MORE, gds);
            }
            else if (message.ToUpper().Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_NEWPASSWORD))
            {
                customMessage = string.Format(Resources.VALIDATION_PASS_NEWKEYWORDREQUIRED, gds);
            }
            else
            {
                // Host text matching no known refusal is shown unchanged.
                customMessage = message;
            }

            return customMessage;
        }

        /// <summary>
        /// Determines whether [is valid password] [the specified password].
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>
        /// return whether [is valid password] [the specified password].
        /// </returns>
        public bool IsValidPassword(string password)
        {
            // Requires 8 to 10 ASCII letters or digits that are not all digits or all letters,
            // e.g. "abc12345" passes, "12345678" and "abcdefgh" fail.
            return !string.IsNullOrWhiteSpace(password) &&
                Regex.IsMatch(password, @"(?!^[0-9]*$)(?!^[a-zA-Z]*$)^([a-zA-Z0-9]{8,10})$");
        }

        /// <summary>
        /// Determines whether [is valid keyword] [the specified keyword].
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>
        /// return whether [is valid keyword] [the specified keyword].
        /// </returns>
        public bool IsValidKeyword(string keyword)
        {
            // Requires 1 to 6 upper-case letters or digits, e.g. "AB12" passes and "ab12" fails.
            return !string.IsNullOrWhiteSpace(keyword) &&
                Regex.IsMatch(keyword, @"^[0-9A-Z]{1,6}$");
        }

        /// <summary>
        /// Gets the error message from change password exceptions.
        /// </summary>
        /// <param name="aggregateException">The aggregate exception.</param>
        /// <returns>
        /// return error message from change password exceptions
        /// </returns>
        public string GetErrorMessageFromChangePasswordExceptions(AggregateException aggregateException)
        {
            var message = string.Empty;
            var messages = new System.Collections.Generic.List<string>();

            // Inner exceptions of any other type or error kind are ignored; if none match, an
            // empty string is returned.
            foreach (HostException exception in aggregateException.InnerExceptions.Where(ex =>
                 ex is HostException hostException && hostException.Error.Equals(HostException.MultiGDSErrorType.ChangePass)))
            {
                messages.Add(this.GetExceptionChangePasswordMessage(exception.Message, exception.GDS));
            }

            if (messages.Any())
            {
                message = string.Join("\r\n", messages);
            }

            return message.ToString();
        }

        /// <summary>
        /// Sends the change password request.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="newPassword">The new password.</param>
        /// <returns>
        /// return response Change Password Request
        /// </returns>
        private string SendChangePasswordRequest(Connection connection, string newPassword, string keyword)
        {
            var xmlChangePassword = this.CreateChangePasswordRequest(newPassword, keyword);
            XElement xmlResponse = null;
            var communicationFactory = (ElsavanDesktopFactory)connection.CommunicationFactory;

            var watch = new Stopwatch();
            watch.Start();

            // Polls with no pause until the session is free, for at most 30 seconds, and sends the
            // request once.
            while (watch.Elapsed < TimeSpan.FromSeconds(30) && xmlResponse == null)
            {
                if (!communicationFactory.IsTransactionInProgress)
                {
                    xmlResponse = ((CommunicationFactory)communicationFactory).SendNativeXmlRequest(xmlChangePassword).ConvertToXElement();
                }
            }

            if (xmlResponse == null)
            {
                // Still null after 30 seconds means the session stayed busy and the request was
                // never sent.
                throw new TransactionInProgressException();
            }

            return xmlResponse.ConvertToXmlNode().ConvertToString("//SecurityMessage/Text");
        }

        /// <summary>
        /// Creates the change password request.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>
        /// return Create Change Password Request
        /// </returns>
        private XmlNode CreateChangePasswordRequest(string password, string keyword)
        {
            var xChangePass = new XElement("SessionChangePassword_1_0");
            var xSessionMods = new XElement("SessionMods");
            var xChangePassword = new XElement("ChangePassword");
            xChangePassword.Add(new XElement("NewPwd", password));
            // A null or empty keyword leaves out the NewKeyword element, so only the password is
            // changed.
            if (!string.IsNullOrEmpty(keyword))
            {
                xChangePassword.Add(new XElement("NewKeyword", keyword));
            }

            xSessionMods.Add(xChangePassword);
            xChangePass.Add(xSessionMods);
            return xChangePass.ConvertToXmlNode();
        }
    }
}
