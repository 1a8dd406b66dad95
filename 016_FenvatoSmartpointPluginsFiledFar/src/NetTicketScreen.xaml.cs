/*
 * Shows a list of terminal response lines as a paragraph, one line per row. It keeps the document
 * that was on screen before it, so that the back link can put that document back into the current
 * terminal.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    /// <summary>
    /// Interaction logic for NetTicketScreen.xaml
    /// </summary>
    public partial class NetTicketScreen : SmartParagraph
    {
        public NetTicketScreen(Collection<string> terminalResponse, FlowDocument previousScreen)
        {
            InitializeComponent();
            this.PreviousScreen = previousScreen;
            LoadLines(terminalResponse);
        }

        private FlowDocument PreviousScreen { get; set; }

        private void LoadLines(Collection<string> terminalResponse)
        {
            foreach (string responseLine in terminalResponse)
            {
                // Every line, the last one included, is followed by a LineBreak; an empty
                // collection leaves the span empty.
                NetTicketsSpan.Inlines.Add(responseLine);
                NetTicketsSpan.Inlines.Add(new LineBreak());
            }
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The saved document goes to whichever terminal is current at the time of the click,
            // not necessarily the one this screen was first shown in.
            Globals.App.UIHelper.SetTerminalContent(Globals.App.UIHelper.CurrentTEControl, PreviousScreen, true);
        }
    }
}
