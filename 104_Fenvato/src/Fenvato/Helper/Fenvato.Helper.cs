using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Security.Cryptography;

namespace Fenvato.Helper
{
    /// <summary>
    /// This class has generic routines that are used across the application for showing messages and prompts to the user.
    /// It cannot be instantiated; all members are static.
    /// </summary>
    public sealed class UIHelper
    {
        private UIHelper() { }

        /// <summary>
        /// Determines the correct display options for a message box
        /// </summary>
        /// <returns></returns>
        private static MessageBoxOptions Options()
        {
            // Right align the message box if the culture is different.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                return MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            else
                return new MessageBoxOptions();
        }

        #region Message Routines

        /// <summary>
        /// Show a message to the user within a dialog. The message details unexpected or special messages 
        /// that are important to an end user and typically accompany an error
        /// </summary>
        public static void ShowMessage(string message, MessageBoxIcon icon)
        {
            // The caption is always the product name, so every dialog in the application carries
            // the same title.
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, Options());
        }

        /// <summary>
        /// Show a message to the user within a dialog. The message details unexpected or special messages 
        /// that are important to an end user and typically accompany an error
        /// </summary>
        public static void ShowMessage(string message)
        {
            // Asterisk shows the information icon.
            ShowMessage(message, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// This will show a modal, confirmation prompt containing details about an action that the user is asked to confirm.
        /// The prompt asks the end-user to confirm the action. The default button is the second one, or the third one
        /// when the prompt has three buttons.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="icon"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowPrompt(string message, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2; // default to No

            // For yes no cancels or abort retries ignores
            // The default command button will be the third one in the group
            if ((buttons == MessageBoxButtons.YesNoCancel) || (buttons == MessageBoxButtons.AbortRetryIgnore))
                defaultButton = MessageBoxDefaultButton.Button3;
            
            // With the default button chosen above, pressing Enter gives the negative or
            // cancelling answer rather than confirming.
            DialogResult dr = MessageBox.Show(message, Application.ProductName, buttons, icon, defaultButton, Options());
            return dr;   
        }

        #endregion
    }

    /// <summary>
    /// This class has methods to protect and unprotect text for the current user.
    /// </summary>
    public sealed class DataSecurity
    {
        private DataSecurity()
        {

        }

        /// <summary>
        /// Protect and Unprotect must be given the same bytes. Changing them makes all previously
        /// stored text unreadable, and UnprotectText then returns an empty string.
        /// </summary>
        private static byte[] entropyArray = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// Returns an empty string when the input is not valid Base64 or cannot be decrypted by the
        /// current Windows user, such as text protected under another account. A null input is not
        /// caught and throws ArgumentNullException.
        /// </summary>
        public static string UnprotectText(string protectedText)
        {
            try
            {
                byte[] protectedBytes = Convert.FromBase64String(protectedText);
                byte[] textBytes = ProtectedData.Unprotect(protectedBytes, entropyArray, DataProtectionScope.CurrentUser);
                // This must use the same encoding as ProtectText (UTF-16), or the text comes back
                // garbled.
                return Encoding.Unicode.GetString(textBytes);
            }
            catch (FormatException)
            {
                return string.Empty;
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Only the same Windows user account can read the result back. It is Base64 so that it can
        /// be stored as plain text.
        /// </summary>
        public static string ProtectText(string inputText)
        {
            byte[] textBytes = Encoding.Unicode.GetBytes(inputText);
            byte[] protectedBytes = ProtectedData.Protect(textBytes, entropyArray, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(protectedBytes);
        }
    }
}
