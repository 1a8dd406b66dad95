using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.FareQuoteDisplay
{
    [SmartPointPlugin(Developer = "Alex Sample", Company = "Sample Fare Tools", Description = "Adds a 'Display Rules' link to any entry beginning with FQ", Version = "1.0", Build = "1")]
    public class FareQuoteDisplay : HostPlugin
    {
        public static event EventHandler<TerminalEventArgs> FareQuoteCommandHandled;

        public override void Execute()
        {
            App.HostContainer.TerminalCommunication.TerminalPreSend
                                                   += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);
            App.HostContainer.TerminalCommunication.TerminalPreResponse
                                                   += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreResponse);
        }

        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            if (App.UIHelper.CurrentTEControl.CurrentGds.Equals("1V", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (e.TerminalEntry.StartsWith("FQBB") && !e.TerminalEntry.Equals("FQBBK"))
            {
                CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                if (communicationFactory is ElsavanWebServicesFactory)
                    ((ElsavanWebServicesFactory)communicationFactory).SendAllRequestsInASession = true;

                var terminalResponse = communicationFactory.SendTerminalCommand(e.TerminalEntry, "MD", string.Empty, ")>", string.Empty, true);
                FareQuoteScreen fareQuoteScreen = new FareQuoteScreen(terminalResponse, e.TerminalEntry.ToUpper());
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, fareQuoteScreen, true);
                e.Handled = true;
                e.TerminalEntry = string.Empty;
                //Send the event to all listeners
                SendFareQuoteCommandEvent(e);
            }
        }
        private void TerminalCommunication_TerminalPreResponse(object sender, TerminalEventArgs e)
        {
            if (App.UIHelper.CurrentTEControl.CurrentGds.Equals("1V", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (e.TerminalEntry.StartsWith("FQ") && !e.TerminalEntry.StartsWith("FQA"))
            {
                 var allLines = GetAllLines(e.TerminalResponse);
                FareQuoteScreen fareQuoteScreen = new FareQuoteScreen(allLines, null);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, fareQuoteScreen, true);
                e.Handled = true;
                //Send the event to all listeners
                SendFareQuoteCommandEvent(e);
            }
            if (e.TerminalEntry.StartsWith("FQBBK"))
            {
                try
                {
                    //refresh booking file
                    Dictionary<string, Object> paramsList = new Dictionary<string, Object>();
                    App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", paramsList, null);
                }
                catch (Exception)
                { }
            }
        }

        private ReadOnlyCollection<string> GetAllLines(ReadOnlyCollection<string> firstTerminalOuput)
        {
            CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            Collection<string> originalLines = new Collection<string>();
            var currentOutput = firstTerminalOuput;
            for (int i = 0; currentOutput.Count > i; )
            {
                if (currentOutput[i] == ")>")
                {
                    currentOutput = communicationFactory.SendTerminalCommand("MD");
                    i = GetIndex(originalLines, currentOutput);
                    continue;
                }
                else
                {
                    originalLines.Add(currentOutput[i]);
                    i++;
                }
            }
            return new ReadOnlyCollection<string>(originalLines);
        }
        public static int GetIndex(Collection<string> terminalLines, ReadOnlyCollection<string> currentTerminalOutput)
        {
            int currencyTerminalIndex = 0;
            for (int oldOutputIndex = 0; oldOutputIndex < terminalLines.Count && currencyTerminalIndex < currentTerminalOutput.Count; oldOutputIndex++)
            {
                if (terminalLines[oldOutputIndex] == currentTerminalOutput[currencyTerminalIndex])
                {
                    currencyTerminalIndex++;
                }
            }
            return currencyTerminalIndex;
        }

        private void SendFareQuoteCommandEvent(TerminalEventArgs e)
        {
            if (FareQuoteCommandHandled != null)
            {
                try
                {
                    foreach (var d in FareQuoteCommandHandled.GetInvocationList())
                    {
                        d.DynamicInvoke(this, e);
                    }

                }
                catch (Exception Ex)
                {
#if DEBUG
                    App.UIHelper.ShowErrorMessageInTerminal(Ex.Message);
#endif
                }
            }
        }
    }
}
