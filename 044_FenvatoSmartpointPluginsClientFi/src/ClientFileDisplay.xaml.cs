using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ClientFile
{
    /// <summary>
    /// Displays a Span that contains a ClientFileList object
    /// </summary>
    public partial class ClientFileDisplay : SmartParagraph
    {
        #region Class Variables

        private bool lineNumbersVisible = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ClientFileLine class.
        /// </summary>
        /// <param name="clientFile">The client file data</param>
        /// <param name="pcc">The pcc</param>
        /// <param name="previousScreen">The previous FlowDocument used set the terminal as</param>
        public ClientFileDisplay(Fenvato.TravelData.ClientFile clientFile, string pcc, FlowDocument previousScreen)
        {
            InitializeComponent();

            //This is required because of ExtendedSpan
            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0);

            // Retain a local copy of each of the parameters.
            this.ClientFile = clientFile;
            this.PCC = pcc;
            this.PreviousScreen = previousScreen;

            // The setting stores "hide", so it is inverted here.
            this.lineNumbersVisible = !Properties.Settings.Default.HideClientFileLineNumbers;

            // This must run after PreviousScreen is assigned, because the back link is removed
            // when it is null.
            this.FormatHeaderLinks();

            if (clientFile != null)
            {
                // Remove the personal title remark in case the client file is public
                if (clientFile.FileType == TravelData.ClientFileType.PersonalFile)
                {
                    this.Inlines.Remove(this.AgencyTitle);
                }

                // Display the lines
                this.DisplayLines(this.lineNumbersVisible);
            }
            else
            {
                // Remove the ClientFileSpan because we want to simply display an error
                this.Inlines.Remove(this.ClientFileSpan);

                // Add error text
                this.Inlines.Add("ERROR OCCURRED - CANNOT RETRIEVE CLIENT FILE");
            }

            // The header bindings read ClientFile. When it is null, the span holding them has
            // already been removed above.
            this.DataContext = this;
        }

        /// <summary>
        /// Initializes a new instance of the ClientFileLine class.
        /// </summary>
        /// <param name="clientFile">The client file data</param>
        /// <param name="pcc">The pcc</param>
        public ClientFileDisplay(Fenvato.TravelData.ClientFile clientFile, string pcc)
            : this(clientFile, pcc, null)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the pcc
        /// </summary>
        public string PCC { get; private set; }

        /// <summary>
        /// Gets the line text
        /// </summary>
        public string LineText { get; private set; }

        /// <summary>
        /// Gets the date client file was created
        /// </summary>
        public string CreationDate { get; private set; }

        /// <summary>
        /// Gets or sets the client file information
        /// </summary>
        public Fenvato.TravelData.ClientFile ClientFile { get; set; }

        /// <summary>
        /// Gets the document to show if the user clicks the back link
        /// </summary>
        public FlowDocument PreviousScreen { get; private set; }

        /// <summary>
        /// Gets the personal title (pcc level title)
        /// </summary>
        public string PersonalTitle
        {
            get
            {
                string personalTitle = string.Empty;
                if (this.ClientFile.FileType != TravelData.ClientFileType.PersonalFile)
                {
                    personalTitle = string.Empty;
                }
                else
                {
                    personalTitle = "-" + this.ClientFile.PersonalTitle;
                }

                return personalTitle;
            }
        }

        /// <summary>
        /// Gets client file type in string format
        /// </summary>
        public string ClientFileType
        {
            get 
            {                
                return this.ClientFile.FileType.ToString().ToUpper();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Formats the text for the back and toggle links
        /// </summary>
        private void FormatHeaderLinks()
        {
            int lengthSum = 0;

            if (this.lineNumbersVisible)
            {
                this.ToggleLineNumbersLabel.BoundText = TranslationManager.Instance.Translate("CLIENT_FILE_HIDE_LINES_NUMBERS_LINK").ToString();
                // Example: a 17-character label gives lengthSum 19, so 45 pad spaces push the link
                // to end at column 64.
                lengthSum = this.ToggleLineNumbersLabel.BoundText.Length + 2; //adding two to accommodate for the 2 " | " separators
            }
            else
            {
                this.ToggleLineNumbersLabel.BoundText = TranslationManager.Instance.Translate("CLIENT_FILE_SHOW_LINES_NUMBERS_LINK").ToString();
                lengthSum = this.ToggleLineNumbersLabel.BoundText.Length + 2; //adding two to accommodate for the 2 " | " separators
            }

            if (this.PreviousScreen == null)
            {
                this.Inlines.Remove(this.BackLink);

                //The hard coded 64 indicates here that the display line length is 64 chars, so the center rule must adjust to match this (well, sort of).
                // For example CEN line width is greater that 64 chars so we need to check that the arithmetic won't cause a negative value for string.
                // PadLeft call would generate an ArgumentOutOfRange exception.
                int padLeftValue = (lengthSum < 64) ? (64 - lengthSum) : 0;
                // PadLeft throws on a negative width, hence the clamp to zero.
                this.ToggleLineNumbersPaddingLeft.Text = string.Empty.PadLeft(padLeftValue);

                return;
            }

            int backLinkLength = TranslationManager.Instance.Translate("BACK_TO_CLIENT_FILE_LIST_LINK").ToString().Length + 2; //adding two to accommodate for the 2 " | " separators
            // Example: a 20-character back text gives 22, and with lengthSum 19 the pad is 64 - 22
            // - 19 = 23. A negative result becomes one space, so the links never touch.
            int value = (64 - backLinkLength - lengthSum);
            if (value < 0)
            {
                value = 1;
            }

            this.ToggleLineNumbersPaddingLeft.Text = string.Empty.PadLeft(value);

        }

        /// <summary>
        /// Displays the lines when the CF is clicked
        /// </summary>
        /// <param name="showLineNumbers">Indicates whether line numbers should be shown</param>
        private void DisplayLines(bool showLineNumbers)
        {
            // Cleared first, so each toggle rebuilds the lines instead of appending a second copy.
            this.ClientFileLines.Inlines.Clear();

            foreach (Fenvato.TravelData.ClientFileLine line in this.ClientFile.Lines)
            {
                ClientFileLine clientFileLine = new ClientFileLine(line, showLineNumbers);

                this.ClientFileLines.Inlines.Add(clientFileLine);
                // A placeholder follows every line.
                this.ClientFileLines.Inlines.Add(new SmartPlaceHolder());
            }
        }
        
        #endregion

        #region Private Events

        /// <summary>
        /// Toggles the display of the line numbers in the client file.
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The event arguments</param>
        private void ToggleLineNumbersLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DisplayLines gets the new state explicitly, so rebuilding before flipping the flag
            // is fine. The toggle is not written back to Settings, so a new display starts from
            // the stored value again.
            if (this.lineNumbersVisible)
            {
                this.DisplayLines(false);
                this.lineNumbersVisible = false;
                this.ToggleLineNumbersLabel.BoundText = TranslationManager.Instance.Translate("CLIENT_FILE_SHOW_LINES_NUMBERS_LINK").ToString();
            }
            else
            {
                this.DisplayLines(true);
                this.lineNumbersVisible = true;
                this.ToggleLineNumbersLabel.BoundText = TranslationManager.Instance.Translate("CLIENT_FILE_HIDE_LINES_NUMBERS_LINK").ToString();
            }

            // Marking the event handled keeps the Hyperlink from acting on the same click.
            e.Handled = true;

            App.UIHelper.GoToFirstSOM(App.UIHelper.CurrentTEControl);
        }

        /// <summary>
        /// Goes back to previous screen
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The event arguments</param>
        private void BackLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.PreviousScreen, true);
        }

        #endregion
    }
}
