using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.Factory;
using Fenvato.DesktopHelper;
using Fenvato.CrypticConverter;
using ElsavanFactory = Fenvato.TravelData.Factory.ElsavanFactory;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    /// <summary>
    /// Interaction logic for ShoppingOption.xaml
    /// A ShoppingOption represents a booking option that you see in the results.
    /// It has a detail section which is collapsed by default.
    /// On a book or rebook, selected segments will be sold and then a filing
    /// of ATC will be performed.
    /// The response to the book/rebook and the filing results are displayed in
    /// a nicely formatted screen called BookResponseScreen.
    /// </summary>
    public partial class ShoppingOption : Span
    {
        // Each section of the ShoppingOption is either visible or not
        private bool isDetailSectionVisible = false;
        private bool isRulesSectionVisible = false;

        // Standard formatting for monetary amounts
        NumberFormatInfo usaNumberFormat = new CultureInfo("en-US", false).NumberFormat;

        // These segments are used in SellSegments  
        Collection<AirSegment> segments = new Collection<AirSegment>();

        /// <summary>
        /// This initializes a ShoppingOption class which represents the data for one booking option
        /// </summary>
        /// <param name="shopOption">booking option data</param>
        /// <param name="isUnbookedRequest">this was not a rebook request</param>
        /// <param name="isMoreDisplay">if this is being used to display more options</param>
        /// <param name="lineNumber">used for display and to reference the option on book/rebook</param>
        public ShoppingOption(FlightShopOption shopOption, bool isUnbookedRequest,
            bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, 
            int lineNumber, bool isSameDayFlights)
        {
            // this call is required here
            InitializeComponent();

            IsUnbookedRequest = isUnbookedRequest;
            IsMoreDisplay = isMoreDisplay;
            IsBestBuyDisplay = isBestBuyDisplay;
            IsSameDayFlights = isSameDayFlights;
            LineNumber = lineNumber;
            ShopOption = shopOption;
            ItineraryIndex = itineraryIndex;
            
            // this hooks the bindings
            this.DataContext = this;

            // Without a fare quote only the heading and message are shown; the total, segments and
            // links are removed and the constructor returns early, so no segments are loaded and
            // SellSegments has nothing to sell.
            if (ShopOption.FareQuote != null)
            {
                // Fills the segments collection that SellSegments later uses; the message line is
                // loaded after it because LoadSegments may set "FLIGHT SEGMENTS NOT FOUND" when
                // there are no itineraries.
                LoadSegments(itineraryIndex);
                LoadMessageLine();
            }
            else
            {
                Inlines.Remove(TotalAmountSpan);
                Inlines.Remove(MainDataSpan);
                LoadMessageLine();
                Inlines.Add(new LineBreak());
                return;
            }

            // Ground time is shown only for same-day flights, and GroundTime only has a value when
            // the chosen itinerary has at least two flight groups.
            if (!isSameDayFlights)
            {
                MainDataSpan.Inlines.Remove(GroundTimeSpan);
            }

            if (!shopOption.AllowBook)
            {
                // The spacer is filled before the link is removed so the columns of the remaining
                // links keep their positions.
                EnableBookLinkSpacer();
                MainDataSpan.Inlines.Remove(BookLink);
            }
        
            // Rebook is offered only for a request that was already booked and an option that
            // allows it.
            if (isUnbookedRequest || !shopOption.AllowRebook)
            {
                EnableRebookLinkSpacer();
                MainDataSpan.Inlines.Remove(RebookLink);
            }

            // More is hidden inside a More display, so only one level of More can be opened, and
            // also when there is no second itinerary to show.
            if (IsMoreDisplay || shopOption.ItineraryOptions.Count < 2)
            {
                MainDataSpan.Inlines.Remove(MoreLink);
            }
        }

        public bool IsUnbookedRequest { get; private set; }

        public bool IsMoreDisplay { get; set; }

        public bool IsBestBuyDisplay { get; set; }

        public bool IsSameDayFlights { get; set; }

        public int LineNumber { get; private set; }

        public int ItineraryIndex { get; private set; }

        public FlightShopOption ShopOption { get; private set; }

        /// <summary>
        /// Gets the segment lines of the option, in the order shown.
        /// </summary>
        public IList<ShoppingSegment> SegmentList
        {
            get { return this.SegmentsSpan.Inlines.OfType<ShoppingSegment>().ToList(); }
        }

        public string MoreLinkText
        {
            get
            {
                // Gives the localized link text followed by "*" and the line number, e.g. "*3"
                // after the text for line 3.
                return Application.Current.FindResource("MORE_LINK") + "*" + LineNumber.ToString();
            }
        }

        public string OptionHeading
        {
            get
            {
                string heading = string.Empty;

                if (IsMoreDisplay)
                {
                    heading = "MORE " + LineNumber.ToString();
                }
                else
                {
                    heading += "PRICING OPTION " + LineNumber.ToString();

                    if (IsBestBuyDisplay)
                    {
                        // The trailing blanks are fixed padding that keeps the columns of the
                        // heading aligned.
                        heading += " - BOOKED ITIN      ";
                    }

                    heading += "  ";

                    // set indicative status of private fares
                    if (ShopOption.FareQuote != null && ShopOption.FareQuote.Fares.Count > 0 && ShopOption.FareQuote.Fares[0].PrivateFareQuoted)
                    {
                        heading += " *PRIVATE FARE USED*";
                    }
                    else
                    {
                        // Blank padding that takes the place of the private-fare marker so
                        // headings line up whether or not the marker is shown.
                        heading += "                    ";
                    }
                }
                return heading;
            }
        }

        public string TotalAmount
        {
            get
            {
                // Always formatted with en-US rules and two decimals, whatever the UI culture,
                // e.g. 1234.5 gives "1234.50".
                return String.Format(usaNumberFormat, "{0:0.00}", ShopOption.FareQuote.TotalFareAmount);
            }
        }

        public string PassengerTypes
        {
            get
            {
                string passengerTypes = string.Empty;

                foreach (Airfare fare in ShopOption.FareQuote.Fares)
                {
                    switch (fare.PassengerType)
                    {
                        case Fenvato.TravelData.PassengerType.Adult:
                            passengerTypes += "ADT ";
                            break;
                        case Fenvato.TravelData.PassengerType.Child:
                            passengerTypes += "CNN ";
                            break;
                        case Fenvato.TravelData.PassengerType.Infant:
                            passengerTypes += "INF ";
                            break;
                        case Fenvato.TravelData.PassengerType.Other:
                            // For any other passenger type the fare's own code is shown as given;
                            // each code ends with a space, so the string has a trailing blank.
                            passengerTypes += fare.SpecificPassengerTypeCode + " ";
                            break;
                    }
                }
                return passengerTypes;
            }
        }

        public string GroundTime
        {
            get
            {
                return GetGroundTime();
            }
        }

        private void EnableBookLinkSpacer()
        {
            string bookLink = Application.Current.FindResource("BOOK_LINK").ToString();
            // Example: a 4-character link text gives a 6-space spacer.
            int length = bookLink.Length + 2;  // add 2 for space + >
            string spacer = string.Empty.PadLeft(length, ' ');
            BookLinkSpacer.Text = spacer;
        }

        private void EnableRebookLinkSpacer()
        {
            string bookLink = Application.Current.FindResource("REBOOK_LINK").ToString();
            int length = bookLink.Length + 2;  // add 2 for space + >
            string spacer = string.Empty.PadLeft(length, ' ');
            RebookLinkSpacer.Text = spacer;
        }

        private void LoadMessageLine()
        {
            if (!string.IsNullOrEmpty(ShopOption.Message))
            {
                // Padded to 39 characters so the total and passenger types that follow line up in
                // one column.
                Message.Text = ShopOption.Message.ToUpper().PadRight(39, ' ');
            }
            else
            {
                // The message line stays, even when empty, for a best-buy option.
                if (!ShopOption.IsBestBuyOption)
                {
                    this.Inlines.Remove(MessageLine);
                }
            }
        }

        private void LoadSegments(int itineraryIndex)
        {
            // With no itinerary options, nothing is listed and the existing message is kept; only
            // an empty message is replaced.
            if (ShopOption.ItineraryOptions.Count == 0)
            {
                if (string.IsNullOrEmpty(ShopOption.Message))
                {
                    ShopOption.Message = "FLIGHT SEGMENTS NOT FOUND";
                }
                return;
            }

            int segmentIndex = 0;

            Collection<AirVendor> BlacklistedCarriers = new Collection<AirVendor>();

            FlightGroupCollection FlightGroupCollection = this.ShopOption.ItineraryOptions[itineraryIndex];

            foreach (FlightGroup group in FlightGroupCollection)
            {
                foreach (AirSegment segment in group)
                {
                    // Numbering starts at 1 and runs across all flight groups of the itinerary,
                    // not per group.
                    segmentIndex++;

                    SegmentsSpan.Inlines.Add(new ShoppingSegment(segment, segmentIndex));

                    segments.Add(segment);

                    // Carrier codes are compared without regard to case. A carrier gets one banned
                    // line per segment it flies, so it can appear more than once.
                    if (ShopOption.BlacklistedCarriers != null && ShopOption.BlacklistedCarriers.Any(e => e.Code.Equals(segment.Carrier.Code, StringComparison.OrdinalIgnoreCase)))
                    {
                        BlacklistedCarriers.Add(segment.Carrier);
                    }
                }
            }

            foreach (AirVendor bannedCarrier in BlacklistedCarriers)
            {
                BlacklistedCarriersSpan.Inlines.Add(bannedCarrier.Code.ToUpper() + " BANNED FROM OPERATING WITHIN THE EU");
                BlacklistedCarriersSpan.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Attmpts to rebook the itinerary selected for a booking option
        /// Only available for Best Buy Itineraries
        /// </summary>
        /// <param name="screen">this displays the results of the rebook attempt</param>
        /// <returns></returns>
        private bool RebookSegmentsAndAddResponse(BookResponseScreen screen)
        {
            bool sellSuccess = true;

            try
            {
                string failureMessage = string.Empty;

                // failureMessage is set only when the rebook returns false.
                sellSuccess = RebookBestBuyItinerary(out failureMessage);

                if (sellSuccess)
                {
                    screen.SellSpan.Inlines.Add("REBOOK SUCCESSFUL");
                }
                else
                {
                    screen.SellSpan.Inlines.Add(failureMessage);
                }
            }
            catch (Exception x)
            {
                // An unexpected error is shown in a dialog and counts as a failed rebook, so no
                // fare is filed.
                App.UIHelper.ShowMessageDialog(x.Message);
                return false;
            }

            return sellSuccess;
        }

        /// <summary>
        /// Attempts to sell the air segments selected for the booking option
        /// </summary>
        /// <param name="screen">this displays the results of the sell attempt</param>
        /// <param name="cancelExisting">was this sell a rebook attempt</param>
        /// <returns></returns>
        private bool SellSegmentsAndAddResponse(BookResponseScreen screen, bool cancelExisting)
        {
            bool sellSuccess = true;

            try
            {
                if (cancelExisting)
                {
                    // Existing segments are cancelled first; if this fails the new segments are
                    // not sold.
                    sellSuccess = CancelSegments(this.ShopOption.ExistingItinerary);

                    if (!sellSuccess)
                    {
                        screen.SellSpan.Inlines.Add("CANCELLATION OF EXISTING SEGMENTS FAILED");
                    }
                }

                // only sell when the existing segments were cancelled or none had to be
                if (sellSuccess)
                {
                    SmartParagraph sellResponse;

                    sellSuccess = SellSegments(this.segments, out sellResponse);

                    // The sell response is copied to the screen even when the sell failed, so the
                    // agent can see the reason.
                    sellResponse.Inlines.ToList().ForEach(i => { screen.SellSpan.Inlines.Add(i); });
                }
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in SellSegmentsAndAddResponse");
                // Sign-on, keyboard-lock and host errors are logged and rethrown for the host to
                // handle; only other errors are caught and shown here.
                throw;
            }
            catch (DesktopGeneralException ex)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing SellSegmentsAndAddResponse method");
                throw;
            }
            catch (DesktopKeyboardLockedException ex)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing SellSegmentsAndAddResponse method");
                throw;
            }
            // new ShopOption exception types
            catch (DesktopInvalidXmlOrVersionException ex)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException ex)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                // Any other error is shown in a dialog and reported as a failed sell.
                App.UIHelper.ShowMessageDialog(x.Message);
                return false;
            }

            return sellSuccess;
        }

        /// <summary>
        /// Attempts to file fare in ATC
        /// </summary>
        /// <param name="screen">this displays the results of the file fare attempt</param>
        private void FileFareAndAddResponse(BookResponseScreen screen)
        {
            try
            {
                Span filedFareSpan = StoreFare();
                screen.StoreFareSpan.Inlines.Add(filedFareSpan);

                RefreshPNR();
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in FileFareAndAddResponse");
                throw;
            }
            catch (DesktopGeneralException ex)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing FileFareAndAddResponse method");
                throw;
            }
            catch (DesktopKeyboardLockedException ex)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing FileFareAndAddResponse method");
                throw;
            }
            // new ShopOption exception types
            catch (DesktopInvalidXmlOrVersionException ex)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException ex)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                // A filing error does not undo the sell; it is shown in a dialog and noted on the
                // response screen.
                App.UIHelper.ShowMessageDialog(x.Message);
                screen.StoreFareSpan.Inlines.Add("ERROR OCCURRED WHILE ATTEMPTING TO FILE FARE");
            }
        }

        /// <summary>
        /// This invokes the SellAirSegments plugin command to sell an itinerary
        /// and get back the response for it
        /// </summary>
        /// <param name="sellResponse"></param>
        /// <returns></returns>
        private bool SellSegments(Collection<AirSegment> segments, out SmartParagraph sellResponse)
        {
            bool sellSucceeded = false;

            Dictionary<string, object> pluginParams = new Dictionary<string, object>();
            pluginParams.Add("Segments", segments);
            // The seat count is taken from the first routing of the original search.
            pluginParams.Add("NumberOfSeats", this.ShopOption.OriginalSearchParameters.Routing[0].NumberOfPassengers);
            pluginParams.Add("Terminal", App.UIHelper.CurrentTEControl);
            // The plugin only returns its response; this class puts it on the screen.
            pluginParams.Add("DisplayResults", false);

            Dictionary<string, object> pluginResults = App.HostContainer.InvokePluginCommand("SellAirSegments", pluginParams, null);

            sellSucceeded = (bool)pluginResults["SellSuccess"];
            sellResponse = (SmartParagraph)pluginResults["SellResponse"];
            // A non-empty exception message is turned into an exception, so callers take the same
            // path as for a thrown error.
            string exceptionMessage = pluginResults["ExceptionMessage"].ToString();

            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                throw new Exception(exceptionMessage);
            }

            return sellSucceeded;
        }

        /// <summary>
        /// This interacts with the TravelData API to get it to cancel the
        /// existing air segments
        /// </summary>
        /// <param name="segmentsToCancel"></param>
        private bool CancelSegments(ReadOnlyCollection<AirSegment> segmentsToCancel)
        {
            bool cancelSucceeded;

            Collection<Segment> cancelSegments = new Collection<Segment>();
            foreach (AirSegment airSegment in segmentsToCancel)
            {
                cancelSegments.Add(airSegment);
            }

            ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            BookingFileResponse response = factory.CancelSegments(cancelSegments);
            cancelSucceeded = response.SegmentCancellationSucceeded;

            return cancelSucceeded;
        }

        /// <summary>
        /// Used only when the flight option is a best buy - a combination of one or more segments
        /// from each result option, uses the booked city pairs and lines up the corresponding segments
        /// to rebook.
        /// </summary>
        /// <returns></returns>
        private bool RebookBestBuyItinerary(out string failureMessage)
        {
            bool sellSucceeded = false;

            failureMessage = string.Empty;

            ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

            int indexCityPair = 0;

            // this structure was created from the structure of the available itineraries
            // if one or more flights are on the same day, the indexCityPair allows us to keep
            // aligning booked itineraries with corresponding available itineraries
            foreach (FlightGroup group in ShopOption.ItineraryOptions[ItineraryIndex])
            {
                foreach (AirSegment segment in group)
                {
                    // Relies on the booked itinerary having its segments in the same order as the
                    // itinerary option; each option segment is matched to the booked segment at
                    // the same position.
                    AirSegment existingSegment = ShopOption.ExistingItinerary[indexCityPair];

                    // sanity check to make sure the segments didn't change
                    if (segment.SegmentNumber != existingSegment.SegmentNumber)
                    {
                        // the rebook failed due to the booking file changing
                        failureMessage = "AIR SEGMENTS HAVE CHANGED SINCE ORIGINAL FS ENTRY";
                        return false;
                    }

                    // Only segments whose booking class changed are rebooked.
                    if (segment.BookingClass != existingSegment.BookingClass)
                    {
                        // a different booking class was selected therefore we need to 
                        // explicity rebook the segment
                        BookingFileResponse response = factory.RebookSegment(
                           segment.SegmentNumber,
                           segment.StartDateTime,
                           segment.BookingClass);

                        sellSucceeded = response.Successful;

                        if (!sellSucceeded)
                        {
                            // the rebook failed due to an api exception
                            failureMessage = "AIR SEGMENT REBOOK FAILURE HAS OCCURRED";
                            return false;
                        }
                    }

                    // move to the next segment in the corresponding booked itinerary
                    indexCityPair++;
                }
            }

            // Returns true only if at least one segment was rebooked. When every booking class
            // already matches, it returns false with an empty failure message.
            return sellSucceeded;
        }

        /// <summary>
        /// This interacts with the TravelData API to file fare, returns a span containing
        /// the filed fare data
        /// </summary>
        /// <returns></returns>
        private Span StoreFare()
        {
            Span results = new Span();

            ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

            BookingFileResponse response = factory.FileFare(this.ShopOption.OriginalSearchParameters);

            foreach (string informationMessage in response.InformationMessages)
            {
                results.Inlines.Add(informationMessage.ToUpper());
                results.Inlines.Add(new LineBreak());
            }

            if (response.FareFilingSucceeded)
            {
                ReadOnlyCollection<AirFiledFareQuote> filedFares = response.BookingFile.FiledFares;

                if (filedFares.Count > 0)
                {
                    // Only the last filed fare is displayed, on the assumption that it is the one
                    // just filed.
                    AirFiledFareQuote filedFare = response.BookingFile.FiledFares[response.BookingFile.FiledFares.Count - 1];

                    Dictionary<string, object> pluginParams = new Dictionary<string, object>();
                    Dictionary<string, object> filedFareDisplay = new Dictionary<string, object>();

                    pluginParams.Add("FiledFares", new Collection<AirFiledFareQuote>() { filedFare }.ToList().AsReadOnly());

                    filedFareDisplay = App.HostContainer.InvokePluginCommand("GetFiledFareDisplay", pluginParams, null);

                    results.Inlines.Add((Span)filedFareDisplay["Span"]);
                }
            }
            else
            {
                if (response.FareFilingErrors != null)
                {
                    foreach (FareFilingCauseOfError error in response.FareFilingErrors)
                    {
                        results.Inlines.Add("UNABLE TO FILE - " + TravelCodeTranslator.GetFareFilingFailureReason(error));
                        results.Inlines.Add(new LineBreak());
                    }
                }

                if (response.ErrorMessages != null)
                {
                    foreach (string errorMessage in response.ErrorMessages)
                    {
                        results.Inlines.Add(errorMessage);
                        // When filing fails, cause-of-error lines are listed first, then the raw
                        // error messages.
                        results.Inlines.Add(new LineBreak());
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// This gets the white space between two segments used to connect passengers
        /// </summary>
        /// <returns></returns>
        private string GetGroundTime()
        {
            string groundTime = string.Empty;
            FlightGroupCollection FlightGroupCollection = this.ShopOption.ItineraryOptions[ItineraryIndex];

            if (FlightGroupCollection.Count > 1)
            {
                // Measures from the end of the first group's last flight to the start of the
                // second group's first flight. Groups after the second are ignored.
                TimeSpan span = FlightGroupCollection[1].First().StartDateTime - FlightGroupCollection[0].Last().EndDateTime;
                // Only the Hours part is used, so whole days are dropped; 26h10m shows as "02:10".
                int hours = span.Hours;
                groundTime = hours.ToString("00") + ":" + span.Minutes.ToString("00");
            }

            return groundTime;
        }

        /// <summary>
        /// This interacts with the PNR viewer plugin to refresh it's PNR data after filing fares
        /// </summary>
        private void RefreshPNR()
        {
            Dictionary<string, object> pluginParams = new Dictionary<string, object>();

            try
            {
                // A missing PNR viewer only logs a warning and does not fail the filing.
                App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", pluginParams, null);
            }
            catch (Exception ex)
            {
                Tracing.LogWarning("PNRViewer plugin not installed. Error when invoking REFRESHBOOKINGFILE command.\n" + ex.Message);
            }
        }

        #region Link Click Events

        /// <summary>
        /// This handles the Click event for the BookLink.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BookLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BookResponseScreen screen = new BookResponseScreen();

            bool sellSuccess;

            sellSuccess = SellSegmentsAndAddResponse(screen, false);

            if (sellSuccess)
            {
                FileFareAndAddResponse(screen);
            }
            else
            {
                // After a failed sell no fare is filed, so the fare-filing header is removed from
                // the response screen.
                screen.Inlines.Remove(screen.StoreFareHeader);
            }

            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
        }

        /// <summary>
        /// This handles the Click event for the RebookLink
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RebookLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bool sellSuccess = true;

            BookResponseScreen screen = new BookResponseScreen();

            if (ShopOption.IsBestBuyOption)
            {
                sellSuccess = RebookSegmentsAndAddResponse(screen);
            }
            else
            {
                sellSuccess = SellSegmentsAndAddResponse(screen, true);
            }

            if (sellSuccess)
            {
                FileFareAndAddResponse(screen);
            }

            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
        }

        /// <summary>
        /// This handles the click event for the DetailsLink and toggels 
        /// the visibility of the fare details section
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailsLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Details and rules share one section; opening one replaces the other, and clicking
            // the open one again closes it.
            InfoSection.Inlines.Clear();

            if (!isDetailSectionVisible)
            {
                // Details are built on every open and not kept, so they reflect the fare quote at
                // click time.
                OptionDetails optionDetails = new OptionDetails(this.ShopOption.FareQuote.Fares, LineNumber);
                InfoSection.Inlines.Add(optionDetails);
            }

            isDetailSectionVisible = !isDetailSectionVisible;
            isRulesSectionVisible = false;
        }

        /// <summary>
        /// This handles the click event for the RulesLink and toggels 
        /// the visibility of the fare rules section for a booking option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RulesLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InfoSection.Inlines.Clear();

            if (!isRulesSectionVisible)
            {
                // Rules are shown for the first fare only.
                OptionRules optionRules = new OptionRules(this.ShopOption.FareQuote.Fares[0]);
                InfoSection.Inlines.Add(optionRules);
            }

            isRulesSectionVisible = !isRulesSectionVisible;
            isDetailSectionVisible = false;
        }

        /// <summary>
        /// This handles the Click event for the MoreLink
        /// It can only do one level of more
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Captures the current results screen, which the more-flights screen is given so it
            // can return to it.
            PositionedFlowDocument resultsLastScreen = new PositionedFlowDocument((RichTextBox)App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));

            MoreFlightsScreen moreFlightsScreen = new MoreFlightsScreen(this.ShopOption, IsUnbookedRequest, resultsLastScreen, IsSameDayFlights);
            moreFlightsScreen.Inlines.Add(">");
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, moreFlightsScreen, true);
        }

        #endregion
    }
}
