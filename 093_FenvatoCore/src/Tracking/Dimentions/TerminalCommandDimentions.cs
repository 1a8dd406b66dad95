/*
 * Holds the masked terminal entry and the prepopulated-command flag for a terminal-command event.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class TerminalCommandDimentions : ICustomDimentions
    {
        public string TerminalEntry { get; set; }
        public bool PrepopulatedCommand { get; set; }
   }
}
