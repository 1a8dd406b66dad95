/*
 * Renders the response to an FQA entry. Each numbered fare line gets a hyperlink that sends FF
 * followed by that link's position, and the result is shown in a FaresScreen. A separate handler
 * sends FQN and opens a FareNotesListScreen, which leads on to individual notes. Every line,
 * matched or not, is followed by a line break and a SmartPlaceHolder.
 */
namespace Fenvato.Smartpoint.Plugins.FareQuoteAlternative {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Factory;
    using Fenvato.Smartpoint.Common;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Interaction logic for FareQuoteAlternativeScreen.xaml
    /// </summary>
    public partial class FareQuoteAlternativeScreen : SmartParagraph {
        #region constructors

        public ReadOnlyCollection<string> ResultLines { get; set; }

        public FareQuoteAlternativeScreen(ReadOnlyCollection<string> resultLines) {
            this.InitializeComponent();

            this.ResultLines = resultLines;

            this.LoadResultLines();
        }

        #endregion

        #region methods

        private void LoadResultLines() {

            // Starts at 1 and increases only for matched lines, so the FF number is the link's
            // ordinal on this screen, not the number printed on the line.
            int linkCount = 1;
            // Allows at most one leading space, one or two digits, exactly four whitespace
            // characters, then 1 to 9 letters, digits or '+'. Example: " 2    Q7+ REST" gives the
            // prefix " 2    ", the link text "Q7+" and the tail " REST". A line with two leading
            // spaces does not match.
            string strRegex = @"^(\s?)([0-9]{1,2})(\s{4})([a-zA-Z0-9\+]{1,9})(.*)$";
            Regex reg = new Regex(strRegex);

            Match m;
            Run run;
            Hyperlink link;
            foreach (string line in this.ResultLines) {
                m = reg.Match(line);
                if (m.Success) {
                    
                    // The first three groups are merged into one plain run because only group 4 is
                    // clickable.
                    run = new Run(m.Groups[1].Captures[0].Value + m.Groups[2].Captures[0].Value + m.Groups[3].Captures[0].Value);
                    this.ResponseLines.Inlines.Add(run);

                    run = new Run(m.Groups[4].Captures[0].Value);
                    link = new Hyperlink(run);
                    // Tag holds a boxed int, which the click handler casts back with (int).
                    link.Tag = linkCount;
                    linkCount++;
                    link.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(link_PreviewMouseLeftButtonDown);
                    // The tooltip text comes from TranslationManager under the
                    // FIND_FARE_RULES_TOOLTIP key.
                    link.ToolTip = TranslationManager.Instance.Translate("FIND_FARE_RULES_TOOLTIP").ToString();
                    this.ResponseLines.Inlines.Add(link);

                    run = new Run(m.Groups[5].Captures[0].Value);
                    this.ResponseLines.Inlines.Add(run);

                    // Add the proper line break
                    this.ResponseLines.Inlines.Add(new LineBreak());

                    // Add a place holder like the other run elements did
                    this.ResponseLines.Inlines.Add(new SmartPlaceHolder());

                } else {

                    run = new Run(line);
                    this.ResponseLines.Inlines.Add(run);

                    // Add the proper line break
                    this.ResponseLines.Inlines.Add(new LineBreak());

                    // Add a place holder like the other run elements did
                    this.ResponseLines.Inlines.Add(new SmartPlaceHolder());
                }
            }
        }

        private void link_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            
            Hyperlink link = sender as Hyperlink;
            // The second matched link, for example, produces the entry "FF2".
            int index = (int)link.Tag;
            string terminalEntry = "FF" + index;

            //send the command to the host & display the result
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            // The response is read before the view changes, and the whole result is then handed to
            // a new FaresScreen.
            ReadOnlyCollection<string> result = factory.SendTerminalCommand(terminalEntry, "MD", String.Empty, ")>", String.Empty, true);

            //create an alternative fare screen after processing pre-processed data
            FaresScreen farescreen = new FaresScreen(result);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, farescreen, true);
        }

        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            //send the command to the host & display the result
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            // A fixed entry with no fare number, so this link lists the notes for the whole quote.
            string terminalEntry = "FQN";
            ReadOnlyCollection<string> response = factory.SendTerminalCommand(terminalEntry, "MD", String.Empty, ")>", String.Empty, true);

            //create an alternative fare notes list screen after processing pre-processed data
            FareNotesListScreen fareNotesListScreen = new FareNotesListScreen(response);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, fareNotesListScreen, true);
        }

        #endregion
    }
}
