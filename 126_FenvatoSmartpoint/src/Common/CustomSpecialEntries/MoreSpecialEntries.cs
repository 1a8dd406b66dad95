/*
 * Terminal entries the program answers itself, each an ISpecialEntry whose Execute builds a text
 * from program state (memory use, the list of '#' entry constants, the host work areas, the
 * settings, the command history) and shows it in a terminal through UIHelper. PillowSpecialEntry
 * is the exception: it rewrites its entry and sends it to the host. The handlers without
 * constructor arguments write to UIHelper.Instance.CurrentTEControl, while ShowHistorySpecialEntry
 * and PillowSpecialEntry use the terminal they were built with. Only PillowSpecialEntry can return
 * false, when nothing follows its prefix.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    /// <summary>
    /// Frees the memory the program no longer uses and shows how much it uses now.
    /// </summary>
    internal class ReleaseMemorySpecialEntry : ISpecialEntry
    {
        public bool Execute()
        {
            // The collection runs before the reading so the shown figure is the memory left after
            // releasing.
            CoreHelper.Instance.ForceGC();
            UIHelper.Instance.ShowMessageInTerminal(string.Format(CultureInfo.InvariantCulture, DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoMemory, CoreHelper.Instance.GetSmartpointUsedMemory()), UIHelper.Instance.CurrentTEControl);
            return true;
        }
    }

    /// <summary>
    /// Lists every special entry the terminal accepts (typed with '#'; not the opaque tokens).
    /// </summary>
    internal class ShowMenuItemsSpecialEntry : ISpecialEntry
    {
        public bool Execute()
        {
            var text = new StringBuilder();
            text.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHeader);
            // Only public static constants named SPECIAL_ENTRY_ are read, and each must be a
            // string or the cast throws. Values not starting with '#' are dropped, so adding a '#'
            // constant lists it here with no other change. The ordinal sort keeps the order the
            // same in every culture.
            foreach (string entry in typeof(NonLocalizableResources).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.IsLiteral && f.Name.StartsWith("SPECIAL_ENTRY_", StringComparison.Ordinal))
                .Select(f => (string)f.GetRawConstantValue())
                .Where(v => v.StartsWith("#", StringComparison.Ordinal))
                .OrderBy(v => v, StringComparer.Ordinal))
            {
                text.AppendLine(entry);
            }

            text.Append(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryFooter);
            UIHelper.Instance.ShowMessageInTerminal(text.ToString(), UIHelper.Instance.CurrentTEControl);
            return true;
        }
    }

    /// <summary>
    /// Shows the host session of the current terminal: each work area with its city, the PCC it
    /// emulates and the name of its PNR; the active area is marked.
    /// </summary>
    internal class SessionSpecialEntry : ISpecialEntry
    {
        public bool Execute()
        {
            TEControl terminal = UIHelper.Instance.CurrentTEControl;
            // A missing terminal or connection counts as no session, so the no-value text is shown
            // instead of an exception.
            SessionInformation session = terminal != null && terminal.Connection != null ? terminal.Connection.HostUserSettings.CurrentSession : null;
            var text = new StringBuilder();
            if (session == null || session.Areas == null)
            {
                text.Append(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryNoValue);
            }
            else
            {
                foreach (SessionAreaInformation area in session.Areas)
                {
                    // The first column is '*' for the area equal to ActiveArea and a space for the
                    // others, which keeps the names aligned.
                    text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} {2} {3} {4}",
                        area == session.ActiveArea ? "*" : " ", area.Name, area.CityCode, area.AgentPcc, area.PnrFirstPassengerName));
                }
            }

            // Drops the line break the last AppendLine left.
            UIHelper.Instance.ShowMessageInTerminal(text.ToString().TrimEnd(), terminal);
            return true;
        }
    }

    /// <summary>
    /// Shows the program's settings: those changed from their defaults, or all of them when
    /// detailed.
    /// </summary>
    internal class ConfigSpecialEntry : ISpecialEntry
    {
        private readonly bool detailed;

        public ConfigSpecialEntry(bool detailed)
        {
            this.detailed = detailed;
        }

        public bool Execute()
        {
            var text = new StringBuilder();
            foreach (SettingsProperty property in Settings.Default.Properties.Cast<SettingsProperty>().OrderBy(p => p.Name, StringComparer.Ordinal))
            {
                object value = Settings.Default[property.Name];
                string shown = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
                // The comparison is textual: when DefaultValue is not a string, the cast gives
                // null and the setting is listed even in the short view.
                if (this.detailed || !string.Equals(shown, property.DefaultValue as string, StringComparison.Ordinal))
                {
                    text.AppendLine(property.Name + ": " + shown);
                }
            }

            UIHelper.Instance.ShowMessageInTerminal(text.ToString().TrimEnd(), UIHelper.Instance.CurrentTEControl);
            return true;
        }
    }

    /// <summary>
    /// Shows the entries of the command history, newest last.
    /// </summary>
    internal class ShowHistorySpecialEntry : ISpecialEntry
    {
        private readonly TEControl terminal;

        public ShowHistorySpecialEntry(TEControl terminal)
        {
            this.terminal = terminal;
        }

        public bool Execute()
        {
            // The history is static on TEControl, so every terminal shows the same list. Only the
            // first numberOfUsedCommands slots are read and empty ones skipped; a count past the
            // array's end just stops at its end.
            var history = TEControl.usedCommands.Take(TEControl.numberOfUsedCommands).Where(c => !string.IsNullOrEmpty(c));
            UIHelper.Instance.ShowMessageInTerminal(string.Join(Environment.NewLine, history), this.terminal);
            return true;
        }
    }

    /// <summary>
    /// "#PILLOW entry": sends the entry to the host with each '@' written as the host's pillow
    /// character '¤'.
    /// </summary>
    internal class PillowSpecialEntry : ISpecialEntry
    {
        private readonly string format;
        private readonly TEControl terminal;

        public PillowSpecialEntry(string format, TEControl terminal)
        {
            this.format = format;
            this.terminal = terminal;
        }

        public bool Execute()
        {
            // Cuts the prefix by the constant's length, so the format must begin with it. For a
            // 7-character prefix, "#PILLOW N1@X " becomes "N1@X" and is sent as "N1¤X".
            string entry = this.format.Substring(NonLocalizableResources.SPECIAL_ENTRY_PILLOW.Length).Trim();
            if (entry.Length == 0)
            {
                // A bare prefix with nothing to send is reported as not handled.
                return false;
            }

            CoreHelper.Instance.SendHostCommand(entry.Replace('@', '¤'), this.terminal, true);
            return true;
        }
    }
}
