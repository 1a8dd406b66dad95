/*
 * Keeps a hold-seat vendor list in Settings.Default.HoldSeatVendors, stored dash-separated and
 * shown comma-separated. An exact "#HOLDSEATVENDOREUR" clears it, an exact "#HOLDSEATVENDORS"
 * shows it, and any other text is parsed for a new list. A message is built only for a recognized
 * entry, and only then are settings saved and the message printed.
 */
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class HoldSeatSpecialEntry : ISpecialEntry
    {
        private readonly string commandString = string.Empty;
        
        public HoldSeatSpecialEntry(string commandString)
        {
            this.commandString = commandString;
        }

        public bool Execute()
        {
            string message = string.Empty;
            // Both exact checks ignore case, so "#holdseatvendors" also only shows the list.
            if (commandString.Equals("#HOLDSEATVENDOREUR", System.StringComparison.InvariantCultureIgnoreCase))
            {
                Settings.Default.HoldSeatVendors = string.Empty;
                message = "Current hold seat vendors list has been cleared!";
            }
            else if (commandString.Equals("#HOLDSEATVENDORS", System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (string.IsNullOrEmpty(Settings.Default.HoldSeatVendors))
                {
                    message = "There's no current hold seat vendors list!";
                }
                else
                {
                    message = string.Format("Current hold seat vendors list is {0}", Settings.Default.HoldSeatVendors.Replace('-', ','));
                }
            }
            else
            {
                // Vendor codes are two characters from a-z and digits and dashes, joined by
                // whitespace or by dashes, for example "#HOLDSEATVENDORS ab-cd". Lowercase input
                // is stored uppercased.
                string search = @"^\#(HOLDSEATVENDORS|HOLDSEATVEND)\s+(?<limit>[a-z0-9-]{2}(|\s+|\-[a-z0-9-]{2})*)";
                // The regex is anchored at the start only, so trailing text the limit group cannot
                // take is ignored rather than rejected.
                Regex regEx = new Regex(search, RegexOptions.IgnoreCase);
                Match match = regEx.Match(commandString);
                if (match.Success)
                {
                    if (match.Groups["limit"] != null && match.Groups["limit"].Captures.Count > 0)
                    {
                        // For example "#holdseatvend xy" stores "XY" as the new list.
                        Settings.Default.HoldSeatVendors = match.Groups["limit"].Captures[0].Value.ToUpper();
                        message = string.Format("Current hold seat vendors list has been updated. Now the list is {0}", Settings.Default.HoldSeatVendors.Replace('-',','));
                    }
                    else
                    {
                        message = "The vendor list can't be empty. Please use #HOLDSEATVENDOREUR to clear the current list";
                    }
                }
            }

            // we only show the message if we had a successful entry in the terminal
            if (string.IsNullOrEmpty(message))
            {
                // No branch matched means the text was not a hold-seat entry; returning false
                // leaves it unhandled, with settings neither changed nor saved.
                return false;
            }
            else
            {
                //we save
                Settings.Default.Save();
                // Save runs for every recognized entry, including the read-only show branch.
                UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl);
                return true;
            }
        }
    }
}
