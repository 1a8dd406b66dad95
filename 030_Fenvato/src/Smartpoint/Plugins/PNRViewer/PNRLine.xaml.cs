/*
 * Shows one booking-file search result as a clickable inline Span on a PNR list screen, with its
 * line number, a cancel marker and a formatted first-segment date, all bound from the control
 * itself. A click on the passengers area first switches to the screen's source connection when it
 * differs from the terminal's current one. It then calls the viewer's SetVariablesToFalse and asks
 * the owning PNRViewer plugin to render that booking file. The five Desktop exception types are
 * logged and rethrown; any other failure is logged and shown to the user in a dialog.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;

    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Common;
    using Fenvato.TravelData;
    
    /// <summary>
    /// Interaction logic for PNRLine.xaml
    /// </summary>
    public partial class PNRLine : Span
    {
        #region Properties
        public int LineNumber { get; private set; }
        public string NumberOfSeats { get; private set; }
        public string CanceledValue { get; private set; }
        public string Date { get; private set; }
        public BookingFileSearchResult BookingFileProperty { get; private set; }
        /// <summary>
        /// Owning screen; it supplies the parent plugin and the source connection that are used
        /// when the line is clicked.
        /// </summary>
        private PNRLinesScreen parentScreen;
        #endregion //Properties

        #region Constructor
        public PNRLine(PNRLinesScreen screen, BookingFileSearchResult bookingFile, int lineNumber)
        {
            this.InitializeComponent();

            this.parentScreen = screen;
            this.BookingFileProperty = bookingFile;
            this.LineNumber = lineNumber;

            // Both display strings are computed before DataContext is set, because these
            // properties do not notify bindings.
            this.CanceledValue = this.FormatCanceledValue();
            this.Date = Common.formatedDate(this.BookingFileProperty.FirstSegmentDate);

            this.DataContext = this;
        }
        #endregion //Constructor

        #region Events
        /// <summary>
        /// Returns the two-character "X " for a canceled file and a single space otherwise, so the
        /// two results differ in width.
        /// </summary>
        private string FormatCanceledValue()
        {
            if (this.BookingFileProperty.Canceled)
            {
                return "X ";
            }
            else
            {
                return " ";
            }
        }

        private void DisplayBookingFile()
        {
            PNRViewer viewer = (PNRViewer)this.parentScreen.ParentPlugin;

            // The connection changes only when the screen holds a source connection and it is not
            // the terminal control's current one; a null source leaves the current connection in
            // use.
            if (this.parentScreen.SourceConnection != null && this.parentScreen.SourceConnection != App.UIHelper.CurrentTEControl.Connection)
            {
                viewer.ChangeToSourceConnection(this.parentScreen.SourceConnection);
            }

            viewer.SetVariablesToFalse();

            // A host of Gds.Unknown sends an empty file address, so RenderResults gets only the
            // record locator and the host.
            var fileAddress = this.BookingFileProperty.Host != Gds.Unknown ? this.BookingFileProperty.FileAddress : string.Empty;
            viewer.RenderResults(this.BookingFileProperty.RecordLocator, fileAddress, this.BookingFileProperty.Host, false, false, true);
        }

        private void Passengers_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DisplayBookingFile();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing ListBookingFiles method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing ListBookingFiles method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing ListBookingFiles method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ListBookingFiles method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ListBookingFiles method");
                throw;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
        #endregion
    }
}
