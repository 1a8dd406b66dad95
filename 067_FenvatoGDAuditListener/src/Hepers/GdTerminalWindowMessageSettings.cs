namespace Fenvato.GDAudit.Listener.Hepers
{
    /// <summary>
    /// What to show on a terminal window and how.
    /// </summary>
    public class GdTerminalWindowMessageSettings
    {
        /// <summary>The text; "\r" separates its lines.</summary>
        public string Entry { get; set; }

        /// <summary>The window to show it on; null for the window shown to the agent.</summary>
        public int? WindowId { get; set; }

        /// <summary>Starts the text with the "&gt;" prompt.</summary>
        public bool AngleBracketAtTheStart { get; set; }

        /// <summary>Ends the text with a new "&gt;" prompt line.</summary>
        public bool AngleBracketAtTheEnd { get; set; }

        public bool ClearWindowBeforeShow { get; set; }

        /// <summary>Brings the window to the front before showing the text.</summary>
        public bool ActivateWindow { get; set; }
    }
}
