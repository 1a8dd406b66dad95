using System.Collections.Generic;

namespace Fenvato.Smartpoint.Plugins.FareQuoteDisplay.ViewModel
{
    /// <summary>
    /// The branded-fare screen of a fare quote: the lines of the host's reply and the entry that
    /// asked for them.
    /// </summary>
    public class FareQuoteBrandedFareScreenViewModel
    {
        public FareQuoteBrandedFareScreenViewModel(List<string> terminalLines, string terminalCommand)
        {
            this.TerminalLines = terminalLines;
            this.TerminalCommand = terminalCommand;
        }

        public List<string> TerminalLines { get; private set; }

        public string TerminalCommand { get; private set; }
    }
}
