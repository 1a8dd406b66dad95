 /*
  * Turns the lines of a ticket history response into a paragraph. Each well-formed ticket entry
  * becomes a clickable ElectronicTicketItem, and every other line becomes plain text. The
  * constructor parses all lines at once, so the screen is complete when it is returned.
  */
 using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Common;
using System.Collections.Generic;
using Fenvato.Smartpoint.Helpers;
using System;

namespace Fenvato.Smartpoint.Plugins.TicketDisplay
{
    /// <summary>
    /// The class used to display an Electronic Ticket List
    /// </summary>
    /// <remarks>Version: 1.0</remarks>
    public partial class ElectronicTicketListScreen : SmartParagraph
    {
        public Collection<string> TerminalResponse
        {
            get;
            set;
        }

        public ElectronicTicketListScreen(Collection<string> allTerminalLines)
        {
            InitializeComponent();
            this.TerminalResponse = allTerminalLines;
            this.LoadTerminalResponse();
        }

        private void LoadTerminalResponse()
        {

            // Lines of three characters or fewer are dropped entirely, since the four-character
            // prefix cannot be taken from them.
            foreach (string line in this.TerminalResponse)
            {
                if (line.Length > 3)
                {

                    string firstPart = line.Substring(0, 4);
                    switch (firstPart)
                    {
                        case ">*TE":
                            this.AddTicketLine(line);
                            break;
                        default:
                            this.AddLine(line);
                            break;
                    }
                }
            } 
        }

        private void AddTicketLine(string line)
        {
            // Group 1 is the command with its middle dot, group 2 a name of up to 30 letters or
            // slashes, group 3 a 13-digit number, and group 4 an optional dash with three digits.
            // Trailing whitespace is allowed.
            string pattern = @"^>(\*TE[0-9]{3}·)\s+([a-zA-Z/]{1,30})\s+([0-9]{13})(-[0-9]{3})?\s*$";
            Regex re = new Regex(pattern);
            Match m = re.Match(line);
            if (m.Success)
            {
                string ticket = m.Groups[3].Captures[0].Value;
                // The optional suffix is appended, so 1234567890123 with -456 becomes
                // 1234567890123-456.
                if (m.Groups[4].Success && !string.IsNullOrEmpty(m.Groups[4].Captures[0].Value))
                {
                    ticket += m.Groups[4].Captures[0].Value;
                }

                ElectronicTicketItem electronicTicket = new ElectronicTicketItem(m.Groups[1].Captures[0].Value, m.Groups[2].Captures[0].Value, ticket);
                this.TicketListLinesSpan.Inlines.Add(electronicTicket);
                this.TicketListLinesSpan.Inlines.Add(new LineBreak());
            }
            else
            {
                // A >*TE line in any other shape still appears, as plain text.
                this.AddLine(line);
            }

        }


        private void AddLine(string line)
        {
            // Each plain line is followed by a LineBreak, so every terminal line stays on its own
            // row.
            SmartRun screenRun = new SmartRun();
            screenRun.BoundText = line;
            this.TicketListLinesSpan.Inlines.Add(screenRun);
            this.TicketListLinesSpan.Inlines.Add(new LineBreak());
            
        }
    }
}
