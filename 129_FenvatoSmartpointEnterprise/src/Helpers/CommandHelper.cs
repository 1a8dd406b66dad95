namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    using System.Collections.ObjectModel;
    using System.Linq;

    using Fenvato.Smartpoint.Enterprise.Properties;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;

    /// <summary>
    /// Sends host entries for the enterprise helpers on the current terminal's connection, without
    /// showing them on its screen, and gives the host's answer.
    /// </summary>
    public class CommandHelper
    {
        private static readonly CommandHelper CommandHelperInstance = new CommandHelper();

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static CommandHelper Instance => CommandHelperInstance;

        /// <summary>
        /// Whether the latest search was a rail search entry: the enterprise plug-in keeps that
        /// entry in the general storage until the next fare search.
        /// </summary>
        /// <param name="railCommand">Set to the stored rail search entry (empty when there is none).</param>
        /// <returns>True when a rail search entry is stored.</returns>
        public bool IsRailSearchCommandExecuted(ref string railCommand)
        {
            railCommand = CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.RAIL_SEARCH_COMMAND_EXECUTED) as string ?? string.Empty;
            return !string.IsNullOrEmpty(railCommand);
        }

        /// <summary>
        /// Sends <paramref name="command"/> to the host of the current terminal.
        /// </summary>
        /// <param name="command">The host entry.</param>
        /// <param name="addToHistory">Whether the entry is kept in the terminal's command history.</param>
        /// <param name="readAllPages">Whether every page of the answer is read (moving down while the host shows its "more" prompt).</param>
        /// <param name="removeDuplicateLines">Whether lines repeated across pages are dropped (with <paramref name="readAllPages"/>).</param>
        /// <param name="trimLines">Whether each answer line is trimmed.</param>
        /// <returns>The lines of the host's answer.</returns>
        public ReadOnlyCollection<string> SendCommand(string command, bool addToHistory, bool readAllPages, bool removeDuplicateLines = true, bool trimLines = false)
        {
            var terminal = UIHelper.Instance.CurrentTEControl;
            var connection = terminal.Connection;
            if (addToHistory)
            {
                terminal.AddToCommandHistory(command, false);
            }

            var moreIndicator = connection.ConnectionType.Gds == Gds.Apollo ? ")>" : string.Empty;
            var lines = readAllPages
                ? connection.CommunicationFactory.SendTerminalCommand(command, "MD", string.Empty, moreIndicator, connection.SessionID, removeDuplicateLines)
                : connection.SendEntry(command);

            return trimLines ? lines.Select(l => l.Trim()).ToList().AsReadOnly() : lines;
        }

        /// <summary>
        /// The entry as a remark can hold it: each "@" written "//" and each "+" written "$" (the
        /// refile of a fare reads them back so).
        /// </summary>
        public string ReplaceIncompatibleCharacters(string entry)
        {
            return entry.Replace("@", "//").Replace("+", "$");
        }
    }
}
