/*
 * Signs the user off a host connection from a dialog with sign-off and password fields. The
 * constructor resolves the connection and shows its type, and the Loaded handler decides which
 * field gets focus. On the button click, the form is validated and ProcessSignOff sends the
 * sign-off command, then the password if the host asks for it. ProcessSignOff stores IsUserIdValid
 * and ResponseText, which ButtonClick and ShowSignOffErrorMessage then read, so ProcessSignOff
 * must run before either. The outcome is either written to the terminal or shown in a message box,
 * and Result tells the caller what happened.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using TravelData = Fenvato.TravelData;
using System.Collections.ObjectModel;


namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Interaction logic for SignOff.xaml
    /// </summary>
    public partial class SignOffControl
    {
        #region Constructors
        public SignOffControl() : this(null)
        {
        }

        public SignOffControl(Connection connection) : this(connection, null)
        {
        }
        
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope",
           Justification = "Required UI Logic")]
        public SignOffControl(Connection connection, ISmartpointWindow ownerWindow)
        {
            // Required to initialize variables
            this.InitializeComponent();
            // Cancelled is the default, so a dialog closed without a completed attempt reports
            // cancellation.
            this.Result = SignOffResult.OperationWasCanceled;
            if (ownerWindow == null)
            {
                ownerWindow = Fenvato.Smartpoint.ExtensionMethods.GetParentWindow(UIHelper.Instance.CurrentTEControl);
            }

            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
            this.Connection = connection;
            // Without a passed connection, the current terminal control's connection is used; the
            // next line dereferences it, so one of the two must be present.
            this.Connection = connection ?? UIHelper.Instance.CurrentTEControl.Connection;

            this.ConnectionText.Content = this.Connection.ConnectionType.Description;
            // Focus is chosen once the control is loaded, not in the constructor.
            this.Loaded += PasswordBox_Loaded;
            
        }


        private void PasswordBox_Loaded(object sender, RoutedEventArgs e)
        {
            // A prefilled sign-off (non-blank after trimming) is copied into the field and focus
            // moves to the password; otherwise focus goes to the sign-off field.
            if (this.SignOff != null && this.SignOff.Trim() != "")
            {
                this.SOF.Text = this.SignOff;
                this.PASSWORD.Focus();

            }
            else
            {
                this.SOF.Focus();
            }



        }

        #endregion
        #region Properties
        /// <summary>
        /// The current result of the sign off, default is that the operation was cancelled.
        /// </summary>
        public SignOffResult Result { get; private set; }

        /// <summary>
        /// Gets or sets the Sign Off field.
        /// </summary>
        /// <value>The sign off.</value>
        public string SignOff { get; set; }

        /// <summary>
        /// Gets or sets the connection which we will sign off from.
        /// </summary>
        /// <value>The connection.</value>
        public Connection Connection { get; set; }
        #endregion

        #region Private Properties
        public bool IsSignoffSuccessful { get; set; }
        private bool IsUserIdValid { get; set; }
        private string ResponseText { get; set; }
        #endregion

        #region Private Methods

        /// <summary>
        /// To process the sign off the system.
        /// </summary>
        public void ProcessSignOff()
        {
            // State from a previous attempt is cleared so a retry starts fresh.
            this.IsSignoffSuccessful = false;
            IsUserIdValid = false;
            ResponseText = string.Empty;
            string response = string.Empty;
            var hostFactory = this.Connection.CommunicationFactory;

            var useridIsValid = false;
            // The password is upper-cased here; the form check in ButtonClick saw the trimmed text
            // instead.
            var result = this.SendSofAndPasswordAsTerminalCommand(this.SignOff, this.PASSWORD.Password.ToUpper(), hostFactory, out useridIsValid);
            if (useridIsValid)
            {
                this.IsUserIdValid = true;
                // When the id is accepted, every response line is kept, joined by newlines; for
                // example lines "A" and "B" become "A", a newline, then "B".
                for (int i = 0; result != null && i < result.Count; i++)
                {
                    response += i > 0 ? Environment.NewLine : String.Empty;
                    response += result[i];

                }
            }
            else
            {
                // When the id is rejected, only the first response line is kept, or an empty
                // string if there is none.
                response = result != null && result.Count > 0 ? result[0] : string.Empty;
            }

            ResponseText = response;

        }

        /// <summary>
        /// To show the error message during sign off.
        /// </summary>
        /// <param name="heading">Heading for error message</param>
        public void ShowSignOffErrorMessage(string heading)
        {
            // A non-empty heading is followed by a blank line before the response text.
            var response = !string.IsNullOrEmpty(heading) ? heading + Environment.NewLine + Environment.NewLine : string.Empty;
            response += ResponseText.Trim('+');

            //Remove the '>' from response so that the for error messages where ticketing or TINS needs to be updates,
            //the response will be same as received from the WWW>
            response = response.Trim('>');


            // These completion markers are checked on ResponseText, not on the trimmed message,
            // and add the SON_WRONG resource text below it.
            if (ResponseText.Contains(TerminalCommands.CloseSessionTransactionCompleted) ||
                ResponseText.StartsWith(TerminalCommands.SignOffTransactionCompleted) ||
                ResponseText.Contains(TerminalCommands.SignOffTransactionCompletedInfiniSource))
            {
                var dismiss = Properties.Resources.SON_WRONG;
                response = response + Environment.NewLine + dismiss;
            }

            UIHelper.Instance.ShowMessageBox(response, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// This method checks if the AreaSwitcher is loaded and active.
        /// </summary>
        /// <returns></returns>
        private bool IsAreaSwitcherPlugginPresent()
        {
            ReadOnlyCollection<object> Keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            // True only when the key is in general storage and its stored value is true; the cast
            // requires that stored value to be a bool.
            return Keys.Contains(SystemPlugins.AreaSwitcherKey) && (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(SystemPlugins.AreaSwitcherKey);
        }

        private bool ValidateFormValues(string signoff, string password)
        {
            bool validationResult = true;

            // Every check runs even after one fails, so several message boxes can appear and focus
            // ends on the last failing field.
            if (string.IsNullOrEmpty(signoff) || signoff.StartsWith(TerminalCommands.SignOff))
            {
                UIHelper.Instance.ShowMessageBox(Properties.Resources.SOF_TOOLTIP, MessageBoxImage.Exclamation);
                this.SOF.Focus();
                validationResult = false;
            }

            if (string.IsNullOrEmpty(password))
            {
                UIHelper.Instance.ShowMessageBox(Properties.Resources.SOF_MISSING_PASSWORD, MessageBoxImage.Exclamation);
                this.PASSWORD.Focus();
                validationResult = false;
            }

            // The sign-off may have up to 9 characters and the password up to 10; a 10-character
            // sign-off fails here.
            if (signoff.Length > 9)
            {
                UIHelper.Instance.ShowMessageBox(Properties.Resources.SOF_TOO_LONG, MessageBoxImage.Exclamation);
                this.SOF.Focus();
                validationResult = false;
            }

            if (password.Length > 10)
            {
                UIHelper.Instance.ShowMessageBox(Properties.Resources.PASSWORD_TOO_LONG, MessageBoxImage.Exclamation);
                this.PASSWORD.Focus();
                validationResult = false;
            }

            return validationResult;
        }

        private ReadOnlyCollection<string> SendSofAndPasswordAsTerminalCommand(string signoff, string password, TravelData.Factory.SessionedCommunicationFactory hostFactory, out bool useridIsValid)
        {
            useridIsValid = false;
            // The sign-off is sent first; the password is sent only if the first reply line
            // contains the password prompt, compared without case.
            var response = hostFactory.SendTerminalCommand(TerminalCommands.SignOff + signoff);

            var message = (response != null && response.Count > 0) ? response[0] : string.Empty;
            if (message.IndexOf(TerminalCommands.EnterYourPassword, StringComparison.OrdinalIgnoreCase) > -1)
            {
                useridIsValid = true;
                // The returned lines are then the reply to the password, not the reply to the
                // sign-off.
                response = hostFactory.SendTerminalCommand(TerminalCommands.UserPasswordCommand + password);
            }

            return response;
        }
        
        private void ShowSignOffResponse(string result)
        {
            // Trailing '+' characters are dropped and the SOM is appended if missing, so the
            // terminal ends at an input marker that GoToLastSOM can find.
            var response = result.TrimEnd('+');
            // append the SON/SOM - if one is not sent in response
            if (!response.EndsWith(CoreHelper.Instance.SOM))
            {
                response = response + Environment.NewLine + CoreHelper.Instance.SOM;
            }
            UIHelper.Instance.CurrentTEControl.TerminalRTB.AppendText(response);
            UIHelper.Instance.GoToLastSOM(UIHelper.Instance.CurrentTEControl);
        }

        #endregion

        #region Events
        /// <summary>
        /// Handles the process of validation of SOF, and provides the results after
        /// doing SOF.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            // With no connection the click does nothing and the dialog stays open.
            if (this.Connection == null)
            {
                return;
            }

            this.SignOff = this.SOF.Text.Trim();
            bool validatedForm = this.ValidateFormValues(
                                                    this.SignOff,
                                                    this.PASSWORD.Password.Trim());

            if (!validatedForm)
            {
                return;
            }

            this.ProcessSignOff();

            // Success rests only on the host having asked for the password; the password reply is
            // written to the terminal as it came.
            if (this.IsUserIdValid)
            {
                this.Result = SignOffResult.SignOffSucceeded;
                this.ShowSignOffResponse(this.ResponseText);
            }
            else if (!string.IsNullOrEmpty(this.ResponseText))
            {
                // A rejected id with reply text keeps the dialog open for a retry; with no text at
                // all it falls through and closes with Result still cancelled.
                this.Result = SignOffResult.SignOffFailed;
                this.ShowSignOffErrorMessage(string.Empty);

                this.SOF.Focus();
                return;

            }
            if (this.IsSignoffSuccessful)
            {
                CoreHelper.Instance.RaiseOnUserSignedOff(UIHelper.Instance.CurrentTEControl);
            }
            // Closing is routed through the Close command with this control as target.
            ApplicationCommands.Close.Execute(null, this);
        }
        #endregion
    }
}
