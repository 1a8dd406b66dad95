/*
 * Fetches booking files through a terminal connection's communication factory and turns them into
 * flow documents for display. GetCurrentBookingFile and GetBookingFileByRecordLocator retrieve a
 * file and push it to the PNR viewers. BuildResults then produces either an error paragraph or a
 * PNR screen document bound to a CurrentPnrScreenVM. ShowResults puts that document into the
 * terminal, framed by SOM paragraphs, or into the PNR viewer. CurrentPnr is shared state:
 * BuildResults replaces the view model it points to, and retrieval writes the new file into it.
 * Each built document's text is also sent to an instrumentation plugin.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.AreaSwitcher;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Helpers.PNR
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    public class PnrCore : SimpleViewModelBase
    {
        #region Fields

        ///<summary>
        /// Routed command for PNR button click.
        ///</summary>
        public static RoutedCommand PNR = new RoutedCommand(ResourcesTexts.DEFAULT_COMMAND, typeof(TEControl));

        ///<summary>
        /// Routed command for OpenMap button click.
        ///</summary>
        public static RoutedCommand OpenMap = new RoutedCommand("OpenMap", typeof(TEControl));
		/// <summary>
		/// View model for the current-PCC notification control, created once per PnrCore in the
		/// constructor.
		/// </summary>
		private Fenvato.Smartpoint.Controls.Pnr.ViewModels.CurrentPccNotificationControlVM currentPccNotificationControlVM;

        #endregion

        #region Constructors

        internal PnrCore()
        {
			this.currentPccNotificationControlVM = new Fenvato.Smartpoint.Controls.Pnr.ViewModels.CurrentPccNotificationControlVM();
        }
        #endregion

        /// <summary>
        /// BuildResults replaces this with the view model of each PNR document it builds;
        /// GetCurrentBookingFile writes the retrieved file into it when it is set.
        /// </summary>
        public Fenvato.Smartpoint.Controls.Pnr.ViewModels.CurrentPnrScreenVM CurrentPnr { get; set; }

        #region Methods

        #region Public

        /// <summary>
        /// Retrieves the connection's current booking file and passes it to CurrentPnr, to the PNR
        /// viewer of every Smartpoint user control on that connection, and to the area switcher
        /// panel. Returns null when the connection has no communication factory.
        /// </summary>
        internal BookingFile GetCurrentBookingFile(Connection connection)
        {
            var comFactory = connection.CommunicationFactory;
            // A web-services factory is switched to sending all requests in one session before any
            // request is made; a null factory fails the is test, so no cast takes place.
            if (comFactory is ElsavanWebServicesFactory)
            {
                (comFactory as ElsavanWebServicesFactory).SendAllRequestsInASession = true;
            }

            if (comFactory != null)
            {
                var bf = comFactory.RetrieveCurrentBookingFile();

                if (this.CurrentPnr != null)
                {
                    this.CurrentPnr.BookingFileProperty = bf;
                }

				ReadOnlyCollection<SmartpointUserControl> controlls = UIHelper.Instance.GetSmartpointUserControlsByConnection(connection);
				if (controlls != null)
				{
					foreach (SmartpointUserControl spuControl in controlls)
					{
						spuControl.PnrViewerControl.BookingFile = bf;
					}
				}
				AreaSwitcherHelper.Instance.UpdateAreaSwitcherPanel(connection, false);

                // A file with no record locator and no air segments is treated as having no active
                // reservation, so the API-connected reservations are cleared; a null file leaves
                // them as they are.
                if ( bf != null && string.IsNullOrEmpty(bf.RecordLocator) && (bf.AirSegments == null || bf.AirSegments.Count == 0))
                {
                    PnrHelper.Instance.ApiConnectedReservations = null;
                }

                return bf;
            }

            return null;
        }

        public BookingFile GetBookingFileByRecordLocator(string recordLocator, string fileAddress, Gds host)
        {
            // Overload that targets the current terminal control.
            return this.GetBookingFileByRecordLocator(recordLocator, fileAddress, host, UIHelper.Instance.CurrentTEControl);
        }

        /// <summary>
        /// Retrieves the booking file.
        /// </summary>
        /// <param name="recordLocator">The record locator.</param>
        /// <param name="fileAddress">The file address.</param>
        /// <param name="host">The host.</param>
        public BookingFile GetBookingFileByRecordLocator(string recordLocator, string fileAddress, Gds host, TEControl terminalControl)
        {
            BookingFile bookingFile = null;

            // Only the passed terminal's connection is used, not that of the current terminal.
            var com = terminalControl.Connection.CommunicationFactory;
            if (com is ElsavanWebServicesFactory)
            {
                (com as ElsavanWebServicesFactory).SendAllRequestsInASession = true;
            }

            // With no file address, the connection's own factory retrieves by locator alone. With
            // a file address, only a ElsavanFactory on the passed terminal's connection is used.
            if (string.IsNullOrEmpty(fileAddress) && (com != null))
            {
                bookingFile = com.RetrieveBookingFile(recordLocator);
            }
            else
            {
                var sabreCf = com as ElsavanFactory;
                if (sabreCf != null)
                {
                    bookingFile = sabreCf.RetrieveBookingFile(recordLocator, fileAddress, host);
                }
            }

            // The viewer receives the result even when it is null, so a failed lookup leaves the
            // viewer with no booking file.
            if (terminalControl.SmartpointUserControl != null)
            {
                terminalControl.SmartpointUserControl.PnrViewerControl.BookingFile = bookingFile;
            }
            
            return bookingFile;
        }

        /// <summary>
        /// Sends the terminal command "I" through the current terminal's factory. ShowResults later
        /// checks for this last entry and skips the empty booking file that follows it.
        /// </summary>
        public void IgnoreBookingFile()
        {
            var factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            if (factory is ElsavanWebServicesFactory)
            {
                (factory as ElsavanWebServicesFactory).SendAllRequestsInASession = true;
            }

            if (factory != null)
            {
                factory.SendTerminalCommand("I");
            }
        }        

        /// <summary>
        /// Builds the document to show for a booking file. A null file gives an error paragraph
        /// with PNR_NOBOOKINGFILE. A file with no data lists each retrieval error on its own line,
        /// or else one explanatory message. Otherwise a CurrentPnrScreen is returned, bound to a
        /// view model that also becomes CurrentPnr.
        /// </summary>
        internal FlowDocument BuildResults(BookingFile bookingFile, PnrViewerControl pnrControl, bool showAll, bool stayView, bool lastAgentView, bool hideAll)
        {
            FlowDocument tempPnr = null;

            var spnError = new SmartParagraph();

            if (bookingFile != null)
            {
                if (bookingFile.BookingFileContainsNoData)
                {
                    //// Checking if the booking file could not be retrieved or if there is no booking file.
                    if (bookingFile.RetrievalErrorOccurred)
                    {
                        //// Adding errors
                        foreach (var e in bookingFile.RetrievalErrors)
                        {
                            spnError.Inlines.Add(e);
                            spnError.Inlines.Add(new LineBreak());
                        }

                        // Retrieval failed without reporting any messages, so a generic
                        // unable-to-retrieve message is added instead.
                        if (bookingFile.RetrievalErrors.Count == 0)
                        {
                            this.AddParagraphError(spnError, NonLocalizableResources.PNR_UNABLETORETRIEVE);
                        }
                    }
                    else if (bookingFile.RecordLocator == null)
                    {
                        // No data and no record locator means there is no booking file at all; a
                        // locator without data is reported as a failed request.
                        this.AddParagraphError(spnError, NonLocalizableResources.PNR_NOBOOKINGFILE);
                    }
                    else
                    {
                        AddParagraphError(spnError, NonLocalizableResources.PNR_FAILEDREQUEST);
                    }
                    tempPnr = new FlowDocument(spnError);
                }
                else
                {
                    CurrentPnrScreen theDocument = pnrControl.PnrDocument as CurrentPnrScreen;
					// The existing document's view model, or null when the viewer has no document
					// yet.
					CurrentPnrScreenVM theDocVM = pnrControl.PnrDocument == null? null :pnrControl.PnrDocument.DataContext as CurrentPnrScreenVM;
                    bool isTempPNR = false;
                    //// If there is display only PNR, viewer is hidden.
                    if (CheckPnrViewerIsHidden(pnrControl))
					{	
                        // A closed viewer or grid view gets a new, temporary screen and view
                        // model; the viewer's own PnrDocument is not changed in this branch.
                        var vm = new Fenvato.Smartpoint.Controls.Pnr.ViewModels.CurrentPnrScreenVM(showAll, stayView, lastAgentView, hideAll);
                        var view = new Fenvato.Smartpoint.Controls.Pnr.Views.CurrentPnrScreen()
                        {
                            DataContext = vm
                        };
						
                        //// Updating the view model according to the latest booking file.
                        vm.BookingFileProperty = bookingFile;
                        vm.PreviousBookingFileProperty = null;
                        vm.LoadCurrentPnr();
                        this.CurrentPnr = vm;
                        //// Allocating a FlowDocument from the view in order to show volatile content.
                        tempPnr = view;
						
                        // Optimal paragraph layout is turned off for each PNR screen this method
                        // returns.
                        tempPnr.IsOptimalParagraphEnabled = false;

                        isTempPNR = true;
					}

                    if (!isTempPNR)
                    {
                        if (theDocument != null)
                        {
							// An existing document is reused: its view model gets the current
							// showAll flag and the new file, then is rebound to the document and
							// made CurrentPnr.
							if (theDocVM != null)
							{
								theDocVM.ShowAll = showAll;
								theDocVM.RefreshPnr(bookingFile);
							}
                            theDocument.DataContext = theDocVM;
                            this.CurrentPnr = theDocVM;
                            pnrControl.PnrDocument = theDocument;
                            pnrControl.PnrDocument.DataContext = theDocVM;
                            tempPnr = pnrControl.PnrDocument;
                            
                            tempPnr.IsOptimalParagraphEnabled = false;
                        }
                        else
                        {
							// On the first display in a visible viewer, the new view model is
							// built with the user control's connection, which the temporary branch
							// does not pass.
							theDocVM = new Fenvato.Smartpoint.Controls.Pnr.ViewModels.CurrentPnrScreenVM(pnrControl.SmartpointUserControl.Connection, showAll, stayView, lastAgentView, hideAll);
                            theDocument = new CurrentPnrScreen()
                                              {
                                                  DataContext = theDocVM
                                              };

                            //// Updating the view model according to the latest booking file.
                            theDocVM.BookingFileProperty = bookingFile;
                            theDocVM.PreviousBookingFileProperty = null;
                            theDocVM.LoadCurrentPnr();
                            this.CurrentPnr = theDocVM;
                            pnrControl.PnrDocument = theDocument;
                            pnrControl.PnrDocument.DataContext = theDocVM;
                            tempPnr = pnrControl.PnrDocument;
                            tempPnr.IsOptimalParagraphEnabled = false;
                        }
                    }
                }

                // Every result, whether a PNR or an error, gets a column width of 1024 and is
                // recorded for instrumentation.
                tempPnr.ColumnWidth = 1024;
                this.RecordXmlPNR(tempPnr);
            }
            else
            {
                this.AddParagraphError(spnError, NonLocalizableResources.PNR_NOBOOKINGFILE);
                tempPnr = new FlowDocument(spnError) { ColumnWidth = 1024 };
                this.RecordXmlPNR(tempPnr);
            }

            return tempPnr;
        }

        // CheckPnrViewerIsHidden
        // Checks if the PNR Viewer is Hidden or Grid View mode is on
        // return if PNR Viewer Control must show.
        private bool CheckPnrViewerIsHidden(PnrViewerControl pnrControl)
        {
            // Returns true when the viewer is closed or in grid view. For example, a visible
            // viewer that is not in grid view gives false, so the document goes to the viewer.
            bool pnrViewerIsOpen = pnrControl.SmartpointUserControl.IsPnrViewerVisible;
            bool isPnrViewerGridView = pnrControl.SmartpointUserControl.IsInGridView;
            
            bool result = !pnrViewerIsOpen || isPnrViewerGridView;
            
            return result;
        }

        //// This method add a Paragraph Error.
        private void AddParagraphError(SmartParagraph paragraphError, string text)
        {
            // Two line breaks separate the formatted error message from any content already in the
            // paragraph.
            paragraphError.Inlines.Add(new LineBreak());
            paragraphError.Inlines.Add(new LineBreak());

            paragraphError.Inlines.Add(string.Format(NonLocalizableResources.ERROR_MESSAGE_Param1, text));
        }

        /// <summary>
        /// This method is a temporal fix.
        /// The finishTransaction returns the active booking file (even if the change is Sell after End Transaction)
        /// In this special case there is no difference with the previous iteration, therefore the booking file will hit the new if for "no data"
        /// The condition setted here is "if the booking file contains no air, car or hotel segments, segments, passengers, vendor locators, client file associations and remarks" then is an empty booking file.
        /// </summary>
        public bool BookingFileContainsNoDataTemporalFix(BookingFile bookingFile)
        {
            // True only for a non-null file whose ten listed collections are all empty; a null
            // file returns false.
            if (bookingFile != null && 
                bookingFile.AirSegments.Count == 0 &&
                bookingFile.CarRentalSegments.Count == 0 &&
                bookingFile.HotelSegments.Count == 0 &&
                bookingFile.Passengers.Count == 0 &&
                bookingFile.VendorLocators.Count == 0 &&
                bookingFile.Segments.Count == 0 &&
                bookingFile.ClientFileAssociations.Count == 0 &&
                bookingFile.Remarks.Count == 0 &&
                bookingFile.InvoiceRemarks.Count == 0 &&
                bookingFile.ItineraryRemarks.Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows the results.
        /// </summary>
        /// <param name="fd">The fd.</param>
        internal void ShowResults(PnrViewerControl pnrControl, FlowDocument fd, BookingFile bookingFile)
        {
            // Targets the user control's current terminal.
            this.ShowResults(pnrControl, fd, bookingFile, pnrControl.SmartpointUserControl.CurrentTEControl);
        }



        internal void ShowResults(PnrViewerControl pnrControl, FlowDocument fd, BookingFile bookingFile, TEControl targetTerminal)
        {
            TEControl work = targetTerminal;

            // A target terminal that does not belong to this user control is replaced by the user
            // control's current terminal.
            if (!pnrControl.SmartpointUserControl.TEControls.Contains(targetTerminal))
            {
                work = pnrControl.SmartpointUserControl.CurrentTEControl;
            }

            if (CheckPnrViewerIsHidden(pnrControl))
            {
                //// This condition prevents the empty booking file result received after a ignore transaction.
                if (bookingFile != null && bookingFile.BookingFileContainsNoData && work.LastEntry != null && work.LastEntry.Equals("I"))
                {
                    return;
                }

                UIHelper.Instance.SetTerminalContent(work, fd, true, false);

                var textBox = work.TerminalRTB;
                Paragraph newLine = new Paragraph();

                newLine.Inlines.Add(CoreHelper.Instance.SOM);

                // Output to the requested terminal is framed by SOM paragraphs before the first
                // block and after the last one; a substituted terminal gets only one SOM appended
                // at the end.
                if (work == targetTerminal)
                {
                    textBox.Document.Blocks.InsertBefore(textBox.Document.Blocks.FirstBlock, newLine);

                    Paragraph newLine2 = new Paragraph();

                    newLine2.Inlines.Add(CoreHelper.Instance.SOM);

                    textBox.Document.Blocks.InsertAfter(textBox.Document.Blocks.LastBlock, newLine2);
                }
                else
                {
                    textBox.Document.Blocks.Add(newLine);
                }
            }
            else
            {
                pnrControl.PnrDocument = fd;
            }

            // If not PNR Viewer we have to go to first SOM
            if (CheckPnrViewerIsHidden(pnrControl) && (work == targetTerminal))
            {
                // The terminal moves to the first SOM only when the viewer is hidden and the
                // output went to the requested terminal.
                UIHelper.Instance.GoToFirstSOM(work);
            }
        }

        /// <summary>
        /// Returns the first CurrentPccNotificationControl in the current window's custom toolbar,
        /// or null when there is no window or no such control.
        /// </summary>
        private static Fenvato.Smartpoint.Controls.Pnr.Views.CurrentPccNotificationControl GetCurrentPccNotificationControl()
        {
            var currentWindow = UIHelper.Instance.CurrentTEControl.SmartTerminalWindow;
            return currentWindow != null 
                ? currentWindow.CustomToolbar.OfType<CurrentPccNotificationControl>().FirstOrDefault()
                : null;
        }

        /// <summary>
        /// Lists the number not exist control.
        /// </summary>
        /// <param name="spanError">The span error.</param>        
        internal void ListNumberNotExistControl(SmartParagraph spanError, TEControl terminalControl = null)
        {
            // The terminal to clear defaults to the current one; the message itself is written to
            // UIHelper's current terminal control.
            if (terminalControl == null)
            {
                UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl, true);
            }
            else
            {
                UIHelper.Instance.ClearContent(terminalControl, true);
            }

            spanError.Inlines.Add(NonLocalizableResources.LINENUMBERNONEXIST);
            UIHelper.Instance.SetTerminalContent(
                UIHelper.Instance.CurrentTEControl,
                spanError,
                true);
        } 

        #endregion

        #region Private

        #region Instrumentation

        #region Record XML Response

        // RecordXmlPNR
        private void RecordXmlPNR(FlowDocument pnrDocument)
        {
            // The document's plain text is passed to the instrumentation plugin under the
            // contentStr key, and the plugin's result is ignored.
            string innerText = UIHelper.Instance.GetTextFromTerminal(pnrDocument);

            var args = new Dictionary<string, object>();
            args.Add(ResourcesShared.contentStr, innerText);

            CoreHelper.Instance.InvokePluginCommand(ResourcesShared.pluginInstrumentation, args);
        }


        #endregion // Record XML Response

        #endregion // Instrumentation
        #endregion

        #endregion

        /// <summary>
        /// Global Operations (Emulate Page)
        /// </summary>        
        /// <returns>Whether the plugin returned results</returns>
        internal bool GlobalOperationsEmulate(string pccToEmulate)
        {

            // The query names the SemScreen interface and the PCC to emulate.
            var queryParameters = new Dictionary<string, object>();

            queryParameters.Add(ResourcesMarketplace.plugin_interfaceName, ResourcesMarketplace.SemScreen);
            queryParameters.Add(ResourcesMarketplace.SemQueryParameterPccToEmulate, pccToEmulate);

            Dictionary<string, object> results = CoreHelper.Instance.InvokePluginCommand(ResourcesMarketplace.plugin_semQueryListingSem, queryParameters);

            // Any non-null result counts as success, even an empty dictionary.
            if (results != null)
            {
                return true;
            }
            return false;
        }

    }
}
