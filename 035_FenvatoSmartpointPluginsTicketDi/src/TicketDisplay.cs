/*
 * Hooks the host's terminal responses and replaces ticket displays and ticket history lists with
 * this plugin's interactive screens. It also serves the "GetTicketCommand" plugin command, which
 * the clickable items and the back link use to run a ticket command and get a ready span back.
 * Every path collects a multi-page response through GetTerminalLines. That method keeps sending MD
 * while a page holds the continuation marker and uses GetIndex to skip lines repeated at the top
 * of each new page. Terminal calls go through the communication factory of the current terminal
 * control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Plugins.TicketDisplay
{
    [SmartPointPlugin(
        Developer = "John Example", 
        Company = "Example Systems", 
        Description = "Ticket Display", 
        Version = "1.0", 
        Build = "1")]
    public class TicketDisplay : HostPlugin
    {
        public override void Execute()
        {
            // Execute only subscribes; all work happens when a terminal response arrives.
            App.HostContainer.TerminalCommunication.TerminalResponse += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalResponse);
        }

        private void TerminalCommunication_TerminalResponse(object sender, Fenvato.Smartpoint.Common.TerminalEventArgs e)
        {
            // A response whose first line starts with TKT is a single ticket. The back link is
            // offered only when the entry itself started with *TE.
            if (e.TerminalResponse != null && e.TerminalResponse.Count > 0 && e.TerminalResponse[0].StartsWith("TKT"))
            {
                e.Handled = true;
                Collection<string> allTerminalLines = TicketDisplay.GetTerminalLines(e.TerminalResponse);
                bool showLink = e.TerminalEntry.StartsWith("*TE");
                TicketDisplayScreen tds = new TicketDisplayScreen(allTerminalLines, showLink);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, tds, true);
            }
            else if (e.TerminalEntry.ToUpper().StartsWith("*HTE"))
            {
                e.Handled = true;
                Collection<string> allTerminalLines = TicketDisplay.GetTerminalLines(e.TerminalResponse);
                ElectronicTicketListScreen eltls = new ElectronicTicketListScreen(allTerminalLines);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, eltls, true);
            }
        }

        public static Collection<string> GetHteResponse()
        {
            CommunicationFactory cf = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            ReadOnlyCollection<string> firstTerminalOuput = cf.SendTerminalCommand("*HTE");
            Collection<string> allTerminalLines = TicketDisplay.GetTerminalLines(firstTerminalOuput);
            return allTerminalLines;
        }

        [PluginInvokedMethod(Command = "GetTicketCommand")]
        public Dictionary<string, object> GetTicketCommand(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> ResultParameters = new Dictionary<string, object>();

            // The command is uppercased before sending, so the prefix checks below need not handle
            // lower case.
            string command = ((string)parameters["Command"]).ToUpper();
            CommunicationFactory cf = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            ReadOnlyCollection<string> firstTerminalOuput = cf.SendTerminalCommand(command);
            Collection<string> allTerminalLines = TicketDisplay.GetTerminalLines(firstTerminalOuput);

            if (command.StartsWith("*HTE"))
            {
                // An *HTE reply that is a single ticket is shown as a ticket display without a
                // back link; any other reply is shown as a list.
                if (allTerminalLines != null && allTerminalLines.Count > 0 && allTerminalLines[0].StartsWith("TKT"))
                {
                    TicketDisplayScreen tds = new TicketDisplayScreen(allTerminalLines, false);
                    ResultParameters["Span"] = tds.SpanConten;
                }
                else
                {
                    ElectronicTicketListScreen eltls = new ElectronicTicketListScreen(allTerminalLines);
                    ResultParameters["Span"] = eltls.TicketListLinesSpan;
                }
            }
            else if (command.StartsWith("*TE"))
            {
                // *TE results keep the back link that leads to the list.
                TicketDisplayScreen tds = new TicketDisplayScreen(allTerminalLines, true);
                ResultParameters["Span"] = tds.SpanConten;
            }

            // A command starting with neither prefix gets an empty dictionary, with no "Span"
            // entry.
            return ResultParameters;
        }

        public static Collection<string> GetTerminalLines(ReadOnlyCollection<string> firstTerminalOuput)
        {
            CommunicationFactory cf = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

            Collection<string> allTerminalLines = new Collection<string>();
            ReadOnlyCollection<string> currentTerminalOutput = firstTerminalOuput;
            int newFirstLineIndex = 0;

            // Walks the current page line by line. The continuation marker is never copied; it
            // triggers MD for the next page, and the loop ends once a page is read to its end
            // without one.
            while (currentTerminalOutput.Count > newFirstLineIndex)
            {
                if (currentTerminalOutput[newFirstLineIndex] == ")>")
                {
                    currentTerminalOutput = cf.SendTerminalCommand("MD");
                    // Resumes after the lines the new page repeats from those already collected.
                    newFirstLineIndex = TicketDisplay.GetIndex(allTerminalLines, currentTerminalOutput);
                }
                else
                {
                    allTerminalLines.Add(currentTerminalOutput[newFirstLineIndex]);
                    newFirstLineIndex++;
                }
            }

            return allTerminalLines;
        }

        /// <summary>
        /// Method used to find the index of the first line of the next page
        /// that was not already collected.
        /// Assumptions: 
        ///     Each display command, when a cryptic entry is entered,
        ///     will always return the same number of lines if the response goes to
        ///     the next page. The response may goes in more than one page.
        /// </summary>
        public static int GetIndex(Collection<string> terminalLines, ReadOnlyCollection<string> currentTerminalOutput)
        {
            // Walks the collected lines once, advancing through the new page only while its lines
            // appear in order among them; the number matched is the index to resume from. For
            // example, collected A,B,C,D and a new page A,B,E,F match A and B, so 2 is returned
            // and reading resumes at E. A page whose first line was never collected gives 0.
            int newIndex = 0;
            for (int currentLineIndex = 0; currentLineIndex < terminalLines.Count && newIndex < currentTerminalOutput.Count; currentLineIndex++)
            {
                if (terminalLines[currentLineIndex] == currentTerminalOutput[newIndex])
                {
                    newIndex++;
                }
            }

            return newIndex;
        }
    }
}
