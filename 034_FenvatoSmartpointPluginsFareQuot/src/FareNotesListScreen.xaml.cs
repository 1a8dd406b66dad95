/*
 * Builds a clickable view of a fare-notes list response. Each line that matches the note pattern
 * gets two hyperlinks, both tagged with the note number: the number opens the full note, and the
 * following three-letter-dash-three-letter code opens the penalty section. Both handlers send an
 * FN entry through the current terminal control's CommunicationFactory. They then replace the
 * terminal content with a FareNotesScreen that keeps this paragraph as its parent, so that screen
 * can return here. Lines that don't match are copied as plain text, except a bare ">" line, which
 * is dropped.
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
    using System.Text.RegularExpressions;

    /// <summary>
    /// Interaction logic for FareNotesListScreen.xaml
    /// </summary>
    public partial class FareNotesListScreen : SmartParagraph {
        #region constructors

        public ReadOnlyCollection<string> ResultLines { get; set; }

        /// <summary>
        /// InitializeComponent runs before LoadResultLines so the markup-defined content exists
        /// before inlines are appended to ResponseLines.
        /// </summary>
        public FareNotesListScreen(ReadOnlyCollection<string> resultLines) {
            this.InitializeComponent();

            this.ResultLines = resultLines;

            this.LoadResultLines();
        }

        #endregion

        #region methods

        private void LoadResultLines() {

            // Example: "  3    ABC-DEF REST" gives group 1 "  ", group 2 "3", group 3 four
            // whitespace characters, group 4 "ABC-DEF" and group 5 " REST". A line with no leading
            // whitespace, or with five spaces after the number, does not match.
            string strRegex = @"^(\s+)([0-9]{1,2})(\s{4})([a-zA-Z]{3}-[a-zA-Z]{3})(.*)$";
            Regex reg = new Regex(strRegex);

            Match m;
            Run run;
            Hyperlink linkPrivateFare;

            foreach (string line in this.ResultLines) {
                m = reg.Match(line);
                if (m.Success) {

                    #region REGION: Write output

                    #region FARE NOTE NUMBER
                    // The leading whitespace stays a plain run so the host's column alignment is
                    // kept before the first link.
                    run = new Run(m.Groups[1].Captures[0].Value);
                    this.ResponseLines.Inlines.Add(run);
                    
                    string ruleNumber;
                    ruleNumber = m.Groups[2].Captures[0].Value;
                    run = new Run(ruleNumber);
                    linkPrivateFare = new Hyperlink(run);
                    // The note number travels in Tag as a string, and the click handlers read it
                    // back from there.
                    linkPrivateFare.Tag = ruleNumber;
                    linkPrivateFare.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(linkRuleNumber_PreviewMouseLeftButtonDown);
                    linkPrivateFare.ToolTip = "View fare Rules";
                    this.ResponseLines.Inlines.Add(linkPrivateFare);
                    run = new Run(m.Groups[3].Captures[0].Value);
                    this.ResponseLines.Inlines.Add(run);
                    #endregion

                    #region OTHER
                    run = new Run(m.Groups[4].Captures[0].Value);
                    linkPrivateFare = new Hyperlink(run);
                    // The penalty link reuses the note number, not its own code text, so both
                    // links on a line target the same note.
                    linkPrivateFare.Tag = ruleNumber;
                    linkPrivateFare.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(linkFarePenalty_PreviewMouseLeftButtonDown);
                    linkPrivateFare.ToolTip = "View fare penalty info";
                    this.ResponseLines.Inlines.Add(linkPrivateFare);
                    run = new Run(m.Groups[5].Captures[0].Value);
                    this.ResponseLines.Inlines.Add(run);
                    #endregion

                    // Add the proper line break
                    this.ResponseLines.Inlines.Add(new LineBreak());
                    // Add a place holder like the other run elements did
                    this.ResponseLines.Inlines.Add(new SmartPlaceHolder());

                    #endregion

                } else {
                    // Unmatched lines get only a line break, without the SmartPlaceHolder that
                    // matched lines receive.
                    if (!line.Equals(">")) {
                        run = new Run(line);
                        this.ResponseLines.Inlines.Add(run);
                        // Add the proper line break
                        this.ResponseLines.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        private void linkRuleNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {

            Hyperlink link = sender as Hyperlink;
            string ruleNumber = link.Tag.ToString();
            // For a note tagged "3", the entry is "FN3/ALL".
            string terminalEntry = "FN" + ruleNumber + "/ALL";

            //send the command to the host & display the result
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            ReadOnlyCollection<string> result = factory.SendTerminalCommand(terminalEntry, "MD", String.Empty, ")>", String.Empty, true);

            //create an alternative fare notes screen after processing pre-processed data
            FareNotesScreen fareNotesScreen  = new FareNotesScreen(result, this);
            // Passing this as the parent lets the notes screen put this list back as the terminal
            // content.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, fareNotesScreen, true);
        }

        private void linkFarePenalty_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {

            Hyperlink link = sender as Hyperlink;
            string ruleNumber = link.Tag.ToString();
            // The same note "3" here yields "FN3/16", the penalty request.
            string terminalEntry = "FN" + ruleNumber + "/16";

            //send the command to the host & display the result
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            ReadOnlyCollection<string> result = factory.SendTerminalCommand(terminalEntry, "MD", String.Empty, ")>", String.Empty, true);

            //create an alternative fare notes screen after processing pre-processed data
            FareNotesScreen fareNotesScreen = new FareNotesScreen(result, this);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, fareNotesScreen, true);
        }

        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
        }

        #endregion
    }
}
