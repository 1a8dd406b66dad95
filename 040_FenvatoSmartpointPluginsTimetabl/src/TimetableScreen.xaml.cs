namespace Fenvato.Smartpoint.Plugins.Timetable
{
    using System.Collections.Generic;
    using System.Windows.Documents;

    /// <summary>
    /// Interaction logic for TimetableScreen.xaml
    /// </summary>
    public partial class TimetableScreen : SmartParagraph
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimetableScreen"/> class.
        /// </summary>
        /// <param name="terminalLines">
        /// The terminal lines.
        /// </param>
        public TimetableScreen(List<string> terminalLines)
        {
            this.InitializeComponent();
            this.ProcessLines(terminalLines);
        }

        /// <summary>
        /// The process lines.
        /// </summary>
        /// <param name="terminalLines">
        /// The terminal lines.
        /// </param>
        private void ProcessLines(List<string> terminalLines)
        {
            // Each response line becomes its own run followed by a line break, so the host layout
            // is kept line for line.
            Run currentElement;
            foreach (string line in terminalLines)
            {
                currentElement = new Run(line);
                // Lines are added in the order received, and an empty list leaves the span empty.
                this.AvailabiltyLines.Inlines.Add(currentElement);
                this.AvailabiltyLines.Inlines.Add(new LineBreak());
            }
        }
    }
}
