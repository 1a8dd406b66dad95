/*
 * A WPF sign-on form that takes a user ID and password, sends them to the host through the
 * connection's communication factory, and sorts the host's reply text into outcome flags. The
 * constructor picks the connection and target terminal. Loaded sets the focus, and Unloaded opens
 * the emulation dialog and closes or minimizes the desktop window once the ID was accepted.
 * ButtonClick validates the fields, then calls ProcessSignOn, which resets the flags and fills
 * ResponseText. It then reads those flags to set Result, show the reply or an error, and raise the
 * signed-on event. ShowSignOnErrorMessage reads ResponseText, so it is only meaningful after
 * ProcessSignOn has run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Helpers.AreaSwitcher;
using Fenvato.Logging;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Controls
{
    public partial class SignOnControl : UserControl
    {
        /// <summary>
        /// Terminal that receives the sign-on commands and shows their replies. It is set once by
        /// the constructor, and ButtonClick always uses it rather than the terminal that is current
        /// at click time.
        /// </summary>
        private TEControl targetTerminal = null;

        /// <summary>
        /// Starts as OperationWasCanceled, so closing the form without a completed attempt reports
        /// a cancel. ButtonClick sets SignOnSucceeded when the ID is accepted, or SignOnFailed when
        /// the host returned text without accepting it.
        /// </summary>
        public SignOnResult Result { get; private set; }
        /// <summary>
        /// If this is non-blank when the control loads, it is copied into the SON box and focus
        /// goes to the password. ButtonClick overwrites it with the trimmed SON text.
        /// </summary>
        public string SignOn { get; set; }
 
        public Connection Connection { get; set; }
        /// <summary>
        /// Set true when the reply contains "SIGN IN SUCCESSFUL", and also when the host asks for a
        /// password change or a new password. It gates the signed-on event and the PCC check in
        /// ButtonClick.
        /// </summary>
        public bool IsSignonSuccessful { get; set; }

        /// <summary>
        /// Read by the Unloaded handler to decide whether to open the emulation dialog and close
        /// the desktop window.
        /// </summary>
        private bool IsUserIdValid { get; set; }

        private bool IsPasswordChangeRequired { get; set; }

        private bool IsNewPasswordAndKeywordRequired { get; set; }

        /// <summary>
        /// Host reply from the last ProcessSignOn call. It is empty before the first call and after
        /// a password-change flow whose ID was accepted.
        /// </summary>
        private string ResponseText { get; set; }

        /// <summary>
        /// A null connection makes the chained constructor take the connection from the current
        /// terminal.
        /// </summary>
        public SignOnControl():this(null)
        {
            
        }

        public SignOnControl(Connection connection) :
            this(connection, UIHelper.Instance.CurrentTEControl)
        {
            
        }

        public SignOnControl(Connection connection, TEControl targetTerminal)
        {
            // Must run first, because SON, PASSWORD and ConnectionText are the XAML elements it
            // creates.
            InitializeComponent();

            this.targetTerminal = targetTerminal;
            Result = SignOnResult.OperationWasCanceled;
            // The target terminal is dereferenced here and again below, so it must be non-null.
            this.targetTerminal.SmartTerminalWindow.ShowReady();

            if(connection != null)
            {
                this.Connection = connection;
            }
            else
            {
                this.Connection = this.targetTerminal.Connection;    
            }
            
            // The chosen connection is read here, so whichever source supplied it must be
            // non-null.
            this.ConnectionText.Content = this.Connection.ConnectionType.Description;

            this.Loaded += (_, __) =>
                {
                    if (this.SignOn != null && this.SignOn.Trim() != string.Empty)
                    {
                        this.SON.Text = this.SignOn;
                        this.PASSWORD.Focus();
                    }
                    else
                    {
                        this.SON.Focus();
                    }
                };

            this.Unloaded += (_, __) =>
                {
                    // Nothing happens on unload unless the last sign-on attempt accepted the user
                    // ID.
                    if (this.IsUserIdValid)
                    {
                        if (Settings.Default.AutoDisplayEmulationWindow)
                        {
                            try
                            {
                                Dictionary<string, object> parameters = new Dictionary<string, object>();
                                parameters.Add("showTerminalAfterwards", true);
                                parameters.Add("elsavanDesktopParentWindow", Window.GetWindow(this));

                                // If the area-switcher flag is already in storage, the dialog
                                // opens at once. Otherwise the connection is added to the
                                // parameters and the check is repeated when OnSmartpointReady
                                // fires.
                                if (this.IsAreaSwitcherPlugginPresent())
                                {
                                    var output = CoreHelper.Instance.InvokePluginCommand("OpenEmulationDialog", parameters, null);
                                }    
                                else
                                {
                                    parameters.Add("connection", targetTerminal.Connection);
                                    CoreHelper.Instance.OnSmartpointReady += (sender, e) =>
                                    {
                                        if (this.IsAreaSwitcherPlugginPresent())
                                        {
                                            var output = CoreHelper.Instance.InvokePluginCommand("OpenEmulationDialog", parameters, null);
                                        }
                                    };
                                }
                            }
                            catch (Exception)
                            {
                                // Any exception raised while building or invoking the plugin
                                // command ends up here as a single error box.
                                UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.CANNOT_VERIFY_EMULATED_PCC, MessageBoxImage.Error);
                            }
                        }

                        // These run whenever the ID was accepted, whether or not the auto-display
                        // setting is on.
                        UIHelper.Instance.CloseElsavanDesktopWindow("ElsavanDesktopWindow", "ElsavanDesktopWindowClass");
                        UIHelper.Instance.MinimizeElsavanDesktop(Settings.Default.EmbedInDesktop);
                    }
                };
        }

        public void ProcessSignOn()
        {
            // Targets the terminal that is current now, which can differ from the one given to the
            // constructor.
            this.ProcessSignOn(UIHelper.Instance.CurrentTEControl);
        }

        public void ProcessSignOn(TEControl targetTerminal)
        {
            // Every flag and the reply text are cleared first, so nothing from an earlier attempt
            // leaks into this one.
            IsSignonSuccessful = false;
            IsUserIdValid = false;
            IsPasswordChangeRequired = false;
            IsNewPasswordAndKeywordRequired = false;
            this.ResponseText = string.Empty;

            string tresult;
            var communicationFactory = this.Connection.CommunicationFactory;
            IsUserIdValid = false;
            IsPasswordChangeRequired = false;

            // In switchable access, SIGN and PASSWORD are sent as plain terminal commands, and the
            // ID counts as valid only if the host prompts for sign-in.
            if (UIHelper.Instance.IsInSwitchableAccess(targetTerminal))
            {
                IsUserIdValid = DoSwitchableAccessSignOn(SignOn, PASSWORD.Password.ToUpper().Trim(), communicationFactory, out tresult);
            }
            else
            {
                // The factory is cast to ElsavanFactory here; a factory of any other type throws
                // InvalidCastException.
                tresult = ((ElsavanFactory)communicationFactory).SignOn(SignOn, PASSWORD.Password.ToUpper().Trim());

                // Both prefix checks ignore case and need a non-empty reply; an empty reply leaves
                // every flag false.
                IsPasswordChangeRequired = !string.IsNullOrEmpty(tresult) && tresult.StartsWith("PASSWORD CHANGE REQUIRED", StringComparison.InvariantCultureIgnoreCase);

                IsNewPasswordAndKeywordRequired = !string.IsNullOrEmpty(tresult) && tresult.StartsWith("NEW PASSWORD REQUIRED", StringComparison.InvariantCultureIgnoreCase);

                if (IsPasswordChangeRequired)
                {
                    IsSignonSuccessful = true;
                    // This flow resends SIGN and PASSWORD as terminal commands and shows an
                    // accepted reply in the terminal. IsUserIdValid stays false and tresult ends
                    // up empty in that case, so ButtonClick only reaches the signed-on event
                    // through IsSignonSuccessful.
                    AskForChangePasswordScreen(SignOn, PASSWORD.Password.ToUpper().Trim(), communicationFactory, out tresult, targetTerminal);
                }
                else if (IsNewPasswordAndKeywordRequired)
                {
                    IsSignonSuccessful = true;
                    // The prompt's reply becomes the response text, with any leading '>'
                    // characters removed.
                    var response1 = communicationFactory.SendTerminalCommand("NEW PASSWORD REQUIRED");
                    // We are going to ask the user for new password, so display it so the user can see what format they need
                    tresult = response1.ToStringWithLineBreaks().TrimStart('>');
                    IsUserIdValid = true;
                }
                else if (!string.IsNullOrEmpty(tresult) && !tresult.StartsWith("DUTY CODE NOT IN TABLE", StringComparison.InvariantCultureIgnoreCase) && !tresult.StartsWith("AGENT CHANGE REQUIRED", StringComparison.InvariantCultureIgnoreCase))
                {
                    IsUserIdValid = true;
                    // Any other non-empty reply that does not start with either rejection prefix
                    // accepts the ID. Full success additionally needs this phrase somewhere in the
                    // reply.
                    if(tresult.IndexOf("SIGN IN SUCCESSFUL", StringComparison.OrdinalIgnoreCase) > - 1)
                    {
                        IsSignonSuccessful = true;
                    }    
                }
            }
            this.ResponseText = tresult;
        }

        public void ShowSignOnErrorMessage(string heading)
        {
            // The heading, if given, is followed by a blank line and then the reply. '+' is
            // trimmed from the reply's ends, and '>' is then trimmed from the whole message's
            // ends.
            string message = !string.IsNullOrEmpty(heading) ? heading + System.Environment.NewLine + System.Environment.NewLine : string.Empty;
            message += this.ResponseText.Trim('+');
            message = message.Trim('>');
            // Replies that reject the ID put the focus on SON. A reply starting with "SIGN " puts
            // it on the password instead. Both cases append the SON_WRONG hint.
            if (this.ResponseText.Contains("JSB00305E-MUST ENTER SINE REMARK C") || this.ResponseText.Contains("32403 SIGN ON REJECTED THE USER ID GIVEN IS NOT IN THE SYSTEM TABLES"))
            {
                message += System.Environment.NewLine + Fenvato.Smartpoint.Properties.Resources.SON_WRONG;
                this.SON.Focus();
            }
            else if (this.ResponseText.StartsWith("SIGN "))
            {
                message += System.Environment.NewLine + Fenvato.Smartpoint.Properties.Resources.SON_WRONG;
                this.PASSWORD.Focus();
            }

            UIHelper.Instance.ShowMessageBox(message, MessageBoxImage.Warning);
        }

        private bool IsAreaSwitcherPlugginPresent()
        {
            const string KNAME = "AreaSwitcherAvailable";
            var settings = CoreHelper.Instance.GetAllKeysFromGeneralStorage();

            // True only when the key exists and its stored value is true; a stored value that is
            // not a bool makes the cast throw.
            return settings.Contains(KNAME) && (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(KNAME);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, showing one message and focusing the
        /// offending box. The ID may be at most 9 characters and the password at most 10. For
        /// example, a 10-character ID fails with SON_TOO_LONG even if the password is empty-free
        /// and valid.
        /// </summary>
        private bool ValidateFormValues(string signon, string password)
        {
            bool result = true;
            if (string.IsNullOrEmpty(signon))
            {
                UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.SON_WRONG, MessageBoxImage.Warning);
                this.SON.Focus();
                result = false;
            }
            else if (signon.StartsWith("SIGN "))
            {
                UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.SON_TOOLTIP, MessageBoxImage.Warning);
                this.SON.Focus();
                result = false;
            }
            else if (string.IsNullOrEmpty(password))
            {
                UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.SON_MISSING_PASSWORD, MessageBoxImage.Warning);
                this.PASSWORD.Focus();
                result = false;
            }
            else if (signon != null && signon.Length > 9)
            {
                UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.SON_TOO_LONG, MessageBoxImage.Warning);
                this.SON.Focus();
                result = false;
            }
            else if (password != null && password.Length > 10)
            {
                UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.Properties.Resources.PASSWORD_TOO_LONG, MessageBoxImage.Warning);
                this.PASSWORD.Focus();
                result = false;
            }
            return result;
        }

        private bool DoSwitchableAccessSignOn(string signon, string password, SessionedCommunicationFactory hostFactory, out string result)
        {
            result = string.Empty;
            bool useridIsValid;
            var response = SendSonAndPasswordAsTerminalCommand(signon, password, hostFactory, out useridIsValid);
            if (useridIsValid)
            {
                this.IsUserIdValid = true;
                // When the ID is accepted, every reply line is joined with newlines, e.g. lines
                // "A" and "B" give "A\nB". On rejection only the first line is kept.
                for (int i = 0; i < response.Count; i++)
                {
                    result += (i > 0 ? System.Environment.NewLine : string.Empty);
                    result += response[i];
                }
            }
            else
            {
                result = response != null && response.Count > 0 ? response[0] : string.Empty;
            }

            return useridIsValid;
        }

        private void AskForChangePasswordScreen(string signon, string password, SessionedCommunicationFactory hostFactory, out string result, TEControl targetTerminal)
        {
            // Reads the ID and password from SignOn and the PASSWORD box rather than from its
            // parameters.
            this.SendTerminalSignOnAndDisplayValidResponse(this.SignOn, this.PASSWORD.Password.ToUpper().Trim(), hostFactory, out result, targetTerminal);
        }

        private bool SendTerminalSignOnAndDisplayValidResponse(string signon, string password, SessionedCommunicationFactory hostFactory, out string result, TEControl targetTerminal)
        {
            result = string.Empty;
            bool useridIsValid;
            var response = SendSonAndPasswordAsTerminalCommand(signon, password, hostFactory, out useridIsValid);
            if (useridIsValid)
            {
                // On acceptance the terminal is cleared and the full reply is written there, and
                // result is left empty. On rejection only the first reply line is returned.
                UIHelper.Instance.ClearContent(targetTerminal);
                string finalResponse = response.ToStringWithLineBreaks();
                ShowSignOnResponse(finalResponse, targetTerminal);
            }
            else
            {
                result = response != null && response.Count > 0 ? response[0] : string.Empty;
            }

            return useridIsValid;
        }

        private System.Collections.ObjectModel.ReadOnlyCollection<string> SendSonAndPasswordAsTerminalCommand(string signon, string password, SessionedCommunicationFactory hostFactory, out bool useridIsValid)
        {
            useridIsValid = false;
            // For ID "ABC" this sends "SIGN ABC".
            var response = hostFactory.SendTerminalCommand("SIGN " + signon);

            // A null or empty reply gives an empty first line, so the ID is treated as not valid.
            var tempResult = response != null && response.Count > 0 ? response[0] : string.Empty;
            // Only a sign-in prompt leads to sending the password. Its reply then replaces the
            // SIGN reply; otherwise the SIGN reply is returned unchanged.
            if (tempResult.IndexOf("PLEASE SIGN IN", StringComparison.OrdinalIgnoreCase) > -1)
            {
                useridIsValid = true;
                response = hostFactory.SendTerminalCommand("PASSWORD " + password);
            }
            return response;
        }

        private void ShowSignOnResponse(string result, TEControl targetTerminal)
        {
            // Trailing '+' is removed before the text is written, and the cursor then moves to the
            // last start-of-message mark.
            string output = result.TrimEnd('+');
            UIHelper.Instance.ShowMessageInTerminal(output, targetTerminal);
            UIHelper.Instance.GoToLastSOM(targetTerminal);
        }

        private void ShowPleaseUseFocalpointMessage()
        {
            string message = Fenvato.Smartpoint.Properties.Resources.PLEASE_SIGN_ON_USING_FOCALPOINT;
            UIHelper.Instance.ShowMessageBox(message, MessageBoxImage.Information);
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            // Without a connection the click does nothing and Result keeps its current value.
            if (this.Connection == null)
            {
                return;
            }

            this.SignOn = this.SON.Text.Trim();
            // The password is trimmed here but not uppercased; ProcessSignOn uppercases it before
            // sending.
            bool isValidEntries = this.ValidateFormValues(this.SignOn, this.PASSWORD.Password.Trim());
            if (!isValidEntries)
            {
                return;
            }

            this.ProcessSignOn(targetTerminal);

            // Three outcomes follow. An accepted ID shows the reply in the terminal. A rejection
            // with text shows an error box and stops. No text and no password change shows an
            // informational sign-on message.
            if (IsUserIdValid)
            {
                Result = SignOnResult.SignOnSucceeded;
                this.ShowSignOnResponse(this.ResponseText, targetTerminal);
            }
            else if (!string.IsNullOrEmpty(this.ResponseText))
            {
                Result = SignOnResult.SignOnFailed;
                this.ShowSignOnErrorMessage(string.Empty);
                return;
            }
            //Sign in successful may come up with a message telling that a password change is required,
            //so don't show this message in that case.
            else if (!IsPasswordChangeRequired)
            {
                ShowPleaseUseFocalpointMessage();
            }

            if (this.IsSignonSuccessful)
            {
                CoreHelper.Instance.RaiseOnUserSignedOn(this.targetTerminal);

             	//Force the user to enter an agency PCC
            	if(targetTerminal.Connection.HostUserSettings.LocalCity == null ||
            	   string.IsNullOrEmpty(targetTerminal.Connection.HostUserSettings.CurrentPcc) ||
            	   targetTerminal.Connection.HostUserSettings.LocalCity.ToString() != targetTerminal.Connection.HostUserSettings.CurrentPcc ||
            	   !targetTerminal.Connection.HostUserSettings.IsAgencyPseudoCityCode())
            	{
					targetTerminal.Connection.HostUserSettings.ResetSettings();
                	ApplicationCommands.Close.Execute(null, this);
                	// The emulation dialog is skipped while a password change or new password is
                	// still pending.
                	if(!IsPasswordChangeRequired && !IsNewPasswordAndKeywordRequired)
						AreaSwitcherHelper.Instance.OpenEmulationDialog(Connection, targetTerminal);
            	}

                //loguear el evento custom de signon
                TraceCustomEvent te = new TraceCustomEvent("SignOnIsSignedOn", TraceCustomEvent.EventType.Generic, "SignOnIsSignedOn");
                // Logs a generic custom trace event named SignOnIsSignedOn after each signed-on
                // path.
                te.Execute();
            }
        }
    }
}
