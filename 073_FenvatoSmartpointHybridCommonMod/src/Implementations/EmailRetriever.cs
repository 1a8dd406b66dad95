/*
 * Finds the signed-on agent's email by asking the terminal host and returns it as URL-safe Base64
 * text. Retrieve reads the sign-on identifier of the current session's active area, turns it into
 * a terminal command, sends it over the current terminal connection and scans the returned lines
 * for an email pattern, first as received and then with separators rewritten to "@". A found email
 * is encoded and kept in the email field, so later calls on the same object return it without
 * another terminal round trip. Failures while reading the user or sending the command are logged
 * and end in an empty result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.Plugins.HybridCommonModule.Interfaces;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
    public class EmailRetriever : IEmailRetriever
    {
        /// <summary>
        /// Matches a local part, "@", a domain with at least one dot and a final label of two or
        /// more letters; it is not anchored, so it finds an email inside longer text.
        /// </summary>
        private const string EmailRegex = @"[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}";
        private static readonly string[] EmptyEmails = new string[] { };
        private string email;
        private static IEmailRetriever instance = null;
        /// <summary>
        /// Created on first access and then reused, so every caller going through Instance shares
        /// one cached email.
        /// </summary>
        internal static IEmailRetriever Instance { get { if (instance == null) { instance = new EmailRetriever(); } return instance; } }
        private static readonly Func<string, string> NoTransform = input => input;

        public string ReplaceSpecialCharacters(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            var pattern = @"(//|\\\\|@)";
            var replacement = "@";
            return Regex.Replace(input, pattern, replacement);
        }

        public string Retrieve()
        {
            Tracing.LogInformation("Retrieving Email");

            // The cache holds the encoded value; an empty result is not cached, so the next call
            // asks the terminal again.
            if (!string.IsNullOrEmpty(email)) return email;

            var currentUser = TryCurrentUser();

            if (string.IsNullOrEmpty(currentUser))
            {
                Tracing.LogInformation("Current User is empty. Returning empty email");
                return string.Empty;
            }

            var command = CommandToFetchEmail(currentUser);

            var emailText = ExecuteTerminalCommand(command);

            email = GetAgentEmailFrom(emailText);

            if (!string.IsNullOrEmpty(email))
            {
                // Trace: "ab" gives the UTF-8 bytes 0x61 0x62, then the Base64 text "YWI=", and
                // Sanitize drops the padding to leave "YWI".
                email = Sanitize(Encode(email));
            }
            return email;
        }

        private static string Sanitize(string base64String)
        {
            // Swaps the two Base64 characters that clash with URLs and paths for "_" and "-" and
            // drops the "=" padding, which gives the URL-safe Base64 alphabet.
            base64String = base64String.Replace("/", "_");
            base64String = base64String.Replace("+", "-");
            base64String = base64String.Replace("=", string.Empty);
            return base64String;
        }

        private IReadOnlyCollection<string> ExecuteTerminalCommand(string command)
        {
            try
            {
                Tracing.LogInformation("Executing terminal command: " + command);
                return UIHelper.Instance.CurrentTEControl?.Connection?.CommunicationFactory?.SendTerminalCommand(command);
            }
            catch (Exception exception)
            {
                Tracing.LogError(exception, "An error occurred while trying to execute terminal command: " + command);
                // An empty collection lets the scan run and find no email, so the exception does
                // not reach Retrieve.
                return EmptyEmails;
            }
        }

        private string GetAgentEmailFrom(IReadOnlyCollection<string> textCollection)
        {
            // First attempt to find the email in the original response
            var email = TryGetEmail(textCollection, NoTransform);

            if (!string.IsNullOrEmpty(email))
            {
                Tracing.LogInformation("Email found : " + email);
                return email;
            }

            // If the first attempt fails, try replacing "//" with "@"
            Tracing.LogInformation("Email not found in the response. Trying to replace special characters and search again.");
            return TryGetEmail(textCollection, ReplaceSpecialCharacters);
        }

        private string TryGetEmail(IReadOnlyCollection<string> textCollection, Func<string, string> transformTextItem)
        {
            var regexObj = new Regex(EmailRegex);

            foreach (var text in textCollection)
            {
                // The first line whose transformed text contains a match wins, and later lines are
                // not checked.
                var match = regexObj.Match(transformTextItem(text));
                if (match.Success)
                {
                    Tracing.LogInformation("Email found: " + match.Value);
                    return match.Value;
                }
            }
            return string.Empty;
        }

        private string TryCurrentUser()
        {
            try
            {
                return CurrentUser();
            }
            catch (Exception exception)
            {
                Tracing.LogError(exception, "An error occurred while trying to get current user");
                return string.Empty;
            }
        }

        private string CurrentUser()
        {
            // Any missing link in this chain yields null, which Retrieve treats as no user.
            var currentUser = UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings?.CurrentSession?.ActiveArea?.SignOnIdentifier;
            Tracing.LogInformation("Current User: " + currentUser);
            return currentUser;
        }

        private static string CommandToFetchEmail(string currentUser)
        {
            var command = TerminalCommand.ToFetchEmailFor(currentUser);
            Tracing.LogInformation("Retrieving Email Terminal Command: " + command);
            return command;
        }

        private static string Encode(string value)
        {
            var valueBytes = Encoding.UTF8.GetBytes(value);
            return Convert.ToBase64String(valueBytes);
        }
    }
}
