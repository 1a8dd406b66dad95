/*
 * Intercepts terminal entries before they are sent and turns the car and hotel commands they carry
 * into searches. An entry is a slash, a segment number of one to three digits, a plus, then a car
 * command starting with CAL or a hotel command starting with HOA, HOI or HOU. The pre-send handler
 * stores the terminal's current booking file in BookingFileProperty. The car and hotel routines
 * and the segment lookups then read that stored file to fill missing places and times from nearby
 * air segments. The finished search object is passed on through a plugin command.
 * ShowHotelCarSearch separately opens a search window and keeps one window in the static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using System.Globalization;
using Fenvato.CrypticConverter;
using System.IO.IsolatedStorage;
using Fenvato.TravelData.Search;
using System.Windows;
using System.Windows.Threading;
using System.Runtime.Remoting.Messaging;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.HotelAndCarSearch
{
    /// <summary>
    /// Entry class for this plugin.
    /// This will handle terminal events
    /// </summary>
    

    [SmartPointPlugin(Developer = "Jane Doe & John Roe", Company = "Sample Plugins Ltd", Description = "Hotel Availability", Version = "1.0", Build = "1")]
    public class HotelAndCarSearch : HostPlugin
    {
        /// <summary>
        /// This is the current instance of the window.
        /// </summary>
        public static SmartpointWindow HotelCarSearchWindow = null;
        /// <summary>
        /// Booking file read from the terminal by the pre-send handler each time a matching entry
        /// arrives. The process methods and segment lookups read it, so they must run after the
        /// handler has set it.
        /// </summary>
        public BookingFile BookingFileProperty { get; internal set; }

        /// <summary>
        /// Entry point for this plugin; runs when loaded by the host
        /// </summary>
        public override void Execute()
        {

            // Every terminal entry reaches the handler before it is sent. The handler acts only on
            // entries matching the same pattern that is registered below.
            App.HostContainer.TerminalCommunication.TerminalPreSend += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);

            HotelCarSearchWindow = null;

            // This pattern is repeated in the pre-send handler, whose code depends on its group
            // numbers. A change here needs the same change there.
            this.AddTerminalEntryAllowedExpression(@"(^/([0-9]{1,3})\+(CAL(.*)))|(^/([0-9]{1,3})\+(HO[AIU](.*)))");
        }

        /// <summary>
        /// Show the Hotel cars search window.
        /// </summary>
        /// <param name="pluginSender">The plugin sender.</param>
        /// <param name="parameters">The parameters.</param> 
        [PluginInvokedMethod(Command = "ShowHotelCarSearch")]
        public Dictionary<string, object> ShowHotelCarSearch(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // The returned dictionary is always empty. The "Segment", "NextSegment" and
            // "BookingFile" keys must be present, because the dictionary indexer throws on a
            // missing key. "InsertAfter" is optional, but when present and non-null it must hold a
            // boxed int for the cast to succeed.
            Dictionary<string, object> result = new Dictionary<string, object>();
            Segment SegmentProperty = (Segment)parameters["Segment"];
            Segment NextSegmentProperty = (Segment)parameters["NextSegment"];
            BookingFile BookingFileProperty = (BookingFile)parameters["BookingFile"];
            int? insertAfter = null;

            if (parameters.ContainsKey("InsertAfter") && parameters["InsertAfter"] != null)
            {
                insertAfter = (int)parameters["InsertAfter"];
            }

            SearchContainerControl SearchContainerControlControl = new SearchContainerControl(SegmentProperty, NextSegmentProperty, BookingFileProperty, insertAfter);
            SmartpointWindow window = SmartpointWindow.CreateControl("HotelAndCarSearch");
            window.Content = SearchContainerControlControl;
            window.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            window.Title = TranslationManager.Instance.Translate("HOTEL_CAR_SEARCH_WINDOW_TITLE").ToString();
            window.Owner = App.UIHelper.CurrentTEControl.GetParentWindow();
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Showing the window while Topmost is set puts it in front of other windows. Clearing
            // Topmost afterwards stops it from staying pinned above them.
            window.Topmost = true;
            window.ResizeMode = System.Windows.ResizeMode.NoResize;
            window.Show();
            window.Topmost = false;
            window.Show();
            window.Focus();

            // The previous window is closed only after the new one is shown. The static field
            // therefore tracks at most one open window from this method.
            if (HotelCarSearchWindow != null)
            {
                HotelCarSearchWindow.Close();
            }

            HotelCarSearchWindow = window;

            return result;
        }






        /// <summary>
        /// Retrieves the current booking file in the terminal.
        /// </summary>
        /// <returns></returns>
        internal BookingFile GetCurrentBookingFile()
        {
            // The connection's factory must be an ElsavanFactory. Otherwise the as cast gives null
            // and the next call throws.
            var elsavanFactory = (App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as Fenvato.TravelData.Factory.ElsavanFactory);
            return elsavanFactory.RetrieveCurrentBookingFile();
        }

        /// <summary>
        /// This method will handle and analyze the entry that is sent from the terminal

        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {

            if (!TerminalEntryIsMatch(e.TerminalEntry)) { return; }

            // Groups 1 to 4 belong to the car branch: 2 is the segment number, 3 is the command
            // from CAL onward. Groups 5 to 8 belong to the hotel branch: 6 is the segment number,
            // 7 is the command from HO onward. For example, "/2+CALLHR" sets group 1 with group 2
            // "2", and "/3+HOALON" sets group 5 with group 6 "3".
            string terminalPattern = @"(^/([0-9]{1,3})\+(CAL(.*)))|(^/([0-9]{1,3})\+(HO[AIU](.*)))";
            Regex terminalReg = new Regex(terminalPattern, RegexOptions.IgnoreCase);
            Match terminalMatch = terminalReg.Match(e.TerminalEntry);

            if (terminalMatch.Success)
            {
                // The entry is blanked and marked handled before any further checks. Even entries
                // that end in an error message are consumed here and not passed on unchanged.
                e.TerminalEntry = String.Empty;
                e.Handled = true;

                BookingFileProperty = GetCurrentBookingFile();

                if (BookingFileProperty != null)
                {
                    // Both search routines anchor on air segments. An itinerary with no air
                    // segment gets a message instead.
                    if (BookingFileProperty.AirSegments.Count > 0)
                    {
                        if (terminalMatch.Groups[1].Success)
                        {
                            ProcessCarSearch(e.TEControl, terminalMatch);
                        }
                        else if (terminalMatch.Groups[5].Success)
                        {
                            ProcessHotelSearch(e.TEControl, terminalMatch);
                        }
                    }
                    else
                    {
                        base.UIHelper.ShowMessageInTerminal(TranslationManager.Instance.Translate("NO_ITINERARY_PRESENT_MESSAGE").ToString(), App.UIHelper.CurrentTEControl);
                    }
                }
                else
                {
                    this.UIHelper.ShowMessageInTerminal(TranslationManager.Instance.Translate("DISPLAY_ITINERARY_AND_RE-ENTER_MESSAGE").ToString(), App.UIHelper.CurrentTEControl);
                }
            }
        }

        private void ProcessCarSearch(TEControl terminal, System.Text.RegularExpressions.Match match)
        {
            string primaryCrypticLanguage = this.UIHelper.GetPrimaryCrypticLanguage(this.UIHelper.CurrentTEControl);
            ConversionFactory conversionFactory = ConversionFactory.CreateFactory(primaryCrypticLanguage);

            if (match.Groups[2].Success && match.Groups[3].Success)
            {
                // The pattern allows at most three digits, so int.Parse cannot overflow. Zero
                // passes the count check, and the lookups then simply find no earlier air segment.
                int segmentNumber = int.Parse(match.Groups[2].Value);

                if (BookingFileProperty.Segments.Count < segmentNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("CHECK SEGMENT NUMBER", App.UIHelper.CurrentTEControl);
                    return;
                }

                // Take the nearest air segment at or before the number and the first one after it.
                // For example, with air segments 1 and 4, entry /2 takes 1 as arrival and 4 as
                // departure.
                AirSegment segment = GetPreviousAirSegmentBySegmentNumber(segmentNumber);
                AirSegment nextSegment = GetNextAirSegmentBySegmentNumber(segmentNumber);

                if (segment != null && nextSegment != null)
                {
                    // An arrival-unknown segment lying between the two flights breaks the link to
                    // the next flight, so the next segment is dropped. With air 1, arrival-unknown
                    // 2 and air 4, entry /3 drops flight 4. Entry /2 keeps flight 4, because the
                    // selected number is excluded from the check.
                    if (CheckArrivalUnknowSegmentCondition(segment.SegmentNumber, nextSegment.SegmentNumber, segmentNumber))
                        nextSegment = null;
                }

                CarAvailabilitySearch carSearch;

                try
                {
                    // Every occurrence of CAL is replaced with CAU before the converter parses the
                    // command. Parse failures are reported as unsupported entries.
                    string entry = match.Groups[3].Value.Replace("CAL", "CAU");
                    carSearch = conversionFactory.GetCarAvailabilitySearch(entry);
                }
                catch (Exception ex)
                {
                    App.UIHelper.ShowUnsupportedMessage(App.UIHelper.CurrentTEControl, match.Value, ex.Message);
                    return;
                }

                carSearch.SortOrder = CarAvailabilitySortOrder.ApproximateTotal;

                // The pickup place can come from the entry's location, its reference point or the
                // arriving flight. When none of these is available, the search stops.
                if (segment == null && carSearch.Location == null && string.IsNullOrEmpty(carSearch.ReferencePoint))
                {
                    App.UIHelper.ShowMessageInTerminal("NEED AIRPORT/CITY CODE OR REFERENCE POINT", App.UIHelper.CurrentTEControl);
                    return;
                }

                if (carSearch.Location == null && segment != null)
                {
                    carSearch.Location = segment.Destination;
                }

                // The drop-off defaults to the next flight's origin, but only when that differs
                // from the pickup location.
                if (carSearch.DropOffLocation == null && nextSegment != null && nextSegment.Origin != null && !Equals(carSearch.Location, nextSegment.Origin))
                {
                    carSearch.DropOffLocation = nextSegment.Origin;
                }

                if (segment != null)
                {
                    // The pickup is compared as a full date and time, after the parts left out
                    // are filled from the arrival. A pickup earlier than the arrival is rejected.
                    // A pickup at or after the next departure is rejected only when both flights
                    // fall on the same day.
                    DateTime pickup = this.SetDateTime(carSearch.PickupDateTime, segment.EndDateTime);
                    // Example: the flight arrives at 14:30, and the entry gives only a 13:00
                    // pickup. SetDateTime takes the arrival day, giving 13:00 that day, which is
                    // before arrival and rejected. A 16:00 pickup with the next flight leaving
                    // 15:00 the same day is also rejected.
                    if ((carSearch.PickupDateTime != DateTime.MinValue && pickup.CompareTo(segment.EndDateTime) < 0)
                        || (nextSegment != null && segment.EndDateTime.Date.Equals(nextSegment.StartDateTime.Date) && carSearch.PickupDateTime != DateTime.MinValue
                        && pickup.CompareTo(nextSegment.StartDateTime) >= 0))
                    {
                        App.UIHelper.ShowMessageInTerminal("DATES ARE NON-CHRONOLOGICAL", App.UIHelper.CurrentTEControl);
                        return;
                    }

                    carSearch.PickupDateTime = pickup;
                }
                else
                {
                    // A pickup time of exactly midnight with no date equals DateTime.MinValue.
                    // Such a pickup cannot be told apart from no pickup at all.
                    if (carSearch.PickupDateTime == DateTime.MinValue)
                    {
                        App.UIHelper.ShowMessageInTerminal("NEED ARRIVAL TIME", App.UIHelper.CurrentTEControl);
                        return;
                    }

                    // Only a time was given, so the date is taken from the current local date at
                    // the pickup location.
                    if (carSearch.PickupDateTime.Date == DateTime.MinValue)
                    {
                        carSearch.PickupDateTime = this.GetCurrentLocationDateTime(carSearch.PickupDateTime, carSearch.Location);
                    }

                }

                if (nextSegment != null)
                {
                    DateTime dropOff = this.SetDateTime(carSearch.DropOffDateTime, nextSegment.StartDateTime);
                    // This mirrors the pickup check. A drop-off after the next departure is
                    // rejected, and so is a drop-off before arrival when both flights fall on the
                    // same day.
                    if ((carSearch.DropOffDateTime != DateTime.MinValue && dropOff.CompareTo(nextSegment.StartDateTime) > 0)
                        || (segment != null && segment.EndDateTime.Date.Equals(nextSegment.StartDateTime.Date) && carSearch.DropOffDateTime != DateTime.MinValue
                        && dropOff.CompareTo(segment.EndDateTime) < 0))
                    {
                        App.UIHelper.ShowMessageInTerminal("DATES ARE NON-CHRONOLOGICAL", App.UIHelper.CurrentTEControl);
                        return;
                    }

                    carSearch.DropOffDateTime = dropOff;
                }
                else
                {
                    if (carSearch.DropOffDateTime == DateTime.MinValue)
                    {
                        App.UIHelper.ShowMessageInTerminal("DROP TIME REQUIRED", App.UIHelper.CurrentTEControl);
                        return;
                    }

                    // With no following flight, a drop-off given as a time only is placed on the
                    // day after pickup. For example, a 09:00 pickup with an 08:00 drop-off gives
                    // 08:00 the next day.
                    if (carSearch.DropOffDateTime.Date == DateTime.MinValue)
                    {
                        var date = carSearch.PickupDateTime.AddDays(1);
                        carSearch.DropOffDateTime = new DateTime(date.Year, date.Month, date.Day, carSearch.DropOffDateTime.Hour, carSearch.DropOffDateTime.Minute, carSearch.DropOffDateTime.Second);
                    }

                }


                // This final check also covers entries whose dates both came from the command
                // itself.
                if (carSearch.DropOffDateTime < carSearch.PickupDateTime)
                {
                    App.UIHelper.ShowMessageInTerminal("DATES ARE NON-CHRONOLOGICAL", App.UIHelper.CurrentTEControl);
                    return;
                }

                this.DisplayCarSearch(terminal, carSearch, segmentNumber);
            }
        }

        /// <summary>
        /// Combines the local calendar date at the location with the time of day from the given
        /// value. If the factory returns MinValue for the location, the machine's local clock is
        /// used instead.
        /// </summary>
        private DateTime GetCurrentLocationDateTime(DateTime time, IataLocation timeLocation)
        {
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            var loctime = factory.GetLocalDateTime(timeLocation);
            loctime = loctime == DateTime.MinValue ? DateTime.Now : loctime;
            return new DateTime(loctime.Year, loctime.Month, loctime.Day, time.Hour, time.Minute, time.Second);
        }

        /// <summary>
        /// Builds a date and time part by part. The date comes from date1 unless date1 falls on day
        /// 01/01/0001, in which case date2's date is used. The time comes from date1 unless it is
        /// exactly midnight, in which case date2's time is used. For example, a time-only 13:00
        /// with an arrival at 14:30 gives 13:00 on the arrival day. An explicit 00:00 is treated as
        /// no time. A parse failure shows a dialog and returns MinValue.
        /// </summary>
        private DateTime SetDateTime(DateTime date1, DateTime date2)
        {
            try
            {
                string datetime = string.Empty;

                if (date1.ToString("MM/dd/yyyy", CultureInfo.GetCultureInfo("en-US")) == "01/01/0001")
                {
                    datetime = date2.ToString("MM/dd/yyyy", CultureInfo.GetCultureInfo("en-US"));
                }
                else
                {
                    datetime = date1.ToString("MM/dd/yyyy", CultureInfo.GetCultureInfo("en-US"));
                }

                if (date1.ToString("HH:mm:ss", CultureInfo.GetCultureInfo("en-US")) == "00:00:00")
                {
                    datetime += " " + date2.ToString("HH:mm:ss", CultureInfo.GetCultureInfo("en-US"));
                }
                else
                {
                    datetime += " " + date1.ToString("HH:mm:ss", CultureInfo.GetCultureInfo("en-US"));
                }

                return DateTime.Parse(datetime, CultureInfo.GetCultureInfo("en-US"));
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
                return DateTime.MinValue;
            }

        }

        private void ProcessHotelSearch(TEControl terminal, System.Text.RegularExpressions.Match match)
        {

            string primaryCrypticLanguage = this.UIHelper.GetPrimaryCrypticLanguage(this.UIHelper.CurrentTEControl);
            ConversionFactory conversionFactory = ConversionFactory.CreateFactory(primaryCrypticLanguage);

            // Unlike the car branch, the location here is always overwritten by the arriving
            // flight's destination.
            if (match.Groups[6].Success && match.Groups[7].Success)
            {
                int segmentNumber = int.Parse(match.Groups[6].Value);

                if (BookingFileProperty.Segments.Count < segmentNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("CHECK SEGMENT NUMBER", App.UIHelper.CurrentTEControl);
                    return;
                }

                // The handler has already ensured at least one air segment exists. This lookup
                // therefore returns a segment and not null.
                AirSegment segment = GetAirSegmentBySegmentNumberForHotels(segmentNumber);

                HotelSearch hotelSearch;

                try
                {
                    hotelSearch = conversionFactory.GetHotelAvailabilitySearch(match.Groups[7].Value);
                }
                catch (Exception ex)
                {
                    App.UIHelper.ShowUnsupportedMessage(App.UIHelper.CurrentTEControl, match.Value, ex.Message);
                    return;
                }

                // A night count of zero becomes one night. Check-out is set only for counts up to
                // 366; otherwise it keeps the value the converter produced. For example, 3 nights
                // from an arrival day gives check-out three days later. Check-in defaults to the
                // full arrival date and time.
                int Nights = hotelSearch.NumberOfNights == 0 ? 1 : hotelSearch.NumberOfNights;

                hotelSearch.Location = segment.Destination;

                if (hotelSearch.CheckInDate == DateTime.MinValue)
                    hotelSearch.CheckInDate = segment.EndDateTime;

                if (Nights <= 366)
                    hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(Nights);

                this.DisplayHotelSearch(terminal, hotelSearch, segmentNumber);
            }
        }

        private Fenvato.TravelData.AirSegment GetAirSegmentBySegmentNumberForHotels(int position)
        {
            try
            {
                // Last throws when no air segment is numbered at or below position. The catch then
                // falls back to the first air segment. The result is the nearest match only while
                // the list is in segment-number order.
                return this.BookingFileProperty.AirSegments.Where(p => p.SegmentNumber <= position).Last();
            }
            catch
            {
                return this.BookingFileProperty.AirSegments != null && this.BookingFileProperty.AirSegments.Count > 0 ? this.BookingFileProperty.AirSegments.First() : null;
            }
        }

        private AirSegment GetPreviousAirSegmentBySegmentNumber(int position)
        {
            try
            {
                // Returns null when no air segment is at or before position. Like the hotel
                // lookup, it relies on list order to find the nearest one.
                return this.BookingFileProperty.AirSegments.Where(p => p.SegmentNumber <= position).LastOrDefault();
            }
            catch
            {
                return null;
            }
        }

        private AirSegment GetNextAirSegmentBySegmentNumber(int position)
        {

            // The increment makes the search strictly after position, so a flight at the selected
            // number is never returned as the next one.
            position++;
            try
            {
                return this.BookingFileProperty.AirSegments.Where(p => p.SegmentNumber >= position).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }
        private bool CheckArrivalUnknowSegmentCondition(int previousSegmentIndex, int nextSegmentIndex, int selectedIndex)
        {
            // Counts arrival-unknown segments strictly between the two flight numbers, excluding
            // the selected number itself.
            var arrivalUnknowSegments = this.BookingFileProperty.Segments.OfType<ArrivalUnknownSegment>().Where(segment => segment.SegmentNumber > previousSegmentIndex && segment.SegmentNumber < nextSegmentIndex && segment.SegmentNumber != selectedIndex);
            return arrivalUnknowSegments != null && arrivalUnknowSegments.Count() > 0;
        }

        private void DisplayCarSearch(TEControl terminal, CarAvailabilitySearch carSearch, int segmentNumber)
        {
            try
            {
                // The built search goes to another plugin through the host under the command name,
                // with the keys "CarSearch" and "SegmentNumber". Failures of the call are shown in
                // a dialog.
                System.Collections.Generic.Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("CarSearch", carSearch);
                parameters.Add("SegmentNumber", segmentNumber);
                App.HostContainer.InvokePluginCommand("GetCarSearchWithSearchObject", parameters, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        private void DisplayHotelSearch(TEControl terminal, HotelSearch search, int insertAfter)
        {
            try
            {
                // The segment number is sent under the key "InsertAfter", together with the built
                // search under "HotelSearch".
                System.Collections.Generic.Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("HotelSearch", search);
                parameters.Add("InsertAfter", insertAfter);
                App.HostContainer.InvokePluginCommand("GetHotelSearch", parameters, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        private Segment GetNextSegment(Segment currentSegment)
        {
            try
            {
                // The exact-type test means subclasses of AirSegment do not take this branch.
                // After a flight, the first car segment numbered later is returned. If there is
                // none, First throws, and the fallback returns the first hotel segment at any
                // position. Any other failure returns null.
                if (currentSegment.GetType().Equals(typeof(AirSegment)))
                {
                    try
                    {
                        return this.BookingFileProperty.Segments.Where(p => ((Segment)p).SegmentType == SegmentType.Car && ((Segment)p).SegmentNumber > ((Segment)currentSegment).SegmentNumber).First();
                    }
                    catch
                    {
                        return this.BookingFileProperty.Segments.Where(p => ((Segment)p).SegmentType == SegmentType.Hotel).First();
                    }
                }
                else if (currentSegment.GetType().Equals(typeof(OpenAirSegment)))
                {
                    return this.BookingFileProperty.Segments.Where(p => ((Segment)p).SegmentType == SegmentType.Hotel && ((Segment)p).SegmentNumber > ((Segment)currentSegment).SegmentNumber).First();
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        private string FormatedDate(DateTime date)
        {
            // Two-digit day followed by the upper-case English month abbreviation; for example,
            // day 5 of March gives "05MAR".
            return date.Day.ToString("00") + date.ToString("MMM", new CultureInfo("en-US")).ToUpper();
        }

        private string FormatedTime(DateTime date)
        {
            // 24-hour time as four digits with no separator; for example, 9:05 gives "0905".
            return date.Hour.ToString("00") + date.Minute.ToString("00");
        }
    }
}
