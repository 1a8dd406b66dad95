/*
 * Shows one fare-notes response as plain text lines and remembers the paragraph that opened it.
 * Each line becomes a run followed by a line break, with no links or placeholders. The link
 * handler puts ParentScreen back as the terminal content, reusing that paragraph without sending
 * anything to the host.
 */
namespace Fenvato.Smartpoint.Plugins.FareQuoteAlternative {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Interaction logic for FareNotesScreen.xaml
    /// </summary>
    public partial class FareNotesScreen : SmartParagraph {
        #region constructors

        public Paragraph ParentScreen { get; set; }
        public ReadOnlyCollection<string> ResultLines { get; set; }

        public FareNotesScreen(ReadOnlyCollection<string> resultLines, Paragraph parentScreen) {
            this.InitializeComponent();

            this.ResultLines = resultLines;
            this.ParentScreen = parentScreen;

            this.LoadResultLines();
        }

        #endregion

        #region methods

        private void LoadResultLines() {
            Run run;

            foreach (string line in this.ResultLines) {
                run = new Run(line);
                this.ResponseLines.Inlines.Add(run);
                // Add the proper line break
                this.ResponseLines.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Shows the stored parent again instead of rebuilding it, so the list returns exactly as
        /// it was built.
        /// </summary>
        private void Hyperlink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // send the pre-processed data to the host
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.ParentScreen, true);
        }

        #endregion
    }
}
