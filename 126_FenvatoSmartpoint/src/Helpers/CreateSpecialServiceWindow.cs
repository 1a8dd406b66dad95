/*
 * Opens the modal Special Services dialog for the current booking file, refreshes the PNR when it
 * closes, and then passes any manual SSRs coded "XML" through two exchange SSR plugin commands.
 * The dialog opens only when the current connection's factory is an ElsavanDesktopFactory and a
 * booking file is available; otherwise the call does nothing. The control supplies its own view
 * model through its DataContext, which is loaded with the selection arguments and also stored in a
 * static field so the Closed handler can check it. The plugin step runs after ShowDialog returns
 * and reads the SSRs left in the view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.CommonLibrary.Controls.SpecialServices.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.SpecialServices.Views;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// Contains methods to handle Special Services dialog box (SI Fields)
    /// </summary>
    public static class CreateSpecialServiceWindow
    {          
        /// <summary>
        /// The special view model
        /// </summary>
        private static SpecialServicesViewModel specialViewModel;

        /// <summary>
        /// The Special Service Window
        /// </summary>
        private static ISmartDialogWindow specialServiceWindow;

        /// <summary>
        /// Creates the Special Services Window
        /// </summary>
        /// <param name="tabIndex">The tab index.</param>
        /// <param name="selectedProgrammaticSsr">The selected programmatic SSR.</param>
        /// <param name="selectedManualSsr">The selected manual SSR.</param>
        /// <param name="selectedOsi">The selected osi.</param>
        /// <param name="currentPersons">The current persons.</param>
        /// <param name="currentSegment">The current segment.</param>
        public static void SpecialServiceWindow(int tabIndex, BookingFileProgrammaticSsr selectedProgrammaticSsr = null, BookingFileManualSsr selectedManualSsr = null, BookingFileOtherSupplementaryInformation selectedOsi = null, ReadOnlyCollection<Person> currentPersons = null, AirSegment currentSegment = null)
        {
            // This type check gates the whole method, and the cast to ElsavanDesktopFactory
            // further down relies on it.
            if (UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory is ElsavanDesktopFactory)
            {
                // A null booking file also leaves the method without showing anything.
                var bookingFile = GetBookingFile();
                if (bookingFile != null)
                {
                    var gds = UIHelper.Instance.CurrentTEControl.Gds;
                    specialServiceWindow = UIHelper.Instance.CreateNewSmartDialogWindow();
                    specialServiceWindow.Title = Properties.Resources.SPECIAL_SERVICES_WINDOW_TITLE;
                    specialServiceWindow.ResizeMode = ResizeMode.NoResize;
                    specialServiceWindow.SizeToContent = SizeToContent.WidthAndHeight;
                    specialServiceWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

                    var specialServicesControl = new SpecialServicesControl();

                    // The control creates its own view model; the cast assumes its DataContext is
                    // a SpecialServicesViewModel and throws otherwise.
                    var specialServiceViewModel = (SpecialServicesViewModel)specialServicesControl.DataContext;
                    var connection = (Fenvato.TravelData.Factory.ElsavanDesktopFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                    // tabIndex picks the opening tab; the optional SSR, OSI, persons and segment
                    // arguments, all null by default, are handed to the view model to preselect
                    // what the dialog shows.
                    specialServiceViewModel.LoadData(connection, bookingFile, tabIndex, gds, selectedProgrammaticSsr, selectedManualSsr, selectedOsi, currentPersons, currentSegment);
                    specialServiceWindow.Content = specialServicesControl;
                    specialServiceWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    specialServiceWindow.ResizeMode = ResizeMode.NoResize;

                    // Stored before ShowDialog so that SpecialServiceWindow_Closed finds a
                    // non-null view model and refreshes the PNR.
                    specialViewModel = specialServiceViewModel;
                    specialServiceWindow.Closed += new System.EventHandler(SpecialServiceWindow_Closed);
                    specialServiceWindow.ShowDialog();

                    // Calling the exchange SSR plugins when an XML manual SSR is present
                    if (specialServiceViewModel.ManualSSRs != null && specialServiceViewModel.ManualSSRs.Any(ssr => ssr.Code == "XML"))
                    {
                        // The check runs on the SSRs as they stand after the dialog closed; a null
                        // list or one with no "XML" code skips both plugins.
                        var parameters = new Dictionary<string, object>()
                        {
                            { "ListOfManualSsrs", specialServiceViewModel.ManualSSRs }
                        };

                        // The first plugin receives the current manual SSRs under
                        // "ListOfManualSsrs" and its result is read back under the same key.
                        var resultCollection = CoreHelper.Instance.InvokePluginCommand("SMARTPOINT_REDSKY_ADDEXCHANGESSRPLUGIN", parameters);

                        // The entry is replaced with the first plugin's list so the second plugin
                        // works on that output; if the returned value is not a
                        // List<BookingFileManualSsr>, the entry becomes null.
                        parameters["ListOfManualSsrs"] = resultCollection["ListOfManualSsrs"] as List<BookingFileManualSsr>;

                        var result = CoreHelper.Instance.InvokePluginCommand("SMARTPOINT_POLOFLIGHTATTACH_EXCHANGESSRPLUGIN", parameters);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the booking file.
        /// </summary>
        /// <returns>The BookingFile object</returns>
        private static BookingFile GetBookingFile()
        {
            // The current connection's factory returns its current booking file; a null result
            // stops SpecialServiceWindow before any window is created.
            var connection = UIHelper.Instance.CurrentTEControl.Connection;
            var currentConnection = connection.CommunicationFactory;
            var bookingFile = currentConnection.RetrieveCurrentBookingFile();
            return bookingFile;
        }

        /// <summary>
        /// Handles the Closed event of the SpecialServiceWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void SpecialServiceWindow_Closed(object sender, EventArgs e)
        {
            if (specialViewModel != null)
            {
                // Removing a new delegate for the same static method detaches the one added in
                // SpecialServiceWindow, since such delegates compare equal, so the handler runs
                // once per window.
                specialServiceWindow.Closed -= new System.EventHandler(SpecialServiceWindow_Closed);

                RefreshPNR();
            }
        }

        /// <summary>
        /// Refreshes the PNR.
        /// </summary>
        private static void RefreshPNR()
        {
            try
            {
                // Any exception from the refresh is caught and shown as an error message box
                // instead of leaving the Closed event handler.
                PnrHelper.Instance.RefreshCurrentBookingFile();
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowMessageBox(ex.Message, MessageBoxImage.Error);
            }
        }
    }
}
