/*
 * Carries one terminal exchange to event handlers: the entry text, the response as read-only
 * lines, the TEControl and Connection involved, a sender object and a Handled flag, all of which
 * can be set freely.
 */
using System;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Common
{
    public class TerminalEventArgs : EventArgs
    {
        public TerminalEventArgs()
        {
        }

        public ReadOnlyCollection<string> TerminalResponse { get; set; }
        public bool Handled { get; set; }
        public string TerminalEntry { get; set; }
        public object Sender { get; set; }

        private TEControl teControl;
        public TEControl TEControl
        {
            get { return teControl; }
            set { teControl = value; }
        }

        public Connection Connection { get; set; }
    }
}
