using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// A terminal entry about to be sent to the host.
    /// </summary>
    public class SendingTerminalCommandEventArgs : EventArgs
    {
        public SendingTerminalCommandEventArgs(string terminalEntry)
        {
            TerminalEntry = terminalEntry;
        }

        public string TerminalEntry { get; private set; }
    }

    /// <summary>
    /// A terminal entry and the lines the host answered.
    /// </summary>
    public class ReceivedTerminalResponseEventArgs : EventArgs
    {
        public ReceivedTerminalResponseEventArgs(string terminalEntry, ReadOnlyCollection<string> terminalResponse)
        {
            TerminalEntry = terminalEntry;
            TerminalResponse = terminalResponse;
        }

        public string TerminalEntry { get; private set; }

        public ReadOnlyCollection<string> TerminalResponse { get; private set; }
    }
}
