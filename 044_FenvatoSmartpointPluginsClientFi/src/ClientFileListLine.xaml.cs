using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.ClientFile
{
    /// <summary>
    /// Displays a Span that contains a ClientFileListItem object
    /// </summary>
    public partial class ClientFileListLine : Span
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ClientFileListLine class
        /// </summary>
        /// <param name="clientFileItem">The client file info for the line in the list</param>
        /// <param name="pcc">The pcc</param>
        /// <param name="lineNumber">The line number, needed for themeing</param>
        public ClientFileListLine(ClientFileListItem clientFileItem, string pcc, int lineNumber)
        {
            this.InitializeComponent();

            // Set the data context for the page so that the text binding properties of the controls
            // will be picking up fields from the page instance.
            this.DataContext = this;

            this.ClientFileItem = clientFileItem;

            string title = string.Empty;
            // The parent title prefix is optional, giving either "PARENT-TITLE" or just "TITLE".
            if (clientFileItem.DisplayParentTitle)
            {
                title = title + clientFileItem.ParentTitle + "-";
            }
            title = title + clientFileItem.Title;
            this.DisplayTitle = title;

            // Retain a local copy of adn line number.
            this.PCC = pcc;
            this.LineNumber = lineNumber;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Client File Item
        /// </summary>
        public ClientFileListItem ClientFileItem { get; set; }

        /// <summary>
        /// Gets the line number
        /// </summary>
        public int LineNumber { get; private set; }

        /// <summary>
        /// Gets the pcc of cf
        /// </summary>
        public string PCC { get; private set; }

        /// <summary>
        /// Gets the display title of cf
        /// </summary>
        public string DisplayTitle { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Displays the selected CF when the user clicks the title in the cf list
        /// </summary>
        /// <param name="sender">The send object</param>
        /// <param name="e">The event arguments</param>
        private void TitleLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The current content is captured before it is replaced, so the back link in the
                // new display can return to it.
                FlowDocument previousScreen = App.UIHelper.GetTerminalContent(App.UIHelper.CurrentTEControl);

                // The cast throws for any other factory type. That exception is caught below and
                // shown as a message.
                ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // The connection host is compared with Apollo (GDS code "1V"). The resulting flag is passed
                // to both retrievals.
                bool IsSingleSignOut = App.UIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo;
                ClientFileResponse clientFileResponse = null;
                ClientFileDisplay clientFileDisplay = null;

                // Determine which type to retrieve.
                if (this.ClientFileItem.FileType == TravelData.ClientFileType.BusinessFile)
                {
                    // The file is a business file type, become the user 
                    // for this particular pcc.
                    clientFileResponse = factory.RetrieveBusinessClientFiles(IsSingleSignOut, this.PCC, this.ClientFileItem.Title, false);

                    // A business file is fetched by title alone. A public file also needs its
                    // parent title.
                    clientFileDisplay = new ClientFileDisplay(clientFileResponse.BusinessFile, this.PCC, previousScreen);
                }
                else if (this.ClientFileItem.FileType == TravelData.ClientFileType.PersonalFile)
                {
                    clientFileResponse = factory.RetrievePersonalClientFiles(IsSingleSignOut, this.PCC, this.ClientFileItem.ParentTitle, this.ClientFileItem.Title, false);

                    clientFileDisplay = new ClientFileDisplay(clientFileResponse.PersonalFile, this.PCC, previousScreen);
                }

                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, clientFileDisplay, true);
            }
            catch (Exception Ex)
            {
                // Any failure is shown in a dialog, and the terminal keeps its current content.
                App.UIHelper.ShowMessageDialog(Ex.Message);
            }
        }

        #endregion
    }
}
