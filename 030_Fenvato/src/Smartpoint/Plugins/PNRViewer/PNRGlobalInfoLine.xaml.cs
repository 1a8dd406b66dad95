namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System.Windows.Documents;

    /// <summary>
    /// Class used to display PNR
    /// </summary>
    public partial class PNRGlobalInfoLine : Span
    {
        /// <summary>
        /// Initializes a new instance of the PNRGlobalInfoLine class
        /// </summary>
        /// <param name="index">Index on display</param>
        /// <param name="lineText">Text to display</param>
        public PNRGlobalInfoLine(int index, string lineText)
        {
            // Sets Index and LineText after InitializeComponent, then the DataContext, so the
            // OneWay bindings read final values once.
            this.InitializeComponent();

            this.Index = index;
            this.LineText = lineText;

            // The line binds to itself; no change notification exists, so later edits to LineText
            // are not shown.
            this.DataContext = this;
        }

        /// <summary>
        /// Gets or sets the Index displayed
        /// </summary>
        private int Index { get; set; }

        /// <summary>
        /// Gets or sets the Line text displayed
        /// </summary>
        public string LineText { get; set; }

        /// <summary>
        /// Gets the Value displayed before the line text (INFO or number of line)
        /// </summary>
        public string LinePrefix
        {
            get
            {
                string prefix = string.Empty;

                // Index 1 is the header line: shown as "INFO-text", while index 3 gives "3 text".
                if (this.Index == 1)
                {
                    prefix = "INFO";
                }
                else
                {
                    prefix = this.Index.ToString();
                }

                return prefix;
            }
        }

        /// <summary>
        /// Gets the Separator displayed between Index and LineText
        /// </summary>
        public string Separator
        {
            get
            {
                // Kept in step with LinePrefix so "INFO" is joined by a dash and numbers by a
                // space.
                if (this.Index == 1)
                {
                    return "-";
                }
                else
                {
                    return " ";
                }
            }
        }
    }
}
