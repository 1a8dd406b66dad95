using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ClientFile
{
    /// <summary>
    /// Displays a Span that contains a ClientFileList object
    /// </summary>
    public partial class ClientFileList : SmartParagraph
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ClientFileList class
        /// </summary>
        /// <param name="type">The entry type used to search for client files</param>
        /// <param name="clientFileItems">The client file items</param>
        /// <param name="pcc">The three-character PCC from which the Client File was requested</param>
        /// <param name="isSimilarTitlesList">Indicates whether the list is a similar titles list</param>
        /// <param name="showSingleItemPerLine">Indicates whether to show a single item per line</param>
        public ClientFileList(Fenvato.TravelData.ClientFileType type, List<ClientFileListItem> clientFileItems, string pcc, bool isSimilarTitlesList, bool showSingleItemPerLine)
        {
            InitializeComponent();

            //This is required because of ExtendedSpan
            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0);

            // Set the data context for the page so that the text binding properties of the controls
            // will be picking up fields from the page instance.
            this.DataContext = this;

            this.FileType = type;
            this.ClientFileItems = clientFileItems;

            // Retain a local copy of each of the parameters.
            this.PCC = pcc;
            this.IsSimilarTitlesList = isSimilarTitlesList;
            this.IsSingleItemPerLine = showSingleItemPerLine;

            // This must run after PCC and the flags are set, because each line copies PCC and the
            // layout depends on IsSingleItemPerLine.
            this.LoadLines();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Client File Type
        /// </summary>
        public TravelData.ClientFileType FileType { get; private set; }

        /// <summary>
        /// Gets whether the list is a similar titles list
        /// </summary>
        public bool IsSimilarTitlesList { get; private set; }

        /// <summary>
        /// Gets whether to show a single item per line
        /// </summary>
        public bool IsSingleItemPerLine { get; private set; }

        /// <summary>
        /// Gets the PCC
        /// </summary>
        public string PCC { get; private set; }

        /// <summary>
        /// Gets the Client File Items
        /// </summary>
        public List<ClientFileListItem> ClientFileItems { get; set; }

        /// <summary>
        /// Gets the heading for the listing
        /// </summary>
        public string Heading
        {
            get
            {
                // The similar-titles heading takes precedence over the file type. Any other type
                // gets an empty heading.
                string heading = string.Empty;
                if (this.IsSimilarTitlesList)
                {
                    heading = "SIMILAR TITLES LIST";
                }
                else if (this.FileType == TravelData.ClientFileType.BusinessFile)
                {
                    heading = "BUSINESS FILE LISTING";
                }
                else if (this.FileType == TravelData.ClientFileType.PersonalFile)
                {
                    heading = "PERSONAL FILE LISTING";
                }

                return heading;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the client file links to show in the listing
        /// </summary>
        private void LoadLines()
        {
            // Numbering is 1-based. In two-per-row mode, odd numbers open a row and even numbers
            // close it.
            int lineNumber = 1;

            foreach (ClientFileListItem item in this.ClientFileItems)
            {
                // Add separator and place holder
                if (this.IsSingleItemPerLine || lineNumber%2 != 0)
                {
                    this.TitleLines.Inlines.Add(new SeparatorLine { UseCurrentTEControlWidth = true });
                    this.TitleLines.Inlines.Add(new SmartPlaceHolder());
                }

                //Create the line
                ClientFileListLine line = new ClientFileListLine(item, this.PCC, lineNumber);

                // Add line to inlines
                this.TitleLines.Inlines.Add(line);

                // Add line breaks
                if ( this.IsSingleItemPerLine || lineNumber%2 == 0 )
                {
                    // In single-item mode, every item gets its own separator and break.
                    this.TitleLines.Inlines.Add(new LineBreak());
                }

                lineNumber++;
            }
        }

        #endregion
    }
}
