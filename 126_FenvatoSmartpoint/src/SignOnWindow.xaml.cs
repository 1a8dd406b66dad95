namespace Fenvato.Smartpoint
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Properties;
    using Fenvato.TravelData.Factory;
    using Settings = Properties.Settings;

    /// <summary>
    /// Interaction logic for SignonWindow.xaml
    /// </summary>
    public partial class SignOnWindow
    {
        public string SignOn { get; set; }

        /// <summary>
        ///   Gets or sets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public Connection Connection { get; set; }

        public bool IsSignonSuccessful { get; set; }
        private bool IsUserIdValid { get; set; }
        private bool IsPasswordChangeRequired { get; set; }
        private string ResponseText { get; set; }

        /// <summary>
        ///   Initializes a new instance of the <see cref="SignOnWindow" /> class.
        /// </summary>
        public SignOnWindow()
            : this(null)
        {
        }

        public SignOnWindow(Connection connection)
        {
            InitializeComponent();

            // The dialog is owned by the current terminal's window so CenterOwner in the XAML
            // centers it there; this fails if no terminal control is current.
            SmartpointWindow childWindow = App.UIHelper.CurrentTEControl.GetParentWindow();
            this.Owner = childWindow;
            childWindow.ShowReady(); 
            
            if (connection != null)
            {
                Connection = connection;
            }
            else
            {
                // GetConnection may close the window and return null, so Connection can be null
                // afterwards; Button_Click checks for that before signing on.
                Connection = GetConnection(App.UIHelper.CurrentTEControl);
            }

            Loaded += (c, d) =>
                      {
                          // A preset SignOn fills the ID box and moves focus to the password; an
                          // empty or whitespace-only value focuses the ID box instead.
                          if (SignOn != null && SignOn.Trim() != "")
                          {
                              SON.Text = SignOn;
                              PASSWORD.Focus();
                          }
                          else
                          {
                              SON.Focus();
                          }
                      };

            // The emulation check runs only after a sign-on the host accepted as a valid ID, and
            // only when the setting is on; any failure of the plugin call is shown as a message
            // rather than thrown.
            Closed += (c, d) =>
                      {
                          if (this.IsUserIdValid == true)
                          {
                              if (Settings.Default.AutoDisplayEmulationWindow == true)
                              {
                                  try
                                  {
                                      Dictionary<string, object> Args = new Dictionary<string, object>();
                                      // Passed to the plugin so that checking emulation does not
                                      // start another sign-on attempt from inside this one.
                                      Args.Add("PreventSignOnAttempt", true);
                                      App.HostContainer.InvokePluginCommand("EnsureUserIsEmulated", Args);
                                  }
                                  catch
                                  {
                                      App.UIHelper.ShowMessageDialog("Cannot verify if user has emulated a PCC");
                                  }
                              }
                          }
                      };

        }

        /// <summary>
        /// Gets the connection
        /// </summary>
        /// <param name="teControl">The te control.</param>
        /// <returns>If application fails to retrieve connection, it will show error message and close window. Otherwise it will return Connection object.</returns>
        private Connection GetConnection(TEControl teControl)
        {
            Connection connection = null;

            if (teControl == null)
            {
                MessageBox.Show("Can't find TEControl in the SignOnWindow");
                Close();
                return null;
            }

            connection = teControl.Connection;

            if (connection == null)
            {
                MessageBox.Show("No Connection has been found for the current TEControl in SignOnWindow");
                Close();
            }
            return connection;
        }

        public void ProcessSignOn()
        {
            // All outcome flags are reset first so a second attempt from the same dialog never
            // reuses a previous result.
            IsSignonSuccessful = false;
            IsUserIdValid = false;
            IsPasswordChangeRequired = false;
            ResponseText = string.Empty;

            string result = string.Empty;

            // The cast throws if the connection's factory is not a ElsavanFactory.
            ElsavanFactory elsavanFactory = (ElsavanFactory) Connection.CommunicationFactory;

            IsUserIdValid = false;
            IsPasswordChangeRequired = false;
            bool isNewPasswordRequired = false;

            // Switchable access signs on through terminal commands and skips the prefix checks
            // below.
            if (App.UIHelper.IsInSwitchableAccess(App.UIHelper.CurrentTEControl))
            {
                IsUserIdValid = DoSwitchableAccessSignOn(SignOn, PASSWORD.Password.ToUpper().Trim(), elsavanFactory,
                                                         out result);
                IsSignonSuccessful = IsUserIdValid &&
                                     result.IndexOf("SIGN-ON COMPLETE", StringComparison.OrdinalIgnoreCase) > -1;
            }
            else
            {
                result = elsavanFactory.SignOn(SignOn, PASSWORD.Password.ToUpper().Trim());
                // Replies are compared in upper case by prefix; for example a reply starting "ERR:
                // CHANGE PASSWORD" counts as a password change, while other "ERR:" replies fall
                // through as failures.
                IsPasswordChangeRequired = !string.IsNullOrEmpty(result) && result.ToUpper().StartsWith("ERR: CHANGE PASSWORD");
                isNewPasswordRequired = !string.IsNullOrEmpty(result) && result.ToUpper().StartsWith("NEW PASSWORD AND KEYWORD REQUIRED");

                if (IsPasswordChangeRequired)
                {
                    // A password change or new-password reply still counts as a successful sign-on
                    // and raises the signed-on event in Button_Click.
                    IsSignonSuccessful = true;

                    AskForChangePasswordScreen(SignOn, PASSWORD.Password.ToUpper().Trim(), elsavanFactory, out result);
                }
                else if (isNewPasswordRequired)
                {
                    IsSignonSuccessful = true;

                    ReadOnlyCollection<string> content = elsavanFactory.SendTerminalCommand("NEW PASSWORD AND KEYWORD REQUIRED");
                    result = content.ToStringWithLineBreaks().TrimStart('>');
                    IsUserIdValid = true;
                }
                else if (!string.IsNullOrEmpty(result) && !result.ToUpper().StartsWith("ERR:") &&
                         !result.ToUpper().StartsWith("SIGN-ON LOCKED"))
                {
                    IsUserIdValid = true;

                    if (result.IndexOf("SIGN-ON COMPLETE", StringComparison.OrdinalIgnoreCase) > -1)
                    {
                        IsSignonSuccessful = true;
                    }
                }
            }

            ResponseText = result;
        }

        public void ShowSignOnErrorMessage(string heading)
        {
            string message = string.IsNullOrEmpty(heading)
                                 ? string.Empty
                                 : heading + Environment.NewLine + Environment.NewLine;

            // Leading and trailing '+' and then '>' characters from the host reply are removed
            // before the text is shown.
            message += ResponseText.Trim('+');
            
            
            message = message.Trim('>');

            // Replies mentioning the agent ID, a password error or a format error get an extra
            // translated hint appended.
            if (ResponseText.Contains("AGENT ID") || ResponseText.StartsWith("ERR: PASSWORD") ||
                ResponseText.Contains("FORMAT"))
            {
                string errmsg = TranslationManager.Instance.Translate("SON_WRONG").ToString();
                message += Environment.NewLine + errmsg;
            }

            MessageBox.Show(message,
                            TranslationManager.Instance.Translate("APPLICATION_NAME").ToString(),
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation);
        }

        public void DragWindow(object sender, MouseButtonEventArgs args)
        {
            try
            {
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            }
            catch (System.InvalidOperationException ex)
            {
                Tracing.LogWarning(
                    "The left mouse button was released while the window was moving. On SignOnWindow.xaml.cs " +
                    ex.ToString());
            }
        }

        private bool ValidateFormValues(string signon, string password)
        {
            bool result = true;

            // An ID already typed with the "SON/" prefix is rejected because the prefix is added
            // when the command is sent.
            if (string.IsNullOrEmpty(signon) || signon.StartsWith("SON/"))
            {
                MessageBox.Show(TranslationManager.Instance.Translate("SON_TOOLTIP").ToString());
                SON.Focus();
                result = false;
            }

            if (string.IsNullOrEmpty(password))
            {
                MessageBox.Show(TranslationManager.Instance.Translate("SON_MISSING_PASSWORD").ToString());
                PASSWORD.Focus();
                result = false;
            }

            // All checks run even after one fails, so several messages can appear in a row and the
            // last one decides the focus.
            if (signon.Length > 9)
            {
                MessageBox.Show(TranslationManager.Instance.Translate("SON_TOO_LONG").ToString());
                SON.Focus();
                result = false;
            }

            // Length is checked on the trimmed password, while the value sent to the host is also
            // upper-cased.
            if (password.Length > 10)
            {
                MessageBox.Show(TranslationManager.Instance.Translate("PASSWORD_TOO_LONG").ToString());
                PASSWORD.Focus();
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Performs a sign-on operation specific to switchable sessions 
        /// </summary>
        /// <param name="signon">The sign-on sent to host</param>
        /// <param name="password">The password sent to host</param>
        /// <param name="elsavanFactory">The elsavan factory instance</param>
        /// <param name="result">If ouput error, it will be the message of the response else it will return empty string</param>
        /// <returns></returns>
        private bool DoSwitchableAccessSignOn(string signon, string password, ElsavanFactory elsavanFactory, out string result)
        {
            bool useridIsValid;
            result = string.Empty;

            ReadOnlyCollection<string> content = SendSonAndPasswordAsTerminalCommand(signon, password, elsavanFactory, out useridIsValid);

            if (useridIsValid)
            {
                this.IsUserIdValid = true;

                for (int i = 0; i < content.Count; i++)
                {
                    result += i > 0 ? Environment.NewLine : string.Empty;
                    result += content[i];
                }
            }
            else
            {
                // On an invalid ID only the first reply line is kept as the error text.
                result = content != null && content.Count > 0 ? content[0] : string.Empty;
            }

            return useridIsValid;
        }

        /// <summary>
        /// Asks for sign-on with a change password screen
        /// </summary>
        /// <param name="signon">SON</param>
        /// <param name="password">Password</param>
        /// <param name="elsavanFactory">Elsavan Factory</param>
        /// <param name="result">Sign-on results</param>
        private void AskForChangePasswordScreen(string signon, string password, ElsavanFactory elsavanFactory, out string result)
        {
            // This uses the dialog's current values rather than the signon and password arguments,
            // which hold the same values when called from ProcessSignOn.
            SendTerminalSignOnAndDisplayValidResponse(SignOn, PASSWORD.Password.ToUpper().Trim(), 
                                                      elsavanFactory, out result);
        }

        /// <summary>
        /// Sends sign-on password as a terminal command and asks for password together with 
        /// the result at the same time TE Control
        /// </summary>
        /// <param name="signon"></param>
        /// <param name="password"></param>
        /// <param name="elsavanFactory"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool SendTerminalSignOnAndDisplayValidResponse(string signon, string password, 
                                                               ElsavanFactory elsavanFactory, out string result)
        {
            bool signonSuccess;
            result = string.Empty;

            ReadOnlyCollection<string> content =
                SendSonAndPasswordAsTerminalCommand(signon, password, elsavanFactory, out signonSuccess);

            if (signonSuccess)
            {
                //Previous code where it constructs the complete screen content based on the last response from Host is not valid 
                //in this usage scenario, wipe out the content than rather rely on the returned response from the host.
                App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl);

                string message = content.ToStringWithLineBreaks().TrimStart('>');

            ShowSignOnResponse(message);
            }
            else
            {
            result = content != null && content.Count > 0 ? content[0] : string.Empty;
            }

            return signonSuccess;
        }
        
        /// <summary>
        /// Sends sign-on and password commands whether it is valid or not 
        /// </summary>
        /// <param name="signon">The sign on</param>
        /// <param name="password">The password</param>
        /// <param name="elsavanFactory">Elsavan instance</param>
        /// <param name="useridIsValid">If it is valid sign-on, it will set to true else false</param>
        /// <returns>Response messages from the host</returns>
        private ReadOnlyCollection<string> SendSonAndPasswordAsTerminalCommand(string signon, string password, 
                                                                               ElsavanFactory elsavanFactory, 
                                                                               out bool useridIsValid)
        {
            useridIsValid = false;

            // The ID is sent first; the password is sent only if the host's first reply line asks
            // for it.
            ReadOnlyCollection<string> content = elsavanFactory.SendTerminalCommand("SON/" + signon);
            string message = content != null && content.Count > 0 ? content[0] : string.Empty;

            //strange! if hocus is up, the format for password is "password?" rather than "\password" as normal
            if (message.IndexOf("password?", StringComparison.OrdinalIgnoreCase) > -1)
            {
                useridIsValid = true;
                // The host prompt contains "password?", so the password is sent in that form; the
                // returned content is then the reply to the password, not to the ID.
                content = elsavanFactory.SendTerminalCommand("PASSWORD? " + password);
            }

            return content;
        }

        /// <summary>
        /// Sends the display result to the TE
        /// </summary>
        /// <param name="result">The result to display</param>
        private void ShowSignOnResponse(string result)
        {
            //Show result of password in rich text box
            string serverResponse = result.TrimEnd('+');

            //// Need to add SOM at the end of the displayed text to make TE recognize it
            if (serverResponse.EndsWith(App.HostContainer.SOM) == false)
            {
                // The start-of-message marker is appended when missing so the terminal can find
                // where the next entry begins.
                serverResponse += Environment.NewLine + App.HostContainer.SOM;
            }

            App.UIHelper.CurrentTEControl.TerminalRTB.AppendText(serverResponse);

            App.UIHelper.GoToLastSOM(App.UIHelper.CurrentTEControl);
        }

        /// <summary>
        /// Shows message to use FocalPoint
        /// </summary>
        private void ShowPleaseUseFocalpointMessage()
        {
            string localisedMessage = TranslationManager.Instance.Translate("PLEASE_SIGN_ON_USING_FOCALPOINT").ToString();
            App.UIHelper.ShowMessageDialog(localisedMessage);
        }

        /// <summary>
        /// Close the form if the area outside the login form is clicked
        /// </summary>
        /// <param name="sender">Outside area</param>
        /// <param name="e">Mouse click event</param>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Bound to the red close ellipse and its "x" label in the XAML.
            this.Close();
        }

        /// <summary>
        /// Handles the SignOn Button Click event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (Connection == null)
            {
                return;
            }

            SignOn = SON.Text.Trim();
            // The raw password is trimmed here for validation; ProcessSignOn reads the box again
            // itself.
            var result = ValidateFormValues(SignOn, PASSWORD.Password.Trim());
            if (result == false)
            {
                return;
            }

            ProcessSignOn();

            if (IsUserIdValid)
            {
                ShowSignOnResponse(ResponseText);
                // Hiding and showing again brings the dialog back to the front after the terminal
                // text has been updated.
                this.Hide();
                this.Show();
            }
            else
            {
                // Any host reply for an invalid ID is shown as an error and the dialog stays open
                // for another try.
                if (!string.IsNullOrEmpty(ResponseText))
                {
                    this.ShowSignOnErrorMessage(string.Empty);
                    SON.Focus();
                    return;
                }


                if (IsPasswordChangeRequired == false)
                {
                    // With no reply and no password change pending, the agent is told to sign on
                    // another way, and the dialog then closes.
                    ShowPleaseUseFocalpointMessage();
                }
            }

            if (IsSignonSuccessful)
            {
                // Raised before Close, so listeners still see this dialog open.
                App.HostContainer.TriggerUserSignedOn(this);
            }

            Close();
        }
    }
}
