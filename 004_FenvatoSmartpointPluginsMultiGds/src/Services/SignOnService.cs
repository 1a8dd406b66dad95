using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.Logging;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Settings = Fenvato.Smartpoint.Properties.Settings;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services
{
    public class SignOnService : ISignOnService
    {
        private readonly ISmartpointCoreService smartpointCoreService;
        private readonly IConnectionsService connectionsService;
        private readonly IPasswordChangeService passwordChangeService;

        public SignOnService(
            ISmartpointCoreService smartpointCoreService,
            IConnectionsService connectionsService,
            IPasswordChangeService passwordChangeService)
        {
            this.smartpointCoreService = smartpointCoreService;
            this.connectionsService = connectionsService;
            this.passwordChangeService = passwordChangeService;
        }

        /// <inheritdoc cref="ISignOnService"/>
        public bool SignOn(IEnumerable<MultiGdsConnectionType> connections)
        {
            var isSignOn = false;
            var hostResponses = new List<string>();
            var signOnExceptions = new List<Exception>();

            if (connections != null)
            {
                // A HostException on one connection does not stop the others. All failures are
                // collected and thrown together after the loop, and no terminal message is written
                // in that case.
                foreach (var connection in connections)
                {
                    try
                    {
                        // The flag is reset before each attempt so that telemetry and the
                        // change-password check reflect only this attempt.
                        connection.IsSignedOn = false;

                        isSignOn = PerformSignOn(connection, out var hostResponse);

                        // The password-changed alert requires both the return value and
                        // IsSignedOn. A transaction-error response returns true without setting
                        // IsSignedOn.
                        if (isSignOn && connection.IsSignedOn && connection.IsChangePasswordSelected)
                        {
                            connection.IsPasswordChangedToday = true;
                            this.smartpointCoreService.PushAgentAlertMessage(
                                NonLocalizableResources.AGENT_ALERT_CATEGORY,
                                string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.AGENT_ALERT_PASSWORD_CHANGED, connection.Connection.Description),
                                MessageTypeEnum.Status, false);
                        }

                        // This runs for every connection that did not throw, including ones that
                        // were skipped. In that case the category is empty, or it reflects
                        // IsPasswordChangedToday from an earlier run.
                        CreateSignOnSuccessfulTelemetry(connection);

                        if (!string.IsNullOrEmpty(hostResponse))
                        {
                            hostResponses.Add(hostResponse);
                        }
                    }
                    catch (HostException exception)
                    {
                        CreateSignOnExceptionTelemetry(connection, GetErrorMessageFromSignOnException(exception));
                        AdaptConnectionByException(exception, connection);
                        signOnExceptions.Add(exception);
                    }
                }

                // Collected host responses from successful connections are discarded when any
                // connection failed.
                if (signOnExceptions.Any())
                {
                    throw new AggregateException(signOnExceptions);
                }

                this.smartpointCoreService.SetMessageInCurrentTerminal(string.Join(Environment.NewLine, hostResponses));
            }

            // Only the last connection's result is returned, not the combination of all of them.
            return isSignOn;
        }

        /// <inheritdoc cref="ISignOnService"/>
        public bool SignOff(IEnumerable<MultiGdsConnectionType> connections)
        {
            var isSignedOff = false;
            var handleExceptions = new List<HostException>();
            var hostResponses = new List<string>();

            // Only connections with an active session are signed off. Unlike SignOn, a null
            // collection throws here.
            foreach (var connection in connections.Where(conn => this.connectionsService.IsSessionActive(conn)))
            {
                try
                {
                    // Only the last attempted connection's result is returned.
                    isSignedOff = SendSOFToConnection(this.connectionsService.GetConnection(connection), out string hostResponse);

                    if (!string.IsNullOrWhiteSpace(hostResponse))
                    {
                        hostResponses.Add(hostResponse);
                    }
                }
                catch (DesktopUserNotSignedOnException)
                {
                    /* Log just a warning if we are trying to sign-off and no session exists */
                    Tracing.LogWarning(Resources.EXCEPTION_SIGN_ON_NOTUSERSIGNONINSIGNOFF);
                }
                catch (HostException exception)
                {
                    handleExceptions.Add(exception);
                }
            }

            if (handleExceptions.Any())
            {
                throw new AggregateException(handleExceptions);
            }

            if (hostResponses.Any())
            {
                this.smartpointCoreService.SetMessageInCurrentTerminal(string.Join(Environment.NewLine, hostResponses));
            }

            return isSignedOff;
        }

        public string GetErrorMessageFromSignOnExceptions(AggregateException aggregateException)
        {
            var hostException = string.Empty;
            var signOnExceptions = new List<string>();

            // Only HostException entries contribute. With none, an empty string is returned.
            foreach (var exception in aggregateException.InnerExceptions.OfType<HostException>())
            {
                signOnExceptions.Add(GetErrorMessageFromSignOnException(exception));
            }

            if (signOnExceptions.Any())
            {
                hostException = string.Join(Environment.NewLine, signOnExceptions);
            }

            return hostException.ToString();
        }

        public bool HasEmailAddress(MultiGdsConnectionType multiGdsConnectionType)
        {
            var result = false;

            var hostResponse = GetEmailAddressResponse(multiGdsConnectionType);

            if (hostResponse != null)
            {
                // A null response or a missing New line both mean no address.
                if (hostResponse.Any(r => r.StartsWith(NonLocalizableResources.EMAIL_ADDRESS_NEW)))
                {
                    var entry = hostResponse.First(r => r.StartsWith(NonLocalizableResources.EMAIL_ADDRESS_NEW))
                        .Replace(NonLocalizableResources.EMAIL_ADDRESS_NEW, string.Empty);
                    // A value made only of dots counts as empty, and so does a zero-length entry,
                    // since it equals an empty string of dots.
                    if (!entry.Equals(new string('.', entry.Length), StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        public bool SetEmailAddress(string emailAddress, MultiGdsConnectionType multiGdsConnectionType)
        {
            var result = false;

            var hostResponse = GetEmailAddressResponse(multiGdsConnectionType);

            if (hostResponse != null)
            {
                //Verify database until <EmailAddress><New> entry can be changed
                if (hostResponse.Any(r => r.StartsWith(NonLocalizableResources.EMAIL_ADDRESS_NEW)))
                {
                    // Sabre gets '@' swapped for '¤' before the other substitutions, so this
                    // replacement is applied first and only for that GDS.
                    if (multiGdsConnectionType.Connection.Gds.Equals(Gds.Sabre))
                    {
                        //Replace @ character for ¤
                        emailAddress = emailAddress.Replace('@', '¤');
                    }

                    //Replace "_" character for "--"
                    emailAddress = emailAddress.Replace("_", "--");

                    var sessionedFactory = connectionsService.GetConnection(multiGdsConnectionType).CommunicationFactory;

                    // The response lines are joined with single spaces. This assumes the host
                    // wraps the display at the same points the 63-character splitting reproduces.
                    var concatenatedGdsDatabase = string.Join(" ", hostResponse);
                    // Each field is located by rebuilding its empty, dot-filled form with the same
                    // space splitting the host display uses, then replacing that text in place. If
                    // the host's current field is not all dots, no Replace matches and the text is
                    // sent unchanged.
                    concatenatedGdsDatabase = concatenatedGdsDatabase.Replace(GetSplittedEmailAddressByLength(NonLocalizableResources.EMAIL_ADDRESS_NEW, ""), GetSplittedEmailAddressByLength(NonLocalizableResources.EMAIL_ADDRESS_NEW, emailAddress));
                    concatenatedGdsDatabase = concatenatedGdsDatabase.Replace(GetSplittedEmailAddressByLength(NonLocalizableResources.EMAIL_ADDRESS_CONFIRM, ""), GetSplittedEmailAddressByLength(NonLocalizableResources.EMAIL_ADDRESS_CONFIRM, emailAddress));

                    var splittedRqEntry = GetSplittedEmailAddressRequest(concatenatedGdsDatabase);

                    var hostResponseByRqChange = ((CommunicationFactory)sessionedFactory).SendTerminalCommand(splittedRqEntry);

                    // Success is taken to be true only when the joined reply contains the same
                    // marker used to detect a changed password.
                    result = string.Join(string.Empty, hostResponseByRqChange).Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_CHANGED);
                }
            }

            return result;
        }

        /// <inheritdoc cref="ISignOnService"/>
        public bool IsAgentServiceBureau(string signOn)
        {
            // An empty address code never matches, so a missing code means not a service bureau.
            return GetUserSignOnAddressCode(signOn).StartsWith(NonLocalizableResources.AGENT_TYPE_QSB, StringComparison.InvariantCultureIgnoreCase);
        }

        #region Private Methods

        /// <summary>
        /// Performs the signon for a connection.
        /// </summary>
        /// <param name="multiGdsConnectionType">The connection.</param>
        /// <param name="hostResponse">The host response.</param>
        /// <returns>Returns true if the signon has been successful; otherwise, false.</returns>
        private bool PerformSignOn(MultiGdsConnectionType multiGdsConnectionType, out string hostResponse)
        {
            bool isSignOn = false;
            var elsavanConnection = connectionsService.GetConnection(multiGdsConnectionType).CommunicationFactory as ElsavanDesktopFactory;
            hostResponse = string.Empty;

            // Only Elsavan desktop connections with both a sign-on and a password are attempted.
            // Any other case returns false with an empty host response and no exception.
            if (elsavanConnection != null &&
                !string.IsNullOrEmpty(multiGdsConnectionType.SignOn) &&
                !string.IsNullOrWhiteSpace(multiGdsConnectionType.Password))
            {
                var signOnResponse = SendSignOnRequest(multiGdsConnectionType);

                if (signOnResponse != null)
                {
                    isSignOn = ProcessSignOnResponse(signOnResponse, multiGdsConnectionType, out hostResponse);
                }
            }

            return isSignOn;
        }

        /// <summary>
        /// Sends the Sign On request to the host and get its response.
        /// </summary>
        /// <param name="multiGdsConnectionType">The multi gds connection type model object.</param>
        /// <returns>A new instance of <see cref="SignOnResponseData"/> with data from the host response.</returns>
        private SignOnResponseData SendSignOnRequest(MultiGdsConnectionType multiGdsConnectionType)
        {
            SignOnResponseData signOnResponseData = null;
            var signOnRequestData = new SignOnRequestData(multiGdsConnectionType);

            var signOnRequest = CreateSignOnRequest(signOnRequestData);
            var hostResponse = ((ElsavanDesktopFactory)connectionsService.GetConnection(multiGdsConnectionType).CommunicationFactory).SendNativeXmlRequest((IXPathNavigable)signOnRequest);

            var signOnResponse = hostResponse as XmlNode;

            if (signOnResponse != null)
            {
                signOnResponseData = GetSignOnResponseData(signOnResponse, signOnRequestData, multiGdsConnectionType);
            }

            return signOnResponseData;
        }

        /// <summary>
        /// Processes the host response of an sign on attempt.
        /// </summary>
        /// <param name="signOnResponseData">The response data.</param>
        /// <param name="multiGdsConnectionType">The model object for the gds connection.</param>
        /// <param name="hostResponse">The host response as string.</param>
        /// <returns>True if the login was successful, false otherwise.</returns>
        private bool ProcessSignOnResponse(SignOnResponseData signOnResponseData, MultiGdsConnectionType multiGdsConnectionType, out string hostResponse)
        {
            var signOnSuccessful = false;
            var connection = connectionsService.GetConnection(multiGdsConnectionType);
            var multiGdsHostResponse = new List<string>();

            if (!string.IsNullOrWhiteSpace(signOnResponseData.ChangePwdResponse))
            {
                if (CoreHelper.Instance.IsInAutomationMode)
                {
                    var richTextBox = UIHelper.Instance.CurrentTEControl.Content as SmartRichTextBox;
                    if (richTextBox != null)
                    {
                        // In automation mode the tooltip collects change responses. It is cleared
                        // at the default connection, which assumes that connection is processed
                        // first.
                        if (multiGdsConnectionType.Connection.IsDefault)
                        {
                            richTextBox.ToolTip = string.Empty;
                        }

                        richTextBox.ToolTip += signOnResponseData.ChangePwdResponse;
                    }
                }

                // CheckChangePasswordResponse never returns false; it either returns true or
                // throws. A failed change therefore leaves ProcessSignOnResponse through the
                // exception before the sign-on response is examined.
                signOnSuccessful = CheckChangePasswordResponse(signOnResponseData, connection);
                if (signOnSuccessful)
                {
                    multiGdsHostResponse.Add(signOnResponseData.ChangePwdResponse);
                    multiGdsConnectionType.IsSignedOn = true;
                }
            }

            try
            {
                if (signOnResponseData.SignOnResponse.Equals(NonLocalizableResources.SIGNONRESP_TAG_TRANSACTIONERRORCODE, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.smartpointCoreService.PushAgentAlertMessage(
                        NonLocalizableResources.AGENT_ALERT_CATEGORY,
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ERR_TRANSACTIONERRORCODE, multiGdsConnectionType.Connection.Description),
                        MessageTypeEnum.Status, false);
                }
                else
                {
                    CheckSignOnResponse(signOnResponseData.SignOnResponse, multiGdsConnectionType.SignOn, connection);
                    multiGdsHostResponse.Add(signOnResponseData.SignOnResponse);
                    multiGdsConnectionType.IsSignedOn = true;
                }
                // A transaction error code still counts as success here. The only alert is the
                // agent message pushed above, and IsSignedOn stays as it was.
                signOnSuccessful = true;
            }
            catch (HostException)
            {
                // A HostException from CheckSignOnResponse is swallowed only when the
                // password-change step already succeeded. In that case the change response alone
                // represents the sign-on. Otherwise it propagates to SignOn.
                if (!signOnSuccessful)
                {
                    throw;
                }
            }

            if (!string.IsNullOrEmpty(signOnResponseData.EmulatePccResponse))
            {
                multiGdsHostResponse.Add(signOnResponseData.EmulatePccResponse);
            }

            hostResponse = string.Join(Environment.NewLine, multiGdsHostResponse);

            return signOnSuccessful;
        }

        /// <summary>
        /// Checks the host response received after an a Sign On attempt against responses considered valid. 
        /// If any of them isn't present, throws an exception with the information of the error.
        /// </summary>
        /// <param name="signOnResponse">The host response as string.</param>
        /// <param name="signOn">The signOn used in the Sign On process.</param>
        /// <param name="connection">The TE connection.</param>
        /// <returns>True if the Sign On was successful, false otherwise.</returns>
        private bool CheckSignOnResponse(string signOnResponse, string signOn, Common.Connection connection)
        {
            var signOnSuccessful = false;

            if (string.IsNullOrEmpty(signOnResponse))
            {
                throw new HostException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ERR_UNEXPECTED_RESPONSE, connection.ConnectionType.Description), connection.ConnectionType.Gds, connection.ConnectionType.Description, HostException.MultiGDSErrorType.Unknown);
            }

            if (signOnResponse.Contains(NonLocalizableResources.SIGNON_PASSWORD_ERROR))
            {
                throw new HostException(signOnResponse, connection.ConnectionType.Gds, connection.ConnectionType.Description, HostException.MultiGDSErrorType.LogonFailed);
            }

            if (signOnResponse.Contains(NonLocalizableResources.SIGNON_USERISLOCKED))
            {
                throw CreateHostException(Resources.USER_IS_LOCKED_IN_HOST, connection, HostException.MultiGDSErrorType.UserLocked, signOn);
            }

            if (signOnResponse.Contains(NonLocalizableResources.SIGNON_PASSWORDEXPIRED))
            {
                throw CreateHostException(Resources.EXCEPTION_SIGN_ON_EXPIRED_ALL, connection, HostException.MultiGDSErrorType.PwdExpired, signOn);
            }

            if (signOnResponse.Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_NEWPASSWORD))
            {
                throw CreateHostException(Resources.SIGNON_NEWPASSWORD, connection, HostException.MultiGDSErrorType.Keyword, signOn);
            }

            // The expiry-warning check runs before the generic success marker, so a warning
            // response shows the days-left message even if it also contains the success text. All
            // hard-failure markers are tested earlier and win over both.
            if (WillPasswordExpireSoon(signOnResponse))
            {
                signOnSuccessful = true;
                HandlePasswordNearExpiration(signOnResponse, connection.ConnectionType.Gds);
            }
            else if (signOnResponse.Contains(NonLocalizableResources.SIGNON_SUCCESSFUL))
            {
                signOnSuccessful = true;
            }

            if (!signOnSuccessful)
            {
                throw new HostException(signOnResponse, connection.ConnectionType.Gds, connection.ConnectionType.Description, HostException.MultiGDSErrorType.Unknown);
            }

            return signOnSuccessful;
        }

        /// <summary>
        /// Checks the host response received after an a Change Password attempt against responses considered valid. 
        /// If any of them isn't present, throws an exception with the information of the error.
        /// </summary>
        /// <param name="signOnResponseData">The host response as string.</param>
        /// <param name="connection">The TE connection.</param>
        /// <returns>True if the Sign On after Change Password was successful, false otherwise.</returns>
        private bool CheckChangePasswordResponse(SignOnResponseData signOnResponseData, Common.Connection connection)
        {
            var changePwdSuccessful = false;

            if (signOnResponseData.ChangePwdResponse.Contains(NonLocalizableResources.SIGNON_SUCCESSFUL) ||
                signOnResponseData.ChangePwdResponse.Contains(NonLocalizableResources.CHANGE_PASS_RESPONSE_CHANGED))
            {
                changePwdSuccessful = true;
            }
            else
            {
                var hostMessage = signOnResponseData.ChangePwdResponse;

                // When the change failed but the plain sign-on went through, the session is signed
                // off first so no half-configured session stays open. The exception is thrown
                // afterwards.
                if (signOnResponseData.SignOnResponse.Contains(NonLocalizableResources.SIGNON_SUCCESSFUL))
                {
                    // Send SOF to sessions on which the ChangePassword does not work.
                    SendSOFToConnection(connection, out _);
                }

                throw new HostException(hostMessage, connection.ConnectionType.Gds, connection.ConnectionType.Description, HostException.MultiGDSErrorType.ChangePass);
            }

            return changePwdSuccessful;
        }

        /// <summary>
        /// Created a new <see cref="HostException"/> object with known parameters.
        /// </summary>
        /// <param name="message">The message to set up.</param>
        /// <param name="connection">The TE connection being used.</param>
        /// <param name="errorType">The <see cref="HostException.MultiGDSErrorType"/> associated to the exception being built.</param>
        /// <param name="user">The user to be used for the message.</param>
        /// <remarks>This method builds a common exception where GDS, connection name, user and error type parameters are not needed to be set up.</remarks>
        /// <returns>A new instance of <see cref="HostException"/> with the information given as parameters.</returns>
        private HostException CreateHostException(string message, Common.Connection connection, HostException.MultiGDSErrorType errorType, string user)
        {
            var connectionName = connection.ConnectionType.Description;
            // For an expired password the GDS name fills the first format slot in place of the
            // user. With a blank user the message is used unformatted.
            var userEx = errorType.Equals(HostException.MultiGDSErrorType.PwdExpired) ? connection.ConnectionType.Gds.ToString() : user;

            return new HostException(string.IsNullOrWhiteSpace(user) ? message : string.Format(System.Globalization.CultureInfo.CurrentCulture, message, userEx, connectionName), connection.ConnectionType.Gds, connectionName, errorType);
        }

        /// <summary>
        /// Check host message to check if the password is close to be expired or not.
        /// </summary>
        /// <param name="hostMessage">Host message to check</param>
        /// <returns>True if the password is close to be expired, false if else</returns>
        private bool WillPasswordExpireSoon(string hostMessage)
        {
            var regex = new Regex(Resources.PASSWORD_EXPIRATION);
            return regex.Match(hostMessage).Success;
        }

        /// <summary>
        /// Handle expiration password message.
        /// </summary>
        /// <param name="message">Host message received.</param>
        /// <param name="gds">Actual affected Gds</param>
        private void HandlePasswordNearExpiration(string message, Gds gds)
        {
            // int.MinValue signals that nothing could be parsed, and zero or negative values show
            // nothing. The whole regex match is converted, so a match containing non-digits falls
            // into the FormatException path.
            var daysLeftUntilPwdChange = this.GetDaysLeftForPasswordExpiration(message);
            if (daysLeftUntilPwdChange > 0)
            {
                this.smartpointCoreService.ShowMessageBox(string.Format(Resources.DAYS_LEFT_BEFORE_PASSWORD_EXPIRATION_DATE, gds, daysLeftUntilPwdChange));
                this.smartpointCoreService.SetMessageInCurrentTerminal(string.Format(Resources.DAYS_LEFT_BEFORE_PASSWORD_EXPIRATION_DATE, gds, daysLeftUntilPwdChange));
            }
        }

        /// <summary>
        /// Extracts, if present, the number of days remaining for a password to expire from a host message.
        /// </summary>
        /// <param name="expirationMessage">The host message received.</param>
        /// <returns>The number of days remaining for the password to expire or "int.MinValue" if the message doesn't contain them.</returns>
        private int GetDaysLeftForPasswordExpiration(string expirationMessage)
        {
            var daysLeftUntilPwdChange = int.MinValue;
            var regex = new Regex(Resources.PASSWORD_EXPIRATION);
            var match = regex.Match(expirationMessage);

            if (match.Success)
            {
                try
                {
                    daysLeftUntilPwdChange = Convert.ToInt32(match.Value);
                }
                catch (OverflowException)
                {
                    daysLeftUntilPwdChange = int.MinValue;
                }
                catch (FormatException)
                {
                    daysLeftUntilPwdChange = int.MinValue;
                }
            }

            return daysLeftUntilPwdChange;
        }

        /// <summary>
        /// Sends the SOF command to a connection.
        /// </summary>
        /// <param name="connection">The TE connection.</param>
        /// <param name="hostResponse">The host respose as string.</param>
        /// <returns>True if the sof command was successful, false otherwise.</returns>
        private bool SendSOFToConnection(Common.Connection connection, out string hostResponse)
        {
            var resultSOF = false;

            var signOffResult = connection.SendEntry(NonLocalizableResources.SIGNOFF_COMMAND);
            hostResponse = string.Join(Environment.NewLine, signOffResult);

            // Only the first reply line is inspected. An empty reply, or an unrecognised first
            // line, returns false without throwing.
            var firstLine = signOffResult.FirstOrDefault();
            if (!ReferenceEquals(firstLine, null))
            {
                if (firstLine.Contains(NonLocalizableResources.SIGNOFF_COMPLETE))
                {
                    resultSOF = true;
                }
                else
                {
                    if (firstLine.Contains(NonLocalizableResources.SIGNOFF_FIRORIGNORE))
                    {
                        // The exception reports the current user control's connection type, not
                        // necessarily the connection being signed off.
                        throw new HostException(Resources.FINALIZE_OR_IGNORE_PENDING_CHANGES, this.smartpointCoreService.CurrentSmartpointUserControl.CurrentConnectionType.Gds, this.smartpointCoreService.CurrentSmartpointUserControl.CurrentConnectionType.Description, HostException.MultiGDSErrorType.PendingChanges)
                        {
                            HostResponse = hostResponse
                        };
                    }
                    else if (firstLine.Contains(NonLocalizableResources.SIGNON_ERR))
                    {
                        throw new DesktopUserNotSignedOnException();
                    }
                }
            }

            return resultSOF;
        }

        /// <summary>
        /// Takes the proper action to adapt a model for MultiGdsConnection in case the exception received was casuised by certains conditions.
        /// </summary>
        /// <param name="exception">The exception received.</param>
        /// <param name="connection">The connection to adapt.</param>
        private void AdaptConnectionByException(HostException exception, MultiGdsConnectionType connection)
        {
            // A keyword or expired-password failure switches the model into change-password mode
            // for the next attempt, and change-password stops being optional.
            if (exception.Error.Equals(HostException.MultiGDSErrorType.Keyword) || exception.Error.Equals(HostException.MultiGDSErrorType.PwdExpired))
            {
                connection.IsChangePasswordAvailable = false;
                connection.IsChangePasswordSelected = true;
                // The PCC watermark is cleared only for the keyword case. For an expired password
                // it is kept.
                connection.WatermarkPcc = exception.Error.Equals(HostException.MultiGDSErrorType.Keyword) ? string.Empty : connection.WatermarkPcc;
            }
        }

        /// <summary>
        /// Creates the XML request for sign on.
        /// </summary>
        /// <param name="signOnRequestData">The signOn data.</param>
        /// <returns>A new instance of <see cref="XmlNode"/> object with the XML request for sign on.</returns>
        private XmlNode CreateSignOnRequest(SignOnRequestData signOnRequestData)
        {
            var signOnRequest = new XmlDocument();
            var rqNode = signOnRequest.CreateElement("SessionSignOn_1_0");
            signOnRequest.AppendChild(rqNode);

            var sessionModsNode = rqNode.AddNode("SessionMods");
            var signOnNode = sessionModsNode.AddNode("SignOn");
            signOnNode.AddNode("UserID", signOnRequestData.SignOn);
            signOnNode.AddNode("Pwd", signOnRequestData.Password);

            if (!string.IsNullOrWhiteSpace(signOnRequestData.NewPassword))
            {
                // Each modification gets its own SessionMods element in the order sign-on, change
                // password, emulate PCC. GetSignOnResponseData reads the SessionInfo replies
                // positionally in that same order.
                var changePwdNode = rqNode.AddNode("SessionMods").AddNode("ChangePassword");
                changePwdNode.AddNode("NewPwd", signOnRequestData.NewPassword);

                if (!string.IsNullOrEmpty(signOnRequestData.Keyword))
                {
                    changePwdNode.AddNode("NewKeyword", signOnRequestData.Keyword);
                }
            }

            if (!string.IsNullOrWhiteSpace(signOnRequestData.Pcc))
            {
                var emulatePCCNode = rqNode.AddNode("SessionMods").AddNode("EmulatePCC");
                emulatePCCNode.AddNode("PCC", signOnRequestData.Pcc);
                emulatePCCNode.AddNode("Duty", "AG");
            }

            return rqNode;
        }

        /// <summary>
        /// Gets the data from the sign on response.
        /// </summary>
        /// <param name="hostResponse">The Host response.</param>
        /// <param name="signOnRequestData">The request data.</param>
        /// <param name="multiGdsConnectionType">The connection model object.</param>
        /// <returns>A new instance of <see cref="SignOnResponseData"/> with the data from the response.</returns>
        private SignOnResponseData GetSignOnResponseData(
            XmlNode hostResponse,
            SignOnRequestData signOnRequestData,
            MultiGdsConnectionType multiGdsConnectionType)
        {
            var signOnResponseData = new SignOnResponseData();

            // A bare transaction error code, or an error keyword inside any SessionInfo node,
            // collapses the whole response to the error tag. ProcessSignOnResponse then turns that
            // into an agent alert instead of parsing it.
            if (IsTransactionErrorCodeInResponseOnly(hostResponse) || IsErrorKeywordOnSignOn(hostResponse))
            {
                signOnResponseData.SignOnResponse = NonLocalizableResources.SIGNONRESP_TAG_TRANSACTIONERRORCODE;
            }
            else
            {
                XmlNodeList responses = hostResponse.SelectNodes(NonLocalizableResources.SIGNONRESP_TAG_SESSIONINFO);

                if (responses != null && responses.Count > 0)
                {
                    XmlNode response = responses.Item(0);
                    // The first node is the sign-on reply, with ">+" normalised to ">".
                    signOnResponseData.SignOnResponse = response.InnerText.Replace(">+", ">");

                    // The meaning of the second SessionInfo node depends on the request. It is the
                    // change-password reply if a new password was sent, otherwise the PCC
                    // emulation reply. A third node, when present, is always the PCC reply,
                    // matching the SessionMods order in CreateSignOnRequest.
                    if (responses.Count > 1)
                    {
                        response = responses.Item(1);

                        if (!string.IsNullOrWhiteSpace(signOnRequestData.NewPassword))
                        {
                            signOnResponseData.ChangePwdResponse = response.InnerText;
                        }
                        else if (!string.IsNullOrEmpty(signOnRequestData.Pcc))
                        {
                            signOnResponseData.EmulatePccResponse = response.InnerText;
                        }

                        if (responses.Count > 2 && !string.IsNullOrWhiteSpace(signOnRequestData.Pcc))
                        {
                            signOnResponseData.EmulatePccResponse = responses.Item(2).InnerText;
                        }
                    }
                }
            }

            return signOnResponseData;
        }

        /// <summary>
        /// Gets the response from the Host to a StdEmail request.
        /// </summary>
        /// <param name="multiGdsConnectionType">The connection type with the GDS to ask.</param>
        /// <returns>The host response lines.</returns>
        private IReadOnlyCollection<string> GetEmailAddressResponse(MultiGdsConnectionType multiGdsConnectionType)
        {
            var connection = this.connectionsService.GetConnection(multiGdsConnectionType);

            return ((CommunicationFactory)connection.CommunicationFactory).SendTerminalCommand(string.Format(NonLocalizableResources.COMMAND_STD_EMAIL, multiGdsConnectionType.SignOn));
        }

        /// <summary>
        /// Get the whole request split each 63 characters with a space to form a proper request to Host to change an EmailAddress of the user using StdEmail.
        /// </summary>
        /// <param name="prefix">The prefix used to form the request (used to know how many request needs to be split to form a proper one).</param>
        /// <param name="emailAddress">(Optional) the email address to save.</param>
        /// <returns>The host message formed.</returns>
        private string GetSplittedEmailAddressByLength(string prefix, string emailAddress = "")
        {
            const int numberOfDots = 125;
            const int length = 63;

            var formedBoxEntry = prefix + new string('.', numberOfDots);

            if (!string.IsNullOrEmpty(emailAddress))
            {
                // The address is padded to 125 dots so the result stays the same length as the
                // empty template. That keeps the space positions identical to those in the text
                // being replaced. An address longer than 125 characters is not truncated and
                // shifts the split points.
                formedBoxEntry = formedBoxEntry.Replace(new string('.', numberOfDots), emailAddress.PadRight(125, '.'));
            }

            var container = length;

            // A space goes in after every 63 characters of the original text. The step is 64
            // because each inserted space shifts later text right by one. For example, prefix plus
            // 125 dots (length P+125) gets spaces at 63, 127 and so on while the index is below
            // the current length.
            while (container < formedBoxEntry.Length)
            {
                formedBoxEntry = formedBoxEntry.Insert(container, " ");

                container += length + 1;
            }

            return formedBoxEntry;
        }

        /// <summary>
        /// Gets the request text splitted in chunks of the given length in order to send proper dumptext statement.
        /// </summary>
        /// <param name="composedRequest">>The request text formed</param>
        /// <param name="chunkLength">>The length for chunk splitting</param>
        /// <returns>The proper SDS statement splitted.</returns>
        private string GetSplittedEmailAddressRequest(string composedRequest, int chunkLength = 60)
        {
            var finalRequest = string.Empty;
            // Each pass takes characters 1..60 and then removes them, so the character at index 0
            // is never sent and stays in front of the next chunk. The remainder after the last
            // full chunk, excluding that first character, is appended at the end.
            for (; composedRequest.Length > chunkLength; composedRequest = composedRequest.Remove(1, chunkLength))
            {
                finalRequest += composedRequest.Substring(1, chunkLength) + Environment.NewLine;
            }

            if (composedRequest.Length > 1)
            {
                finalRequest += composedRequest.Substring(1);
            }

            return finalRequest;
        }

        /// <summary>
        /// Gets the signOn address code using Sabre from current connection.
        /// </summary>
        /// <param name="signOn">The user we want to retrieve the address code from.</param>
        /// <returns>The address code or an empty string if it is not available.</returns>
        private string GetUserSignOnAddressCode(string signOn)
        {
            var addressCode = string.Empty;

            /* Requesting the User ID1 PsswdAd */
            var request = string.Format(System.Globalization.CultureInfo.CurrentCulture, NonLocalizableResources.COMMAND_STD, signOn);
            var multiHostResponse = this.smartpointCoreService.CurrentConnection.SendEntry(request);

            /* Looking for <ADD * in the response */
            if (multiHostResponse != null && multiHostResponse.Count > 2)
            {
                var line = multiHostResponse[1].Trim();
                if (line.StartsWith(NonLocalizableResources.ADDRESS_CODE_PATTERN))
                {
                    addressCode = line.Substring((NonLocalizableResources.ADDRESS_CODE_PATTERN.Length), 5);
                }
            }

            return addressCode;
        }

        private bool IsTransactionErrorCodeInResponseOnly(XmlNode hostResponse)
        {
            return hostResponse.SelectSingleNode(NonLocalizableResources.SIGNONRESP_TAG_TRANSACTIONERRORCODE) != null &&
                   hostResponse.SelectSingleNode(NonLocalizableResources.SIGNONRESP_TAG_SESSIONINFO) == null;
        }

        private bool IsErrorKeywordOnSignOn(XmlNode hostResponse)
        {
            bool result = false;
            XmlNodeList responses = hostResponse.SelectNodes(NonLocalizableResources.SIGNONRESP_TAG_SESSIONINFO);

            if (responses != null && responses.Count > 0)
            {
                foreach (XmlNode response in responses)
                {
                    if (response.InnerText.Contains(NonLocalizableResources.SIGNONRESP_TAG_ERRKEYWORD))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        private void CreateSignOnSuccessfulTelemetry(MultiGdsConnectionType multiGdsConnectionType)
        {
            var telemetryCategory = string.Empty;
            if (multiGdsConnectionType.IsPasswordChangedToday)
            {
                telemetryCategory = NonLocalizableResources.EVENT_SIGNON_CHANGEPWD_SUCCESSFUL;
            }
            else if (multiGdsConnectionType.IsSignedOn)
            {
                telemetryCategory = NonLocalizableResources.EVENT_SIGNON_SUCCESSFUL;
            }

            CreateSignOnTelemetry(multiGdsConnectionType, telemetryCategory, telemetryCategory);
        }

        private void CreateSignOnExceptionTelemetry(MultiGdsConnectionType multiGdsConnectionType, string exceptionMessage)
        {
            var telemetryCategory = multiGdsConnectionType.IsChangePasswordSelected
                ? NonLocalizableResources.EVENT_SIGNON_CHANGEPWD_FAILED
                : NonLocalizableResources.EVENT_SIGNON_FAILED;

            this.CreateSignOnTelemetry(multiGdsConnectionType, telemetryCategory, exceptionMessage);
        }

        private void CreateSignOnTelemetry(MultiGdsConnectionType multiGdsConnectionType, string category, string message)
        {
            var smartTelemetries = new TraceCustomEvent(message, TraceCustomEvent.EventType.AppEvent, category);
            smartTelemetries.AddProperty(Resources.EVENT_AFFECTEDGDS, multiGdsConnectionType.Connection.TypeString);
            smartTelemetries.AddProperty(Resources.EVENT_LOGINDID, multiGdsConnectionType.SignOn);
            smartTelemetries.AddProperty(Resources.EVENT_AUTODISPLAYSIGNONDIALOG, Settings.Default.DisplayLoginWindow);

            if (multiGdsConnectionType.IsSignedOn)
            {
                // This cast assumes signed-on connections are Elsavan desktop factories, which
                // PerformSignOn enforces. The PCC is zero-padded to four characters, for example
                // "7X" becomes "007X".
                string galPccSign = ((ElsavanDesktopFactory)this.connectionsService.GetConnection(multiGdsConnectionType).CommunicationFactory).GetCurrentPcc();
                if (!string.IsNullOrEmpty(galPccSign))
                {
                    smartTelemetries.AddProperty(Resources.EVENT_PSEUDOCITYCODE, galPccSign.PadLeft(4, '0'));
                }
            }

            smartTelemetries.Execute();
        }

        private string GetErrorMessageFromSignOnException(HostException exception)
        {
            switch (exception.Error)
            {
                case HostException.MultiGDSErrorType.PasswordChangedBySystem:
                    return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.VALIDATION_PASS_HAS_BEEN_RESET, exception.GDS);
                case HostException.MultiGDSErrorType.LogonFailed:
                    return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.EXCEPTION_SIGN_ON_INCORRECT, exception.GDS);
                case HostException.MultiGDSErrorType.ChangePass:
                    return this.passwordChangeService.GetExceptionChangePasswordMessage(exception.Message, exception.GDS);
                default:
                    return exception.Message;
            }
        }

        #endregion // Private Methods
    }
}
