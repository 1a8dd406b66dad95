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
    using Fenvato.Smartpoint.Controls;

    /// <summary>
    /// Interaction logic for FaresScreen.xaml
    /// </summary>
    public partial class FaresScreen : SmartParagraph {
        #region constructors

        public ReadOnlyCollection<string> ResultLines { get; set; }

        public FaresScreen(ReadOnlyCollection<string> resultLines) {
            this.InitializeComponent();

            this.ResultLines = resultLines;

            this.LoadResultLines();
        }

        #endregion

        #region methods

        private void LoadResultLines() {
            foreach (string line in this.ResultLines) {
                // Only the first ">FO·" on a line becomes a link; any later one stays inside the
                // trailing text.
                if (line.Contains(">FO·")) {
                    // Get the index of the string to write again
                    int index = line.IndexOf(">FO·");
                    // Create a run with all of the lines up until the one that needs to be highlighted
                    string firstLine = line.Substring(0, index + 1);
                    Run run = new Run(firstLine);
                    this.ResponseLines.Inlines.Add(run);
                    //create a run with link
                    var smartRun = new SmartRunEditable("FO· ");
                    var link = new Hyperlink(smartRun);
                    link.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(link_PreviewMouseLeftButtonDown);
                    link.ToolTip = TranslationManager.Instance.Translate("FIND_FARE_RULES_TOOLTIP").ToString();
                    this.ResponseLines.Inlines.Add(link);
                    // Create a run with the remaining part of the line
                    string lastPart = line.Substring(index + 4, line.Length - (index + 4));
                    run = new Run(lastPart);
                    this.ResponseLines.Inlines.Add(run);
                    // Add the proper line break
                    this.ResponseLines.Inlines.Add(new LineBreak());
                    // Add a place holder like the other run elements did
                    this.ResponseLines.Inlines.Add(new SmartPlaceHolder());
                } else {
                    var run = new Run(line);
                    this.ResponseLines.Inlines.Add(run);
                    // Add the proper line break
                    this.ResponseLines.Inlines.Add(new LineBreak());
                    // Add a place holder like the other run elements did
                    this.ResponseLines.Inlines.Add(new SmartPlaceHolder());

                }
            }
        }

        /// <summary>
        /// Sends a plain "FO" with no fare number and shows the reply in a new FaresScreen, so its
        /// "&gt;FO·" lines can be followed again.
        /// </summary>
        private void link_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            //send the command to the host & display the result
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            string terminalEntry = "FO";
            ReadOnlyCollection<string> response = factory.SendTerminalCommand(terminalEntry, "MD", String.Empty, ")>", String.Empty, true);
            //create an alternative fares screen after processing pre-processed data

            FaresScreen faresScreen = new FaresScreen(response);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, faresScreen, true);
        }

        #endregion
    }
}
