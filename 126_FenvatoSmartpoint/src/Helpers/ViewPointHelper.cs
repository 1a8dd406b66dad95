using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// Helper for ViewPoint.NET
    /// </summary>
    public static class ViewPointHelper
    {
        /// <summary>
        /// SeatMap
        /// </summary>
        public const string SEAT_DIALOG = "SeatMap";

        /// <summary>
        /// Associated ViewPoint 
        /// </summary>
        public const int ASSOCIATED_VIEWPOINT = 0;

        /// <summary>
        /// Unassociated ViewPoint 
        /// </summary>
        public const int UNASSOCIATED_VIEWPOINT = 1;

        /// <summary>
        /// Notepad ViewPoint 
        /// </summary>
        public const int NOTEPAD_VIEWPOINT = 2;

        /// <summary>
        /// Invoice ViewPoint 
        /// </summary>
        public const int INVOICE_VIEWPOINT = 3;

        /// <summary>
        /// Review ViewPoint 
        /// </summary>
        public const int REVIEW_VIEWPOINT = 5;

        /// <summary>
        /// Remarks
        /// </summary>
        public const string REMARKS_DIALOG = "RemarksDlg";

        /// <summary>
        /// Name ViewPoint 
        /// </summary>
        public const int NAMES_VIEWPOINT = 0;

        /// <summary>
        /// Member ViewPoint 
        /// </summary>
        public const int MEMBER_VIEWPOINT = 1;

        /// <summary>
        /// Phone ViewPoint 
        /// </summary>
        public const int PHONE_VIEWPOINT = 2;

        /// <summary>
        /// Address ViewPoint 
        /// </summary>
        public const int ADDRESS_VIEWPOINT = 3;

        /// <summary>
        /// Ticket ViewPoint 
        /// </summary>
        public const int TICKET_VIEWPOINT = 4;

        /// <summary>
        /// Form ViewPoint 
        /// </summary>
        public const int FORM_VIEWPOINT = 5;

        /// <summary>
        /// Email ViewPoint 
        /// </summary>
        public const int EMAIL_VIEWPOINT = 6;

        /// <summary>
        /// Custom Dialogs
        /// </summary>
        public const string CUSTOM_DIALOG = "CustDlg";

        /// <summary>
        /// Edit SSR
        /// </summary>
        public const string EDIT_SSR = "EditSSR";

        /// <summary>
        /// Edit OSI
        /// </summary>
        public const string EDIT_OSI = "EditOSI";

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance can execute seat map.
        /// </summary>
        /// <value><c>true</c> if this instance can execute seat map; otherwise, <c>false</c>.</value>
        public static bool CanExecuteSeatMap
        {
            // Unlike SeatMapHelper.CanExecuteSeatMap, this does not refresh first. It reads
            // whatever the last call to RefreshBookingFileHasAirSerments stored.
            get { return IsDefaultConnection && BookingFileHasAirSerments; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can execute special services.
        /// </summary>
        /// <value><c>true</c> if this instance can execute special services; otherwise, <c>false</c>.</value>
        public static bool CanExecuteSpecialServices
        {
            get
            {
                // Both flags are refreshed before they are read, so the result reflects the
                // current booking file rather than cached values.
                RefreshBookingFileHasAirSerments();
                RefreshBookingFileHasPassengers();
                return BookingFileHasPassengers && BookingFileHasAirSerments;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is default connection.
        /// </summary>
        /// <value><c>true</c> if this instance is default connection; otherwise, <c>false</c>.</value>
        private static bool IsDefaultConnection
        {
            get
            {
                // Seat maps are allowed only when the terminal's connection type has the same Id
                // as the default available one. CurrentTEControl and its Connection are
                // dereferenced without null checks.
                return
                    CoreHelper.Instance.TerminalCommunication.GetDefaultAvalilableConnectionType.Id ==
                    UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Id;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [booking file has air serments].
        /// </summary>
        /// <value><c>true</c> if [booking file has air serments]; otherwise, <c>false</c>.</value>
        public static bool BookingFileHasAirSerments { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [booking file has passengers].
        /// </summary>
        /// <value><c>true</c> if [booking file has passengers]; otherwise, <c>false</c>.</value>
        public static bool BookingFileHasPassengers { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the booking file has air serments.
        /// </summary>
        public static void RefreshBookingFileHasAirSerments()
        {
            // Open air segments count as well as ordinary air segments. Any null step in the chain
            // yields false.
            BookingFileHasAirSerments = PnrHelper.Instance.CurrentPnrViewerControl != null &&
                                        PnrHelper.Instance.CurrentPnrViewerControl.BookingFile != null &&
                                        PnrHelper.Instance.CurrentPnrViewerControl.BookingFile.Segments != null &&
                                        PnrHelper.Instance.CurrentPnrViewerControl.BookingFile.Segments.Any(
                                            s => s is AirSegment || s is OpenAirSegment);
        }

        /// <summary>
        /// Refreshes the booking file has passengers.
        /// </summary>
        public static void RefreshBookingFileHasPassengers()
        {
            // An empty passenger list yields false, the same as a missing one.
            BookingFileHasPassengers = PnrHelper.Instance.CurrentPnrViewerControl != null &&
                                       PnrHelper.Instance.CurrentPnrViewerControl.BookingFile != null &&
                                       PnrHelper.Instance.CurrentPnrViewerControl.BookingFile.Passengers != null &&
                                       PnrHelper.Instance.CurrentPnrViewerControl.BookingFile.Passengers.Count > 0;
        }

        /// <summary>
        /// Refreshes the PNR.
        /// </summary>
        public static void RefreshPNR()
        {
            // The booking file is refreshed only when the PNR viewer plugin flag is stored and
            // true. Otherwise nothing happens.
            if (IsPNRViewerPluginPresent())
                PnrHelper.Instance.RefreshCurrentBookingFile();
        }

        private static bool IsPNRViewerPluginPresent()
        {
            ReadOnlyCollection<object> keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            return keys.Contains(CoreHelper.PNRViewerPluginPresent)
                   &&
                   (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(CoreHelper.PNRViewerPluginPresent);
        }

        /// <summary>
        /// Open ViewPoint Dialogs
        /// </summary>
        /// <param name="nameMethod">Dialog Name</param>
        /// <param name="args">Parameters</param>
        public static bool ViewPointDialog(string nameMethod, object[] args)
        {
            // When the app is not embedded in the desktop, the desktop window is maximised first
            // so the dialog opens on top of it.
            if (!Settings.Default.EmbedInDesktop)
            {
                UIHelper.Instance.MaximizeElsavanDesktop(true);
            }
            // The COM path is used only when managed communications are off. Otherwise control
            // falls through to the notice below.
            if (!Settings.Default.UseManagedCommunications)
            {
                // The factory type must match exactly; a derived factory type would take the
                // notice branch.
                if (UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory.GetType().Equals(typeof(ElsavanDesktopFactory))) {
                    // Late-bound COM object created by ProgID. ShowViewPointSync is invoked before
                    // the named dialog method, with the args passed as given.
                    var viewpoint = System.Type.GetTypeFromProgID("ViewPoint.Legacy");
                    var obj = Activator.CreateInstance(viewpoint);
                    viewpoint.InvokeMember("ShowViewPointSync", BindingFlags.InvokeMethod, null, obj, null);
                    var viewpointDialog = viewpoint.InvokeMember(nameMethod, BindingFlags.InvokeMethod, null, obj, args);
                    // The dialog's return value is cast directly to bool, so a null or non-bool
                    // result throws.
                    return (bool)viewpointDialog;
                }
                else
                {
                    // API Connection StandaloneSmartpoint with Call Dialogs Post PNR False
                    var message = Smartpoint.Properties.Resources.ELSAVANDESKTOP_MESSAGE;
                    // Any other communication factory cannot host these dialogs, so the user gets
                    // a notice and the call returns false.
                    UIHelper.Instance.ShowMessageBox(message);
                    return false;
                }
               
               

            }

            // With managed communications on, the dialogs are never opened: an information notice
            // is shown and false is returned.
            var message2 = Smartpoint.Properties.Resources.QUICKCOMMANDDISABLEELSAVAN;
            UIHelper.Instance.ShowMessageBox(message2, System.Windows.MessageBoxImage.Asterisk);
            return false;
        }

        #endregion
    }
}
