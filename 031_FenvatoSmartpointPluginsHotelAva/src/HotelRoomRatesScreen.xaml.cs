/*
 * Shows the room rates of one hotel property as a paragraph in the terminal document. The
 * constructor stores the property, the search, the parent availability screen and the previous
 * screen. It then fetches rates through the active connection's communication factory and builds
 * one numbered HotelRoomRatesLine per room into RoomsSpan. Next it fills or removes the marketing
 * and qualifier parts of the header. The "more" link fetches additional rates, rebuilds the lines
 * and restores the scroll position. The back link puts the previous screen back into the terminal
 * and clears the static screen lists.
 */
#region

using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using System.Collections.Generic;
using System.Globalization;

#endregion

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelRoomRatesScreen.xaml
    /// </summary>
    public partial class HotelRoomRatesScreen: SmartParagraph
    {
        public HotelRoomRatesScreen(HotelProperty property, HotelSearch searchParameters, AvailabilityScreen parentScreen, PositionedFlowDocument previousScreen, int? insertAfter = null)
        {
            // Must run first because the named elements (HeaderSpan, MarketingInfoSpan,
            // CompletePricingPlusInfoSpan, RoomsSpan, MoreLink, HocMessage) come from the markup,
            // and every later step in the constructor uses them.
            this.InitializeComponent();
            
            this.Property = property;
            this.ParentScreen = parentScreen;
            this.SearchParameters = searchParameters;
            this.PreviousScreen = previousScreen;
            this.InsertAfter = insertAfter;

            // Lets bindings in the markup read this object's properties, such as the formatted
            // check-in and check-out dates.
            this.DataContext = this;

            // Order matters: LoadRatesFound replaces Property with the fetched one before the
            // marketing and qualifier steps read it. If a general error is caught inside it, the
            // passed-in property stays and those steps read that instead.
            this.LoadRatesFound();
            this.ShowMarketingInfo();
            this.ShowCompletePricingPlusInfo();
        }

        public string CheckInDate
        {
            get
            {
                // Uses the fixed en-US culture so the month abbreviation does not depend on the
                // machine's culture. Upper-casing turns "05Mar" into "05MAR".
                return this.Property.CheckInDate.ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper();
            }
        }

        public string CheckOutDate
        {
            get
            {
                return this.Property.CheckOutDate.ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper();
            }
        }

        public string MarketingInfoText { get; private set; }

        public HotelProperty Property { get; private set; }

        public HotelSearch SearchParameters { get; private set; }

        public AvailabilityScreen ParentScreen { get; set; }

        public PositionedFlowDocument PreviousScreen { get; set; }

        public int? InsertAfter { get; set; }

        private void ShowMarketingInfo()
        {
            // A null or empty list takes the whole marketing span out of the header. Otherwise
            // each text becomes a run followed by a line break.
            if (this.Property.MarketingText != null && this.Property.MarketingText.Count > 0)
            {
                foreach (string text in this.Property.MarketingText)
                {
                    Run run2 = new Run(text);
                    MarketingInfoSpan.Inlines.Add(run2);
                    LineBreak run3 = new LineBreak();
                    MarketingInfoSpan.Inlines.Add(run3);
                }
            }
            else
            {
                // Removing the span, rather than leaving it empty, keeps a blank line out of the
                // header.
                HeaderSpan.Inlines.Remove(MarketingInfoSpan);
            }
        }

        private void ShowCompletePricingPlusInfo()
        {
            // When match data is present, the qualifier span is removed entirely. Otherwise it
            // stays, and the warning is added only if the search used qualifiers.
            if (this.Property.MatchDataPresent)
            {
                HeaderSpan.Inlines.Remove(CompletePricingPlusInfoSpan);
                return;
            }

            if (this.SearchIncludeCPPqualifier())
            {
                Run run = new Run("QUALIFIERS NOT VALIDATED");
                CompletePricingPlusInfoSpan.Inlines.Add(run);
                LineBreak breakRule = new LineBreak();
                CompletePricingPlusInfoSpan.Inlines.Add(breakRule);
            }
        }

        private bool SearchIncludeCPPqualifier()
        {
            bool show = false;

            // Any single condition is enough. For example, one crib with every other count at zero
            // and no room/bed code still returns true.
            if (SearchParameters.NumberOfChildRollaways > 0
                || SearchParameters.NumberOfAdultRollaways > 0
                || SearchParameters.NumberOfCribs > 0
                || SearchParameters.NumberOfChildren > 0
                || !string.IsNullOrEmpty(SearchParameters.RoomAndBedTypeCode))
            {
                show = true;
            }

            return show;
        }

        /// <summary>
        /// Gets hotel rate availability
        /// </summary>
        private void LoadRatesFound()
        {
            try
            {
                // The factory comes from whichever terminal control is current at call time.
                CommunicationFactory communiFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // The returned property replaces the stored one. AddLines and the "more" link
                // state read from it.
                this.Property = communiFactory.GetHotelRoomAvailability(this.SearchParameters, this.Property);
                this.AddLines();
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                // These five desktop exceptions are only logged and then rethrown with "throw",
                // which keeps the stack trace. When raised during construction, the screen is not
                // created.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadRatesFound method");
                throw;
            }
            catch (DesktopGeneralException ex)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing LoadRatesFound method");
                throw;
            }
            catch (DesktopKeyboardLockedException ex)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing LoadRatesFound method");
                throw;
            }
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
            catch (Exception ex)
            {
                // Any other error is logged and shown in the terminal, then swallowed. If it
                // occurs before the assignment, Property keeps its earlier value.
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Gets additional hotel rate availability
        /// </summary>
        private void LoadMoreRates()
        {
            try
            {
                CommunicationFactory communiFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // Same flow as LoadRatesFound, but asks for additional rates. The lines are then
                // rebuilt from the property that comes back.
                this.Property = communiFactory.GetAdditionalHotelRoomAvailability(this.SearchParameters, this.Property);
                this.AddLines();
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadMoreRates method");
                throw;
            }
            catch (DesktopGeneralException ex)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing LoadMoreRates method");
                throw;
            }
            catch (DesktopKeyboardLockedException ex)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing LoadMoreRates method");
                throw;
            }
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
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Adds new lines to the document, where each room rate is represented by a line in the document
        /// </summary>
        private void AddLines()
        {
            // Clearing first means a rebuild after fetching more rates does not append a second
            // copy of the earlier lines.
            if (this.RoomsSpan.Inlines.Count > 0)
            {
                // Clear the line container 
                this.RoomsSpan.Inlines.Clear();
            }

            // HocMessage is dropped when the parent response is an inside-availability response,
            // when there are no rooms, or when the first room has no rate descriptions. Nothing
            // here adds it back.
            if (this.ParentScreen.SearchResponse.InsideAvailabilityResponse || this.Property.Rooms == null ||
                this.Property.Rooms.Count == 0 || this.Property.Rooms[0].RateDescription == null || 
                this.Property.Rooms[0].RateDescription.Count == 0)
            {
                this.Inlines.Remove(this.HocMessage);
            }

            if (this.Property != null && this.Property.Rooms!=null && this.Property.Rooms.Count > 0)
            {
                int rateNumber = 1;
                foreach (HotelRoom room in this.Property.Rooms)
                {
                    HotelRoomRatesLine line = new HotelRoomRatesLine(rateNumber, room, this.SearchParameters, this.Property, this.InsertAfter);
                    this.RoomsSpan.Inlines.Add(line);
                    rateNumber++;
                }
            }
            else
            {
                // With no rooms, the header, room list and more link are removed, and a plain "not
                // available" run is appended in their place.
                this.Inlines.Remove(HeaderSpan);
                this.Inlines.Remove(this.RoomsSpan);
                this.Inlines.Remove(this.MoreLink);

                string message = "RATES REQUESTED NOT AVAILABLE";
                Run queueDepthRun = new Run(message);
                this.Inlines.Add(queueDepthRun);
            }

            // Hides the more link once the property reports no further rates, so another fetch
            // cannot be requested from this screen.
            if (!this.Property.MoreRoomRatesAvailable)
            {
                this.Inlines.Remove(this.MoreLink);
            }
        }

        /// <summary>
        /// Go back to the list of hotels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackToHotelsLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Restores the hotel list document that was showing before this screen was opened, and
            // brings back the button bar.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.PreviousScreen,true);
            App.UIHelper.CurrentTEControl.ShowButtonBar();

            // Clear previous screens after displayed
            HotelAvailability.screensHotelDescriptionScreen.Clear();
            // Both static screen lists are cleared after the previous screen is displayed.
            HotelAvailability.screensHotelRoomRatesScreen.Clear();
        }

        /// <summary>
        /// Goes to the next results page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Records the bottom edge of the visible area before loading. For example, an offset
            // of 400 with a viewport of 300 gives 700.
            double currentScrollOffset = App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).VerticalOffset + App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ViewportHeight;
            this.LoadMoreRates();
            // Scrolling to the old bottom edge puts the first newly visible content at the top.
            // The three LineUp calls then step back so a few earlier lines stay visible for
            // context.
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ScrollToVerticalOffset(currentScrollOffset);
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
        }
    }
}
