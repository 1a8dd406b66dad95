namespace Fenvato.Controls.Events
{
    public class TerminalCommandFromMapSearchEvent : IControlEvent
    {
        /// <summary>
        /// Stored as given, so the caller must build the full command text.
        /// </summary>
        public TerminalCommandFromMapSearchEvent(string command)
        {
            Command = command;
        }

        /// <summary>
        /// Gets the command (the string entered for search)
        /// example Entered: Crown, Command: /LOC/Crown
        /// </summary>
        public string Command { get; }
    }
}
