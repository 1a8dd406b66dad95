using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for TerminalCommand dimentions
    /// </summary>
    public class TerminalCommandDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets TerminalEntry
        /// </summary>
        public string TerminalEntry { get; set; }

        /// <summary>
        /// Gets or sets PrepopulatedCommand
        /// </summary>
        public bool PrepopulatedCommand { get; set; }
    }
}
