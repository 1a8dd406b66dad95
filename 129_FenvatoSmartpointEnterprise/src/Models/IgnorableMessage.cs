/*
 * An agent alert message that removes itself once the terminal acknowledges it. When an I, E or ET
 * entry gets a response line starting with IGNORED, IGND or OK, it leaves the alert list and stops
 * listening. The alert panel is hidden if no messages remain.
 */
namespace Fenvato.Smartpoint.Enterprise.Models
{
    using System.Linq;
    using System.Text.RegularExpressions;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Helpers.AgentAlerts;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;

    /// <summary>
    /// Ignorable Message
    /// </summary>
    public class IgnorableMessage : AgentAlertMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IgnorableMessage" /> class.
        /// </summary>
        public IgnorableMessage()
        {
            // The event holds a reference to this message until the handler unsubscribes.
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreResponse += this.OnTerminalPreResponse;
        }

        /// <summary>
        /// Called when [terminal response].
        /// </summary>
        private void OnTerminalPreResponse(object sender, Common.TerminalEventArgs e)
        {
            // The anchored pattern matches only the whole entry, so IR or ET1 are ignored.
            if (Regex.IsMatch(e.TerminalEntry, @"^(I|E|ET)$"))
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogInformation(string.Format("Entry {0} catched.", e.TerminalEntry));
                // One acknowledging response line is enough. Otherwise the message stays and keeps
                // waiting for later entries.
                if (e.TerminalResponse.Any(r => r.StartsWith("IGNORED") || r.StartsWith("IGND") || r.StartsWith("OK")))
                {
                    AgentAlertsHelper.Instance.DeleteMessageFromList(this);
                    CoreHelper.Instance.TerminalCommunication.OnTerminalPreResponse -= this.OnTerminalPreResponse;
                    if (!AgentAlertsHelper.Instance.HasMessages())
                    {
                        CommonHelper.Instance.HideAgentAlertPanel(UIHelper.Instance.CurrentSmartTerminalWindow);
                    }
                }
            }
        }
    }
}
