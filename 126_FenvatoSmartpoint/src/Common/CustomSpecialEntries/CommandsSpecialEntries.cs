/*
 * Lists the command history in the terminal this entry was created for, falling back to a fixed
 * message when no history is registered for that terminal.
 */
using System.Globalization;
using System.Text;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    /// <summary>
    /// Logging Sent Terminal Commands
    /// </summary>
    internal class CommandsSpecialEntries : ISpecialEntry
    {
        private TEControl teControl;

        public CommandsSpecialEntries(TEControl teControl)
        {
            this.teControl = teControl;
        }

        /// <summary>
        /// Logs all commands sent in current cryptic session
        /// </summary>
        /// <returns>return's true</returns>
        public bool Execute()
        {
            // TE Control Detail
            StringBuilder info = new StringBuilder();

            // Generation Smartpoint Info
            if (CoreHelper.Instance.HistoryCommandsIndex != null)
            {
                // The per-terminal dictionary only gates the output; the counts and the command
                // list below are read from static TEControl members.
                if (CoreHelper.Instance.HistoryCommandsIndex.ContainsKey(this.teControl))
                {
                    info.AppendLine();
                    info.Append("Commands History: ");
                    info.AppendLine("Number Of Used Commands: " + TEControl.NumberOfUsedCommands.ToString(CultureInfo.InvariantCulture));
                    info.AppendLine("Current Command Index: " + TEControl.UserCommandIndex.ToString(CultureInfo.InvariantCulture));

                    // Entries are numbered from zero in list order, for example " 0 -> first" then
                    // " 1 -> second".
                    int i = 0;
                    foreach (string entry in TEControl.UsedCommands)
                    {
                        info.AppendLine(" " + i.ToString() + " -> " + entry);
                        i++;
                    }
                }
            }

            // The builder is empty only when the history block was skipped, because that block
            // always appends at least the header lines.
            if (string.IsNullOrEmpty(info.ToString())) 
            {
                info.Append("No commands sent in current session");
            }

            // Show Message In Terminal
            UIHelper.Instance.ShowMessageInTerminal(info.ToString(), this.teControl);

            // Returns true in both cases, so the entry always counts as handled.
            return true;
        }
    }
}
