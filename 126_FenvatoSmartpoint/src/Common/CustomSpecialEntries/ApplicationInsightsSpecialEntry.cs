/*
 * Flips one of two flags on Settings.Default, or reports them, according to the switch value fixed
 * at construction, then prints the resulting text in the current terminal. Execute always returns
 * true, so every value counts as handled.
 */
using System.Text;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    /// <summary>
    /// Custom Special Entries to Turn On/Off Application Insights and Cryptic Logging
    /// </summary>
    internal class ApplicationInsightsSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Each value selects one branch of Execute: four set a flag to a fixed value and one only
        /// reads both flags.
        /// </summary>
        internal enum SwitchApplicationInsights
        {
            CrypticEntryLoggingOn,
            CrypticEntryLoggingOff,
            ApplicationInsightOn,
            ApplicationInsightOff,
            ApplicationInsightsStatus
        }

        private SwitchApplicationInsights _switchApplicationInsights;

        public ApplicationInsightsSpecialEntry(SwitchApplicationInsights switchApplicationInsights)
        {
            _switchApplicationInsights = switchApplicationInsights;
        }

        /// <summary>
        /// Turn on/off Application Insights based on the Command string #APPLICATIONINSIGHTSON & #APPLICATIONINSIGHTSOFF
        /// Turn on/off CRYPTICLOGGINGON & CRYPTICLOGGINGOFF
        /// </summary>
        /// <returns>always true</returns>
        public bool Execute()
        {
            var sb = new StringBuilder();
            // The set cases use Append, so their message is a single line with no trailing line
            // break.
            switch (_switchApplicationInsights)
            {
                case SwitchApplicationInsights.ApplicationInsightOn:
                    Settings.Default.EnableApplicationInsights = true;
                    sb.Append("Application Insight is On");
                    break;
                case SwitchApplicationInsights.ApplicationInsightOff:
                    Settings.Default.EnableApplicationInsights = false;
                    sb.Append("Application Insight is Off");
                    break;
                case SwitchApplicationInsights.CrypticEntryLoggingOn:
                    Settings.Default.EnableCrypticEntriesLogging = true;
                    sb.Append("Cryptic Logging is On");
                    break;
                case SwitchApplicationInsights.CrypticEntryLoggingOff:
                    Settings.Default.EnableCrypticEntriesLogging = false;
                    sb.Append("Cryptic Logging is Off");
                    break;
                // Cryptic logging state is reported only when insights are on; with insights off
                // the output is the single line "Application Insight is Off" whatever
                // EnableCrypticEntriesLogging holds. For example, both flags true gives two lines,
                // each ending in a line break.
                case SwitchApplicationInsights.ApplicationInsightsStatus:
                    if (Settings.Default.EnableApplicationInsights)
                    {
                        sb.AppendLine("Application Insight is On");
                        if (Settings.Default.EnableCrypticEntriesLogging)
                            sb.AppendLine("Cryptic Logging is On");
                        else
                            sb.AppendLine("Cryptic Logging is Off");
                    }
                    else
                    {
                        sb.Append("Application Insight is Off");
                    }
                    break;
            }

            // The message always goes to the terminal UIHelper currently marks as active, not to a
            // terminal passed in.
            UIHelper.Instance.ShowMessageInTerminal(sb.ToString(), UIHelper.Instance.CurrentTEControl);
            return true;
        }
    }
}
