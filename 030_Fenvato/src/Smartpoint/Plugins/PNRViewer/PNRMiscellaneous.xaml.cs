/*
 * Shows a miscellaneous PNR line as a link that runs its own text as a terminal command. A click
 * trims the line's leading and trailing marker characters and sends the result through the current
 * terminal connection. Every response page is gathered into one span, which is written into the
 * current terminal control as a new paragraph.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;

using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Animations;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRMiscellaneous.xaml
    /// </summary>
    public partial class PNRMiscellaneous : Span
    {
        #region Properties.-
        public string Link { get; private set; }
        public string Text { get; private set; }
        #endregion

        #region Constructor.-
        public PNRMiscellaneous(string MiscellaneousLine, string MiscellaneousText)
        {
            InitializeComponent();
            // Link is the source of the command sent on click; Text is only stored for the XAML
            // bindings.
            this.Link = MiscellaneousLine;
            this.Text = MiscellaneousText;
            DataContext = this;
        }
        #endregion

        private void miscellaneousLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SmartParagraph outputParagraph = new SmartParagraph();
            // Only leading '>' and trailing '·' characters are trimmed, so ">ABC··" sends "ABC".
            outputParagraph.Inlines.Add(getSpn(this.Link.TrimStart(new char[] { '>' }).TrimEnd(new char[]{'·'})));
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, outputParagraph, true);
        }

        /// <summary>
        /// Sends the command and collects every response line into one span, one line per row. On
        /// any failure except a sign-on error, which is rethrown, the error message is appended.
        /// </summary>
        private Span getSpn(string command)
        {
            Span returnOutput = new Span();
            try
            {
                ReadOnlyCollection<string> outputResponse;
                CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                outputResponse = communicationFactory.SendTerminalCommand(command);
                int i = 0;
                while (outputResponse.Count > i)
                {
                    // A ")>" line ends the current response: "MD" is sent and scanning restarts at
                    // 0 on the new response, and any lines after the marker in the old one are not
                    // read. The loop ends only when a response is read to its end without that
                    // marker.
                    if (outputResponse[i] == ")>")
                    {
                        outputResponse = communicationFactory.SendTerminalCommand("MD");
                        i = 0;
                    }
                    else if(outputResponse[i]==">")
                    {
                        // Lines that are just ">" are skipped and not shown.
                        i++;
                    }
                    else
                    {
                        // Every other line is kept and followed by a LineBreak, so each appears on
                        // its own row.
                        returnOutput.Inlines.Add(outputResponse[i]);
                        returnOutput.Inlines.Add(new LineBreak());
                        i++;
                    }
                }
                return returnOutput;
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing getSpn method");
                throw ex;
            }
            catch (Exception ex)
            {
                Helpers.Tracing.LogVerbose("Error on [" + ToString() + "] executing getSpn method: " + ex.Message);
                // The message comes after any lines already collected, so partial output stays
                // visible.
                returnOutput.Inlines.Add(ex.Message);
                return returnOutput;
            }
        }
    }
}
