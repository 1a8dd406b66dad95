/*
 * Keeps static state for the plugin: the account code picked from a fare command and whether the
 * current terminal connection is Apollo. PrivateFareAccountCode only reflects an entry after
 * PopulateAccountCode has run on it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    public static class GeneralHelper
    {
        public static string PrivateFareAccountCode { get; set; }

        /// <summary>
        /// Holds the last known answer, so with no terminal control or connection the getter
        /// returns the previous value, false until one is seen.
        /// </summary>
        private static bool isApolloCurrentConnection = false;

        public static bool IsApolloCurrentConnection
        {
            get
            {
                if (UIHelper.Instance.CurrentTEControl != null &&
                    UIHelper.Instance.CurrentTEControl.Connection != null)
                {
                    isApolloCurrentConnection = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo;
                }
                return isApolloCurrentConnection;
            }
        }

        private static List<string> SpecialCharacters { get { return new List<string> { "/", "\\", "@", ".", ":", "-", "+" };} }
      
        /// <summary>
        /// Populate PCC Account Code
        /// </summary>
        /// <param name="lastEntry"></param>
        public static void PopulateAccountCode(string lastEntry)
        {
            PrivateFareAccountCode = PickAccountCode(lastEntry);
        }

        /// <summary>
        /// Gets account code from options added in command
        /// </summary>
        /// <param name="fullCommand">complete command inserted in FS/FQ</param>
        /// <returns></returns>
        private static string PickAccountCode(string fullCommand)
        {
            // The greedy .* makes the last hyphen, followed by an optional colon and 2 to 20
            // letters or digits, win. The lookahead rejects a code that runs straight into more
            // letters. FS-:acme01 yields ACME01.
            var regex1 = new Regex(@"^FS.*/{0,1}-(:){0,1}([a-z0-9]{2,20})(?![a-z])", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var match = regex1.Match(fullCommand);
            if (match.Success)
            {
                return match.Groups[2].ToString().ToUpper();
            }

            // Tried only when the FS pattern fails. The alternation adds groups, so the code sits
            // in group 5; other entries give an empty string.
            var regex2 = new Regex(@"^((FQ)|(T:\$B)).*/{0,1}-(:){0,1}([a-z0-9]{2,20})(?![a-z])", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            match = regex2.Match(fullCommand);
            if (match.Success)
            {
                return match.Groups[5].ToString().ToUpper();
            }
            return string.Empty;
        }

    }
}
