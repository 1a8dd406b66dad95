using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;

using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

//The TravelData namespace includes all the classes needed to make an availability search and fetch results


namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    /// <summary>
    /// One line of availability response display
    /// </summary>
    public partial class AvailabilityLine : Span
    {
        /// <summary>
        /// Decode toggles; each click flips one, and the decode section shows the union of those
        /// set.
        /// </summary>
        private string timeFormatPattern = string.Empty;
        private bool showOriginDecode = false;
        private bool showDestinationDecode = false;
        private bool showVendorDecode = false;
        private bool showFlightDecode = false;
        private bool showEquipmentDecode = false;
        private bool showOperatingAirline = false;
        private bool showTechnicalStops = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parentScreen">Screen this av line will be displayed on</param>
        /// <param name="seg">the air segment for this av line</param>
        /// <param name="lineNumber">this av line's position on the screen</param>
        public AvailabilityLine(AvailabilityScreen parentScreen, AirSegment seg, int lineNumber, string timePattern)
        {
            InitializeComponent();

            //store this line's information 
            this.Screen = parentScreen;
            this.LineNumber = lineNumber.ToString();
            this.Segment = seg;
            this.timeFormatPattern = timePattern;

            // Booking classes per group before adjustments; with both the date column and running
            // time shown it drops to 7.
            int availabilityLineMaxLength = 10;

            // if there are departures on an alternate date , we need to account for 6 extra characters
            // one for space, plus dpt 3 char iata, space (1), separator (1) 
            int needDepartureDateSpan = 0;

            //if we are having a DepartureDate Span we have to adjust the length of the Booking class group
            if (this.Screen.DeparturesNotOnRequestedDateExist)
            {
                // The extra date column costs one booking class per group.
                needDepartureDateSpan = -1;
            }
            //else, remove the span
            else
            {
                // Removed on every line when no departure falls on another date, so the columns
                // stay aligned across the screen.
                this.Inlines.Remove(this.DepartureDateSpan);
            }

            //Check if running time is requested
            bool runningTimeRequested = false;
            int runningTimeSpace = 0;
            // Running time is shown only for schedule-sorted results and costs two classes per
            // group.
            if (this.Screen.SearchParameters.SortOrder == ResultSortOrder.ByDepartureTime)
            {
                runningTimeSpace = -2;
                runningTimeRequested = true;
            }

            SetJourneyTime(runningTimeRequested);

            // The width is computed here, before the booking groups are filled, since they depend
            // on it.
            availabilityLineMaxLength = availabilityLineMaxLength + needDepartureDateSpan + runningTimeSpace;

            //If flight is not Sold Out, Cancelled or Past Depart
            if (seg.FlightStatus == FlightStatus.OperationalOrUnknown)
            {
                //set the booking class
                SetBookingClassGroups(availabilityLineMaxLength, runningTimeRequested);
            }
            else
            {
                //else show the Flight status and hide the BookingClass groups
                ShowFlightStatus();
            }

            // Flight messages go on the lines after this one; the span is removed when there are
            // none.
            if (seg.FlightRelatedMessages != null && seg.FlightRelatedMessages.Count > 0)
            {
                this.LoadMessageLines();
            }
            else
            {
                this.Inlines.Remove(this.MessageSpan);
            }

            //DataContext must be set in .cs so parent data binding works
            this.DataContext = this; 
        }

        #region Public Properties
        /// <summary>
        /// the Screen this line will be drawn on
        /// </summary>
        public AvailabilityScreen Screen { get; private set; }

        /// <summary>
        /// the linenumber of this line ( 01-99) as a string
        /// </summary>
        public string LineNumber { get; private set; }

        /// <summary>
        /// the AvailabilityLine is built from an AirSegment
        /// </summary>
        public AirSegment Segment { get; private set; }

        /// <summary>
        /// a Reference to the "to" portion of a connecting flight that was bulit with the same fltno
        /// EX: JFK LHR(ConnectingToLine) ... LHR FRA(ConnectingFromLine)...LHR FRA CDG
        /// This is the parent of a line group
        /// </summary>
        public AvailabilityLine ConnectingToLine { get; set; }

        /// <summary>
        /// reference to the "from" portion of a connecting flight that was bulit with the same fltno
        /// EX: JFK LHR ...LHR(ConnectingFromLine) FRA(ConnectingToLine)... LHR FRA CDG
        /// This is part of a line group, which contains a parentline.
        /// </summary>
        public AvailabilityLine ConnectingFromLine { get; set; }
        #endregion

        #region Simple getters for binding

        /// <summary>
        /// Indicate if the anyport fare is being used
        /// </summary>
        public string AirportChangeIndicator
        {
            // A dash means the connection arrives at a different airport than this flight leaves
            // from.
            get
            {
                string sign = " ";
                if (Segment.ConnectingFromSegment != null && !Segment.ConnectingFromSegment.Destination.Code.Equals(Segment.Origin.Code, StringComparison.OrdinalIgnoreCase))
                {
                    sign = "-";
                }
                return sign;
            }
        }

        /// <summary>
        /// if this is the first line, showthe origin; else return three spaces
        /// </summary>
        public string Origin
        {
            // The origin is blanked only when it repeats the previous leg's arrival, so an airport
            // change still shows the code.
            get
            {
                string origin = "   ";
                if (Segment.ConnectingFromSegment == null || !Segment.ConnectingFromSegment.Destination.Code.Equals(Segment.Origin.Code, StringComparison.OrdinalIgnoreCase))
                {
                    origin = Segment.Origin.Code;
                }
                return origin;
            }
        }

        /// <summary>
        /// start time formatted
        /// </summary>
        public string StartTime
        {
            get
            {
                return Segment.StartDateTime.ToString(timeFormatPattern, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Date Change Indicators
        /// # 1 day later in Apollo
        /// + indicates 1 day later in Elsavan
        /// * 2 days later in Apollo
        /// 2 2 days later in Elsavan
        /// - day earlier
        /// </summary>
        public string DateChangeIndicator
        {
            // Only calendar dates are compared; times are dropped, e.g. 23:30 to 01:10 the next
            // day gives 1.
            get
            {
                string signChange = string.Empty;

                DateTime endDate = this.Segment.EndDateTime;
                DateTime ed = new DateTime(endDate.Year, this.Segment.EndDateTime.Month, this.Segment.EndDateTime.Day);
                DateTime beginDate = this.Segment.StartDateTime;
                DateTime sd = new DateTime(beginDate.Year, this.Segment.StartDateTime.Month, this.Segment.StartDateTime.Day);

                TimeSpan dateDif = ed.Subtract(sd);

                // Differences outside -1 to 2 leave the indicator empty.
                switch (dateDif.Days)
                {
                    case -1:
                        signChange = "-";
                        break;
                    case 0:
                        signChange = " ";
                        break;
                    case 1:
                        // The symbol depends on the host system code of the current connection.
                        if (App.UIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo)
                        {
                            signChange = "+";
                        }
                        else
                        {
                            signChange = "#";
                        }
                        break;
                    case 2:
                        if (App.UIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo)
                        {
                            signChange = "2";
                        }
                        else
                        {
                            signChange = "*";
                        }
                        break;
                }
                return signChange;
            }
        }

        /// <summary>
        /// end time formatted
        /// </summary>
        public string EndTime
        {
            get
            {
                return Segment.EndDateTime.ToString(timeFormatPattern, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Operation carrier code exists
        /// </summary>
        public string OperatingCarrierSymbol
        {
            // This getter also detaches the click handler and box when there is no operating
            // carrier, so it runs as part of binding.
            get
            {
                string opCarrierCode;

                if (Segment.OperatedBy != null)
                {
                    opCarrierCode = "@";
                }
                else //if no second operating, don't show a link
                {
                    opCarrierCode = " ";
                    OperatingCarrierRun.Style = new Style();//don't draw the rectangle
                    OperatingCarrierLink.PreviewMouseLeftButtonDown -= this.OperatedByLink_PreviewMouseLeftButtonDown;
                }

                return opCarrierCode;
            }
        }

        /// <summary>
        /// returns flight number padded with spaces, max 4 chars
        /// </summary>
        public string FlightNumber
        {
            get
            {
                // Right-aligned to four characters, e.g. 12 becomes "  12"; longer numbers are not
                // cut.
                return Segment.FlightNumber.ToString().PadLeft(4, ' ');
            }
        }

        /// <summary>
        /// Gets flight information like flight duration, departure, arrival and elapsed flying time
        /// </summary>
        public string FlightInfo
        {
            // Blank when no terminals or flying time are known; a MinValue or zero duration counts
            // as unknown.
            get
            {
                string flightInfo = string.Empty;

                //Gets flight departure info
                if (!string.IsNullOrEmpty(Segment.OriginTerminal))
                {
                    flightInfo += "Departs " + Segment.Origin.Code + " Terminal " + Segment.OriginTerminal;
                    flightInfo += !string.IsNullOrEmpty(Segment.DestinationTerminal) ? " - " : string.Empty;
                }

                //Gets flight arrival info
                if (!string.IsNullOrEmpty(Segment.DestinationTerminal))
                {
                    flightInfo += "Arrives " + Segment.Destination.Code + " Terminal " + Segment.DestinationTerminal;
                }

                //If a flying time is reported, show it
                if (Segment.Duration != TimeSpan.MinValue && Segment.Duration != TimeSpan.Zero)
                {
                    if (!string.IsNullOrEmpty(flightInfo))
                    {
                        flightInfo += Environment.NewLine;
                    }

                    // Hours exclude whole days, so 25:10 shows as 1:10.
                    flightInfo += "Elapsed Flying Time: " + Segment.Duration.Hours.ToString() + ":" + Segment.Duration.Minutes.ToString("00");
                }

                return flightInfo;
            }
        }

        /// <summary>
        /// Gets the segment - booking classes returned in group #1
        /// </summary>
        public List<AirBookingClass> BookingClassesGroup1 { get; set; }

        /// <summary>
        /// Gets the segment - booking classes returned in group #2
        /// </summary>
        public List<AirBookingClass> BookingClassesGroup2 { get; set; }

        /// <summary>
        /// Gets the segment - booking classes returned in group #3
        /// </summary>
        public List<AirBookingClass> BookingClassesGroup3 { get; set; }

        /// <summary>
        /// Gets the segment - booking classes returned in group #4
        /// </summary>
        public List<AirBookingClass> BookingClassesGroup4 { get; set; }

        /// <summary>
        /// Gets the number of technical stops for the flight
        /// </summary>
        public string NumberOfTechnicalStops
        {
            // With no stops the link is switched off here, and the "#" format renders zero as an
            // empty string.
            get 
            { 
                if (Segment.NumberOfTechnicalStops == 0)
                {
                    TechnicalStopsLink.PreviewMouseLeftButtonDown -= this.NumberOfTechnicalStops_PreviewMouseLeftButtonDown;
                    TechnicalStopsSmartRun.Style = new Style();
                }

                return Segment.NumberOfTechnicalStops.ToString("#");
            }
        }

        /// <summary>
        /// Indicates that the availability is carrier specific and wide availability links can be added to the results
        /// </summary>
        public string CarrierLinkIndicator
        {
            get
            {
                string carrierLinkIndicator = " ";
                // B means both carrier specific and last seat availability are possible; C only
                // the first.
                if (Segment.CarrierSpecificAvailabilityPossible && Segment.LastSeatAvailabilityPossible)
                {
                    carrierLinkIndicator = "B";
                }
                else if (Segment.CarrierSpecificAvailabilityPossible)
                {
                    carrierLinkIndicator = "C";
                }
                return carrierLinkIndicator;
            }
        }

        /// <summary>
        /// Indicates that the availability is from cache on the company's internal booking system
        /// </summary>
        public string InsideLinkIndicator
        {
            get
            {
                if (Segment.AvailabilitySource != AvailabilitySource.Direct)
                {
                    return " ";
                }
                return "*";
            }
        }

        /// <summary>
        /// Indicates that itinerary including these segments can be sold as an E-Ticket
        /// </summary>
        public string ElectronicTicketIndicator
        {
            get
            {
                if (Segment.IsETicketEligible)
                {
                    return "E";
                }
                return " ";
            }
        }
        #endregion

        /// <summary>
        /// return all lines that are conecting to the current line; eg. gets all the connections for an itinerary
        /// </summary>
        /// <returns></returns>
        public System.Collections.ObjectModel.Collection<AvailabilityLine> GetLineGroup()
        {
            // Walks back to the first leg, then forward, so any line of an itinerary returns the
            // same ordered group.
            System.Collections.ObjectModel.Collection<AvailabilityLine> allLinesForGroup = new System.Collections.ObjectModel.Collection<AvailabilityLine>();

            // what if this is not the first line
            AvailabilityLine firstLine = this;

            // find the first line in the flight
            for (AvailabilityLine current = ConnectingFromLine; current != null; current = current.ConnectingFromLine)
            {
                firstLine = current;
            }

            // add first line
            allLinesForGroup.Add(firstLine);

            // add each subsequent line in an itinerary
            for (AvailabilityLine current = firstLine.ConnectingToLine; current != null; current = current.ConnectingToLine)
            {
                allLinesForGroup.Add(current);
            }

            return allLinesForGroup;
        }

        #region Booking Class Selection Actions
        /// <summary>
        /// Deselect all bookingclasses in this line
        /// </summary>
        public void DeselectBookingClasses()
        {
            if (this.BicGroup1 != null)
            {
                this.BicGroup1.DeselectClasses();
            }
            if (this.BicGroup2 != null)
            {
                this.BicGroup2.DeselectClasses();
            }
            if (this.BicGroup3 != null)
            {
                this.BicGroup3.DeselectClasses();
            }
            if (this.BicGroup4 != null)
            {
                this.BicGroup4.DeselectClasses();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Configure and display the Journey Time and Running Time content
        /// </summary>
        private void SetJourneyTime(bool isTimeRequested)
        {
            // Without running time the run is removed, not just left empty.
            if (!isTimeRequested)
            {
                this.Inlines.Remove(this.JourneyTimeRun);
            }
            else
            {
                //if this is not the first line in a group
                if (this.Segment.ConnectingFromSegment != null)
                {
                    //hide journeyTime for connection flights
                    this.JourneyTimeRun.BoundText = "----";
                }
                else
                { 
                    //else, display journeyTime for the flight or for the first flight in an itinerary
                    this.JourneyTimeRun.BoundText = Segment.JourneyTime.Hours.ToString() + Segment.JourneyTime.Minutes.ToString("00"); 
                }
            }
        }

        /// <summary>
        /// Sets the booking classes.
        /// </summary>
        private void SetBookingClassGroups(int groupMax, bool isJourneyTimeRequested)
        {
            BookingClassesGroup1 = new List<AirBookingClass>();
            BookingClassesGroup2 = new List<AirBookingClass>();
            BookingClassesGroup3 = new List<AirBookingClass>();
            BookingClassesGroup4 = new List<AirBookingClass>();

            //Group#1 - Load booking classes for columns 1 through groupMax
            for (int i = 0; i < groupMax && i < Segment.BookingClassAvailability.Count; i++)
            {
                AirBookingClass bookingClass = Segment.BookingClassAvailability[i];
                BookingClassesGroup1.Add(bookingClass);
            }

            //Group#2- Load booking classes for columns (1*groupMax +1) through (groupMax*2)
            for (int i = groupMax; i < (groupMax * 2) && i < Segment.BookingClassAvailability.Count; i++)
            {
                AirBookingClass bookingClass = Segment.BookingClassAvailability[i];
                BookingClassesGroup2.Add(bookingClass);
            }

            //Group#3- Load booking classes for columns (groupMax*2)+1 through (groupMax*3)
            for (int i = (groupMax * 2); i < (groupMax * 3) && i < Segment.BookingClassAvailability.Count; i++)
            {
                AirBookingClass bookingClass = Segment.BookingClassAvailability[i];
                BookingClassesGroup3.Add(bookingClass);
            }

            //Group#4 - Load booking classes for columns (groupMax*3)+1 through (groupMax*4)
            for (int i = (groupMax * 3); i < (groupMax * 4) && i < Segment.BookingClassAvailability.Count; i++)
            {
                AirBookingClass bookingClass = Segment.BookingClassAvailability[i];
                BookingClassesGroup4.Add(bookingClass);
            }

            BicGroup1.MaximumNumberOfBookingClasses = groupMax;
            BicGroup1.IsJourneyTimeRequested = isJourneyTimeRequested;
            BicGroup1.BookingClasses = this.BookingClassesGroup1;

            // Empty groups are removed from the line so no blank columns appear; group 1 always
            // stays.
            if (BookingClassesGroup2.Count > 0)
            {
                BicGroup2.MaximumNumberOfBookingClasses = groupMax;
                BicGroup2.IsJourneyTimeRequested = isJourneyTimeRequested;
                this.BicGroup2.BookingClasses = this.BookingClassesGroup2;
            }
            else
            {
                this.Inlines.Remove(this.BicGroup2);
            }

            if (BookingClassesGroup3.Count > 0)
            {
                BicGroup3.MaximumNumberOfBookingClasses = groupMax;
                BicGroup3.IsJourneyTimeRequested = isJourneyTimeRequested;
                this.BicGroup3.BookingClasses = this.BookingClassesGroup3;
            }
            else
            {
                this.Inlines.Remove(this.BicGroup3);
            }

            if (BookingClassesGroup4.Count > 0)
            {
                BicGroup4.MaximumNumberOfBookingClasses = groupMax;
                BicGroup4.IsJourneyTimeRequested = isJourneyTimeRequested;
                this.BicGroup4.BookingClasses = this.BookingClassesGroup4;
            }
            else
            {
                this.Inlines.Remove(this.BicGroup4);
            }
        }
        #endregion

        #region Link Actions
        /// <summary>
        /// Origin function
        /// </summary>
        private void OriginLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.showOriginDecode = !this.showOriginDecode;
            this.UpdateDecodeSection();
        }


        /// <summary>
        /// Destination function
        /// </summary>
        private void DestinationLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.showDestinationDecode = !this.showDestinationDecode;
            this.UpdateDecodeSection();
        }

        /// <summary>
        /// Show marketing airline decode function
        /// </summary>
        private void VendorLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.showVendorDecode = !this.showVendorDecode;
            this.UpdateDecodeSection();
        }

        /// <summary>
        /// Show flight number decode function
        /// </summary>
        private void FlightLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.showFlightDecode = !this.showFlightDecode;
            this.UpdateDecodeSection();
        }

        /// <summary>
        /// Show grooup A equipment function
        /// </summary>
        private void EquipmentLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.showEquipmentDecode = !this.showEquipmentDecode;
            this.UpdateDecodeSection();
        }

        /// <summary>
        /// Show number of tech stops
        /// </summary>
        private void NumberOfTechnicalStops_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.showTechnicalStops = !this.showTechnicalStops;
            this.UpdateDecodeSection();
        }

        /// <summary>
        /// Operated By Link Code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OperatedByLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.showOperatingAirline = !this.showOperatingAirline;
            this.UpdateDecodeSection();
        }

        #endregion

        #region Update Decode Section
        /// <summary>
        /// refresh what is displayed in the decode section
        /// </summary>
        private void UpdateDecodeSection()
        {
            // use the call factory to retrieve segment decodes
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            // Segment details are loaded before the decode is built, on each toggle.
            factory.SetSegmentDetails(this.Segment);

            // The decode section is always the last inline, so it is replaced rather than stacked.
            if (this.Inlines.LastInline.GetType() == typeof(DecodeSection))
            {
                this.Inlines.Remove(this.Inlines.LastInline);
            }

            // When all toggles are off the section simply stays removed.
            if (showOriginDecode || showDestinationDecode || showVendorDecode || showFlightDecode || showEquipmentDecode || showOperatingAirline || showTechnicalStops)
            {
                DecodeSection decodes = new DecodeSection(this.Segment, showOriginDecode, showDestinationDecode, showVendorDecode, showFlightDecode, showEquipmentDecode, showOperatingAirline, showTechnicalStops);
                this.Inlines.Add(decodes);
            }
        }
        #endregion

        #region Flight Status Related Methods
        /// <summary>
        /// Shows the current status of the flight in the flight response.</summary>
        private void ShowFlightStatus()
        {
            // A flight that is not open for sale shows a status text in place of classes and
            // indicators.
            this.Inlines.Remove(this.BicGroup1);
            this.Inlines.Remove(this.BicGroup2);
            this.Inlines.Remove(this.BicGroup3);
            this.Inlines.Remove(this.BicGroup4);
            this.Inlines.Remove(this.LinkAndTicketIndicatorsSpan);
                       
            this.FlightStatusSmartRun.BoundText = this.GetFlightStatusDescription();
        }

        /// <summary>
        /// Retrieves a description of the Flight status based on the status code.</summary>
        private string GetFlightStatusDescription()
        {
            string statusDescription;
            switch (Segment.FlightStatus)
            {
                case FlightStatus.Canceled:
                    statusDescription = "FLIGHT CANCELLED";
                    break;
                case FlightStatus.Departed:
                    statusDescription = "FLIGHT DEPARTED"; ;
                    break;
                case FlightStatus.PastScheduledDeparture:
                    statusDescription = "PAST SCHED DEPARTURE";
                    break;
                case FlightStatus.NoClassesReturned:
                    statusDescription = "NO CLASSES RETURNED";
                    break;
                case FlightStatus.Boarding:
                    statusDescription = "FLIGHT BOARDING";
                    break;
                // Statuses without a text show nothing.
                default:
                    statusDescription = string.Empty;
                    break;
            }
            return statusDescription;
        }
        #endregion

        /// <summary>
        /// Loads flight related messages as part of availability response.
        /// </summary>
        private void LoadMessageLines()
        {
            foreach (string line in Segment.FlightRelatedMessages)
            {
                // Each message is indented three spaces and ends with a line break.
                this.MessageSpan.Inlines.Add("   " + line);
                this.MessageSpan.Inlines.Add(new LineBreak());
            }
        }      
    }
}
