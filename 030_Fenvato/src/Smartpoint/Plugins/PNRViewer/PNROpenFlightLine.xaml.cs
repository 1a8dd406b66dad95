/*
 * Renders an open air segment of the current PNR as an inline Span with clickable parts, bound to
 * properties that are computed once in the constructor. Clicking the origin, destination or status
 * toggles an ExpansionSpan under the line; before attaching its own, this line detaches whichever
 * expander the shared screen records as active. Clicking the segment, the booking class or the
 * low-cost marker passes the segment to host plugin commands, to the seat-map dialog or to the
 * viewer for re-rendering. Plugin calls go through App.HostContainer.InvokePluginCommand with
 * string-keyed parameter dictionaries; Desktop exceptions are logged and rethrown, and other
 * failures are logged and either shown to the user or turned into false.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;

    /// <summary>
    /// Interaction logic for PNROpenFlightLine.xaml
    /// </summary>
    public partial class PNROpenFlightLine : Span
    {
        #region Private Fields
        /// <summary>
        /// Created on the first expansion and reused afterwards, so its close-link handler and its
        /// activators are wired only once.
        /// </summary>
        private ExpansionSpan expander;
        #endregion

        public OpenAirSegment OpenAirSegmentProperty { get; private set; }

        /// <summary>
        /// Shared screen: ActiveExpander records the expansion that is currently attached, and
        /// ParentPlugin is the viewer used for re-rendering.
        /// </summary>
        public CurrentPNRScreen Screen { get; private set; }

        /// <summary>
        /// The segment that follows this one; it is passed with this segment to the hotel and car
        /// search command.
        /// </summary>
        public Segment NextSegmentProperty { get; private set; }
        
        public BookingFile BookingFileProperty { get; private set; }
        
        public string FirstSegmentDate { get; private set; }
        
        public string Status { get; private set; }

        /// <summary>
        /// Holds "$" when the carrier is a low-cost carrier with visual sell enabled and the GDS is
        /// 1G, otherwise a single space, so the bound text has the same width either way.
        /// </summary>
        public string LowCostCarrier { get; private set; }



        #region Constructor
        public PNROpenFlightLine(OpenAirSegment openairSegment, Segment nextSegment, CurrentPNRScreen screen, BookingFile bookingFile)
        {
            this.InitializeComponent();

            this.Screen = screen;

            this.OpenAirSegmentProperty = openairSegment;

            this.NextSegmentProperty = nextSegment;

            this.BookingFileProperty = bookingFile;

            this.FirstSegmentDate = DateTimeHelper.ToTimeString(this.OpenAirSegmentProperty.StartDateTime);

            this.Status = Common.getStatusCode(this.OpenAirSegmentProperty.SegmentStatusCode);

            // When the current GDS is 1G this runs a host plugin command while the line is being
            // built; the result stays fixed for the life of the line.
            this.LowCostCarrier = this.LoadLowCostCarrier(this.OpenAirSegmentProperty.Carrier.Code);

            // Assigned last so every computed display value is in place when the bindings first
            // read.
            this.DataContext = this;
        }
        #endregion

        #region Controls Events

        /// <summary>
        /// Method that activates an expander and positions it near an activator
        /// </summary>
        /// <param name="link">Link that will act as the activator for the expander to show</param>
        private void ActivateExpander(Hyperlink link)
        {
            // An expansion that belongs to another line is detached first, so this line's
            // expansion replaces it; this line's own expander is kept and re-toggled below.
            if (this.Screen.ActiveExpander != null && this.Screen.ActiveExpander != this.expander)
            {
                this.Screen.ActiveExpander.Detach();
            }

            // The first use builds the expander, hooks its close link to this line's handler and
            // registers the three links that can drive it.
            if (this.expander == null)
            {
                this.expander = new ExpansionSpan();

                this.expander.CloseLink.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.CloseLink_PreviewMouseLeftButtonDown);

                this.expander.Activators = new Collection<DependencyObject> { this.OriginLink, this.DestinationLink, this.StatusLink };
            }

            // Attach runs on every activation, including when this line's expander is already
            // showing for another of its links.
            this.expander.Attach(this);

            // The clicked link comes from an 'as' cast, so it is null when the sender is not a
            // Hyperlink.
            this.expander.ToggleActivatorStatus(link);

            // Recorded on the shared screen so that the next activation on a line checking it can
            // detach this one.
            this.Screen.ActiveExpander = this.expander;
        }

        /// <summary>
        /// function that toggle the expander display for a given span
        /// </summary>
        /// <param name="clickedLink">the link which is clicked</param>
        /// <param name="contentSpan">The content for expander</param>
        private void ToggleExpansionDisplay(object clickedLink, Span contentSpan)
        {
            // Opens or switches when there is no expander yet or it is not showing content for
            // this link; a second click on the same link closes it. For example, clicking status
            // shows the status section, clicking origin then activates again for origin, and
            // clicking origin once more detaches.
            if (this.expander == null || (!this.expander.IsContentActive(clickedLink as Hyperlink)))
            {
                this.ActivateExpander(clickedLink as Hyperlink);

                this.expander.ShowContent(contentSpan);
            }
            else
            {
                // Closing also clears the screen's record, so a later activation on another line
                // does not try to detach this expander again.
                this.expander.Detach();

                this.Screen.ActiveExpander = null;
            }
        }

        /// <summary>
        /// Follows the same toggle rule as the Span overload, but the expander gets its content by
        /// processing a terminal entry instead of receiving a prepared Span.
        /// </summary>
        private void ToggleExpansionDisplay(object clickedLink, string terminalEntry)
        {
            if (this.expander == null || (!this.expander.IsContentActive(clickedLink as Hyperlink)))
            {
                this.ActivateExpander(clickedLink as Hyperlink);

                this.expander.ProcessTerminalEntry(terminalEntry);
            }
            else
            {
                this.expander.Detach();

                this.Screen.ActiveExpander = null;
            }
        }

        /// <summary>
        /// handle the mouse down event when we click on control close
        /// </summary>
        /// <param name="sender">related sender mouse down close</param>
        /// <param name="e">arguments of mouse left clic on close</param>
        private void CloseLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The close link takes the same path as a second click in ToggleExpansionDisplay:
            // detach, then clear the screen's record.
            this.expander.Detach();
            this.Screen.ActiveExpander = null;
        }

        private string LoadLowCostCarrier(string carrierCode)
        {
            // Starts as one space so that lines without the marker keep the width of lines that
            // show "$".
            string CarrierIcon = " ";
            string gds = App.UIHelper.CurrentTEControl.CurrentGds;

            // The check short-circuits, so the plugin command runs only when the current GDS
            // string equals 1G, ignoring case. A null CurrentGds throws here before any command
            // runs.
            if (gds.Equals("1G", StringComparison.OrdinalIgnoreCase) && this.IsLowCostCarrierWithVisualSellEnabled(carrierCode))
            {
                CarrierIcon = "$";
            }

            return CarrierIcon;           
        }

        private bool IsLowCostCarrierWithVisualSellEnabled(string carrierCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Carrier", carrierCode);
            // Asks the host to run IsLowCostCarrierWithVisualSellEnabled for this carrier and
            // reads the IsLowCost entry of the reply.
            return this.InvokeMethod("IsLowCostCarrierWithVisualSellEnabled", parameters, "IsLowCost");
        }

        /// <summary>
        /// Returns true only when the reply holds resultKey and that entry is a boolean true. A
        /// missing key, a false value, or any exception from the call or the cast gives false, and
        /// nothing is logged.
        /// </summary>
        private bool InvokeMethod(string method, Dictionary<string, object> parameters, string resultKey)
        {
            bool result = false;
            try
            {
                Dictionary<string, object> requestResult = App.HostContainer.InvokePluginCommand(method, parameters);
                if (requestResult.ContainsKey(resultKey) && (bool)requestResult[resultKey])
                {
                    result = true;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Used by the low-cost marker click; asks the host through the IsLowCostUapiCarrier
        /// command.
        /// </summary>
        private bool IsLowCostCarrierUapi(string carrierCode)
        {
            return this.InvokeIsLowCostCarrier(carrierCode, "IsLowCostUapiCarrier");
        }

        /// <summary>
        /// Second check, reached only when the uapi check returns false; it uses the
        /// IsLowCostInterceptorCarrier command.
        /// </summary>
        private bool IsLowCostCarrierInterceptor(string carrierCode)
        {
            return this.InvokeIsLowCostCarrier(carrierCode, "IsLowCostInterceptorCarrier");
        }
        
        /// <summary>
        /// Unlike InvokeMethod, this rethrows the Desktop exception types after verbose logging.
        /// Only other exceptions are logged, also to the host log, and turned into false.
        /// </summary>
        private bool InvokeIsLowCostCarrier(string carrierCode, string invokationMethod)
        {
            bool result = false;
            Dictionary<string, object> requestResult = new Dictionary<string, object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Carrier", carrierCode);

            try
            {
                requestResult = App.HostContainer.InvokePluginCommand(invokationMethod, parameters);

                // A reply without IsLowCost means false. A value that is present is cast directly,
                // so a non-boolean value throws InvalidCastException; the general handler below
                // catches it and the result stays false.
                if (requestResult.ContainsKey("IsLowCost"))
                {
                    result = (bool)requestResult["IsLowCost"];
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception e)
            {
                Tracing.LogError(e, e.ToString());
                HostContainerClass.Log("Error invoking " + invokationMethod + ": " + e.ToString());
            }

            return result;
        }

        /// <summary>
        /// handle mouse down event on segments on PNR
        /// </summary>
        /// <param name="sender">mouse down relative sender</param>
        /// <param name="e">mouse left clic on segmento argument</param>
        private void Segment_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Dictionary<string, object> requestResult = new Dictionary<string, object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
                        
            // Sends this segment, the following segment and the booking file under the keys
            // Segment, NextSegment and BookingFile.
            parameters.Add("Segment", this.OpenAirSegmentProperty);
            parameters.Add("NextSegment", this.NextSegmentProperty);
            parameters.Add("BookingFile", this.BookingFileProperty);

            try
            {
                // The Desktop exceptions below are logged and rethrown to whoever raised the mouse
                // event; anything else ends in an error dialog.
                requestResult = App.HostContainer.InvokePluginCommand("ShowHotelCarSearch", parameters);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        private void Origin_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Builds a terminal entry from .CR and the origin code: origin LHR gives .CRLHR, which
            // the expander processes and displays.
            this.ToggleExpansionDisplay(sender, ".CR" + OpenAirSegmentProperty.Origin.Code);
        }

        private void Destination_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same pattern for the destination: destination JFK gives .CRJFK.
            this.ToggleExpansionDisplay(sender, ".CR" + OpenAirSegmentProperty.Destination.Code);
        }
        
        private void Status_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new StatusSection is built on every click, even when the click closes the
            // expansion, because the toggle decides only after it receives the section.
            StatusSection status = new StatusSection(this.OpenAirSegmentProperty);
            this.ToggleExpansionDisplay(sender, status);
        }

        private void bookingClassLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The seat-map parameters, the segment number and -1, go to the ViewPoint dialog
            // helper as an object array.
            object[] viewpointParams = new object[2] { this.OpenAirSegmentProperty.SegmentNumber, -1 };

            try
            {
                // The current PNR is re-rendered through the viewer only when the dialog helper
                // returns true, and the screen's ShowAll setting is kept.
                if (Common.ViewPointDialog("SeatMap", viewpointParams))
                {
                    PNRViewer viewer = (PNRViewer)this.Screen.ParentPlugin;
                    viewer.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        private void LowCostCarrier_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The uapi check wins: when it returns true only AddLowCostUapiData runs, and when
            // neither check does the click does nothing. These checks are separate from the
            // visual-sell check that decided whether "$" is shown, and either one may rethrow
            // Desktop exceptions.
            if (this.IsLowCostCarrierUapi(this.OpenAirSegmentProperty.Carrier.Code))
            {
                this.InvokeAddLowCostData("AddLowCostUapiData");
            }
            else if (this.IsLowCostCarrierInterceptor(this.OpenAirSegmentProperty.Carrier.Code))
            {
                this.InvokeAddLowCostData("AddLowCostInterceptorData");
            }
        }

        private void InvokeAddLowCostData(string invokationMethod)
        {
            Dictionary<string, object> requestResult = new Dictionary<string, object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            
            try
            {
                // Sends this segment, the booking file and the viewer's static window to the named
                // add command under the keys Segment, BookingFile and PnrWindow.
                parameters.Add("Segment", this.OpenAirSegmentProperty);
                parameters.Add("BookingFile", this.BookingFileProperty);
                parameters.Add("PnrWindow", PNRViewer.window);
                App.HostContainer.InvokePluginCommand(invokationMethod, parameters);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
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
