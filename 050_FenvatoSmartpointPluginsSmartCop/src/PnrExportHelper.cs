/*
 * Builds HTML fragments for a booking's flights, hotels, cars and remarks, each as a table with
 * the class 'responstable'. Flight and hotel output pick a layout from Settings.Default.Layout,
 * and unknown values fall back to Layout1. Text taken from the booking goes through HtmlText to be
 * encoded, while numbers and dates are formatted in place. The car, flight and remark builders
 * read from a BookingFile, and the hotel builder takes a prepared collection of model hotel
 * segments. The flight builders call the current connection's communication factory for each
 * segment before they render it.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Text.RegularExpressions;

using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.Smartpoint.Plugins.SmartCopy;

using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Plugins.SmartCopy
{
    public class PnrExportHelper
    {
        /// <summary>
        /// "Layout2" gives the compact five-column form; "Layout1" or any other value, null
        /// included, gives the labelled row form.
        /// </summary>
        public String GetFlightHtml(BookingFile bf)
        {
            var layout = Settings.Default.Layout;
            switch (layout)
            {
                case "Layout1":
                    return GetFlightHtmlLayout1(bf);
                case "Layout2":
                    return GetFlightHtmlLayout2(bf);
                default:
                    return GetFlightHtmlLayout1(bf);
            }
        }

        /// <summary>
        /// There is only one hotel layout, so every Layout value renders through
        /// GetHotelHtmlLayout1.
        /// </summary>
        public String GetHotelHtml(ObservableCollection<Model.HotelSegment> hotels)
        {
            var layout = Settings.Default.Layout;
            switch (layout)
            {
                case "Layout1":
                    return GetHotelHtmlLayout1(hotels);
                default:
                    return GetHotelHtmlLayout1(hotels);
            }
        }

        /// <summary>
        /// The Cars heading and table are written even when the booking has no car segments, and
        /// the result is then an empty table. Each segment adds rows for pickup, confirmation
        /// number, drop-off place and time, vendor, car type and approximate cost.
        /// </summary>
        public String GetCarHtml(BookingFile bf)
        {
            StringBuilder sbPnr = new StringBuilder();
            sbPnr.AppendLine("<br/><strong>Cars</strong>");
            sbPnr.AppendLine("<table class='responstable'>");
            foreach (CarRentalSegment seg in bf.CarRentalSegments)
            {
                sbPnr.AppendLine("<tr>");
                sbPnr.AppendLine(string.Format("<th colspan='2'>Pickup: {0}, {1} {2}</th>", HtmlText(seg.ActualPickUpLocation.Name), seg.StartDateTime.ToString(SettingsHelper.DateFormat), seg.StartDateTime.ToString(SettingsHelper.TimeFormat)));
                sbPnr.AppendLine("</tr>");

                sbPnr.AppendLine("<tr>");
                sbPnr.Append("<td>Confirmation Number:</td>");
                sbPnr.AppendFormat("<td>{0}</td>", HtmlText(seg.ConfirmationNumber));
                sbPnr.AppendLine("</tr>");

                sbPnr.AppendLine("<tr>");
                sbPnr.Append("<td>Drop Off: </td>");
                // The drop-off keyword is the optional data entry whose Code equals
                // Resources.DROP_OFF_PARAM; its description may start with a city code.
                Keyword oKeywords = seg.OptionalData.FirstOrDefault(x => x.Code == Resources.DROP_OFF_PARAM);
                string locationName = string.Empty;
                // Matches three capital letters at the start of the description, optionally
                // followed by one or two letters and then one or two digits; for a description
                // starting "XYZAB12", the cityCode group is "XYZ". Only cityCode is read below,
                // and because the pattern is anchored only at the start, any trailing text is
                // ignored.
                Regex regexCityCategory = new Regex("^(?<cityCode>[A-Z]{3})((?<category>[a-zA-Z]{1,2})(?<number>[0-9]{1,2}))?", RegexOptions.Compiled);
                if (oKeywords != null)
                {
                    Match cityCategory = regexCityCategory.Match(oKeywords.Description);
                    if (cityCategory.Success)
                    {
                        // The matched code is looked up as a city, and that city's Name becomes
                        // the drop-off text.
                        IataLocation location = new IataLocation(cityCategory.Groups["cityCode"].ToString(), LocationType.City);
                        locationName = location.Name;
                    }
                }
                // Drop-off precedence: the segment's DropLocation name when it is set; otherwise
                // the pickup name when there is no drop-off keyword; otherwise the parsed city
                // name, which stays empty when the regex did not match.
                sbPnr.Append(string.Format("<td>{0}</td>", HtmlText((seg.DropLocation != null) ? seg.DropLocation.Name : (oKeywords == null) ? seg.ActualPickUpLocation.Name : locationName)));
                sbPnr.AppendLine("</tr>");

                sbPnr.AppendLine("<tr>");
                sbPnr.Append("<td>Drop Off Time:</td>");
                // The drop-off time uses the same SettingsHelper date and time formats as the
                // pickup header.
                sbPnr.Append(string.Format("<td>{0} {1}</td>", seg.EndDateTime.ToString(SettingsHelper.DateFormat), seg.EndDateTime.ToString(SettingsHelper.TimeFormat)));
                sbPnr.AppendLine("</tr>");

                sbPnr.AppendLine("<tr>");
                sbPnr.Append("<td>Vendor:</td>");
                sbPnr.AppendFormat("<td>{0}</td>", HtmlText(seg.Vendor.Name));
                sbPnr.AppendLine("</tr>");

                sbPnr.AppendLine("<tr>");
                sbPnr.Append("<td>Car Type:</td>");
                sbPnr.AppendFormat("<td>{0}</td>", HtmlText(seg.CarType.Description));
                sbPnr.AppendLine("</tr>");

                sbPnr.AppendLine("<tr>");
                sbPnr.Append("<td>Approximate Cost:</td>");
                // N2 gives two decimals with the culture's group separators; for example, 1234.5
                // becomes 1,234.50 under an English culture.
                sbPnr.AppendFormat("<td>{0} {1}</td>", HtmlText(seg.Currency.Code), seg.ApproximateTotalAmount.ToString("N2"));
                sbPnr.AppendLine("</tr>");
            }
            sbPnr.AppendLine("</table>");
            return sbPnr.ToString();
        }

        /// <summary>
        /// Returns an empty string unless the booking has remarks, PNRHelper returns a non-empty
        /// list, and at least one enabled category produces a row. The ItineraryRemark,
        /// NotepadRemark and AccountingRemark settings each add that category's rows, in that
        /// order.
        /// </summary>
        public String GetRemarkHtml(BookingFile bf, PNRSettings settings)
        {
            StringBuilder sbPnr = new StringBuilder();
            StringBuilder sbRemarks = new StringBuilder();
            // HasRemark only checks the booking's raw remark lists; the rows themselves come from
            // helper.GetRemarks.
            if (HasRemark(bf))
            {
                PNRHelper helper = new PNRHelper();
                int counter = 1;
                ObservableCollection<Remark> filteredObservableCollection = helper.GetRemarks(bf);
                if (filteredObservableCollection != null && filteredObservableCollection.Any())
                {
                    if (settings.ItineraryRemark)
                    {
                        // Itinerary rows include both associated and unassociated remarks.
                        // Categories are compared case-insensitively against resource strings, and
                        // a remark whose Category is null makes Equals throw here.
                        IEnumerable<Remark> itineraryRemarks = filteredObservableCollection.Where(x => x.Category.Equals(Resources.Associated_Remark, StringComparison.InvariantCultureIgnoreCase)
                                                                                                        || x.Category.Equals(Resources.Unassociated_Remark, StringComparison.InvariantCultureIgnoreCase));
                        sbRemarks.AppendLine(GetRemark(itineraryRemarks, counter));
                    }

                    if (settings.NotepadRemark)
                    {
                        IEnumerable<Remark> notepadRemarks = filteredObservableCollection.Where(x => x.Category.Equals(Resources.Notepad_Remark, StringComparison.InvariantCultureIgnoreCase));
                        sbRemarks.AppendLine(GetRemark(notepadRemarks, counter));
                    }
                    if (settings.AccountingRemark)
                    {
                        IEnumerable<Remark> invoiceRemarks = filteredObservableCollection.Where(x => x.Category.Equals(Resources.Invoice_Remark, StringComparison.InvariantCultureIgnoreCase));
                        sbRemarks.AppendLine(GetRemark(invoiceRemarks, counter));
                    }
                    // Every remark row contains "<tr>", so this tests whether any enabled category
                    // produced a row; when none did, no heading or table is written.
                    if (sbRemarks.ToString().Contains("<tr>"))
                    {
                        sbPnr.AppendLine("<br/><strong>Remarks</strong>");
                        sbPnr.AppendLine("<table class='responstable'>");
                        sbPnr.AppendLine("<tr>");
                        sbPnr.AppendLine("<th>#</th>");
                        sbPnr.AppendLine("<th>Remark</th>");
                        sbPnr.AppendLine("<th>Category</th>");
                        sbPnr.AppendLine("</tr>");
                        sbPnr.AppendLine(sbRemarks.ToString());
                        sbPnr.AppendLine("</table>");
                    }
                }
            }
            return sbPnr.ToString();
        }

        /// <summary>
        /// Compact layout: one table in which each segment gets a header row with date and route,
        /// then a five-cell row with carrier and flight number, times, stop type and duration,
        /// booking class, and status. Unlike Layout1, it writes no Flights heading. Returns an
        /// empty string when the booking has no air segments.
        /// </summary>
        private string GetFlightHtmlLayout2(BookingFile bf)
        {
            StringBuilder sbFlight = new StringBuilder();
            if (bf.AirSegments != null && bf.AirSegments.Any())
            {
                sbFlight.AppendLine("<table class='responstable'>");
                foreach (var airSegment in bf.AirSegments)
                {
                    // When PNR_ExcludeFlownSegment is set, segments that have already been flown
                    // are skipped, so the table can end up with no rows.
                    if (Settings.Default.PNR_ExcludeFlownSegment && airSegment.FlightHaveBeenFlown)
                        continue;

                    // SetSegmentDetails is called on each segment before its fields are written
                    // out; the status object is built from the status code just before that call.
                    var cf = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                    SegmentStatus status = new SegmentStatus(airSegment.SegmentStatusCode);
                    cf.SetSegmentDetails(airSegment);

                    sbFlight.AppendLine("<tr class='header'>");
                    // The date uses the fixed pattern "ddd, MMM dd, yyyy" (short weekday, short
                    // month, two-digit day, four-digit year) rather than
                    // SettingsHelper.DateFormat.
                    sbFlight.AppendFormat("<th colspan='5'>{0:ddd, MMM dd, yyyy} - {1} ({2}) to {3} ({4})</th>",
                        airSegment.StartDateTime,
                        HtmlText(airSegment.Origin.Name),
                        HtmlText(airSegment.Origin.Code),
                        HtmlText(airSegment.Destination.Name),
                        HtmlText(airSegment.Destination.Code));
                    sbFlight.AppendLine("</tr>");

                    sbFlight.AppendLine("<tr>");
                    sbFlight.AppendFormat("<td>{0} <br/>{1}{2}</td>",
                        HtmlText(airSegment.Carrier.Name),
                        HtmlText(airSegment.Carrier.Code),
                        HtmlText(airSegment.FlightNumber));
                    sbFlight.AppendFormat("<td>Depart:{0} <br/>{1}<br/>Arrive:{2}<br/>{3}</td>",
                        HtmlText(airSegment.Origin.Code),
                        airSegment.StartDateTime.ToString("HH:mm"),
                        HtmlText(airSegment.Destination.Code),
                        airSegment.EndDateTime.ToString("HH:mm"));
                    // "Non-Stop" is shown only when the segment has no connecting segment. The
                    // duration comes from the first leg, or is 0h 0m when there are no legs;
                    // TimeSpan.Hours is only the hour component, so 1:45 prints "1h 45m" and whole
                    // days are not counted.
                    sbFlight.AppendFormat("<td>{0} <br/>{1}h {2}m</td>",
                        airSegment.ConnectingToSegment == null ? "Non-Stop" : "Indirect",
                        airSegment.Legs.Any() ? airSegment.Legs.First().FlightDuration.Hours : 0,
                        airSegment.Legs.Any() ? airSegment.Legs.First().FlightDuration.Minutes : 0);

                    sbFlight.AppendFormat("<td>Booking Class:{0}</td>", HtmlText(airSegment.BookingClass));
                    sbFlight.AppendFormat("<td>Status:{0}</td>", HtmlText(status.Name));

                    sbFlight.AppendLine("</tr>");
                }
                sbFlight.AppendLine("</table>");
            }
            return sbFlight.ToString();
        }

        /// <summary>
        /// Labelled layout: a Flights heading, then for each segment a header with carrier and
        /// flight number, followed by rows for departure, arrival, duration, status and booking
        /// class. Dates and times use the SettingsHelper formats, and terminals come from the first
        /// leg, blank when there are no legs.
        /// </summary>
        private string GetFlightHtmlLayout1(BookingFile bf)
        {
            StringBuilder sbFlight = new StringBuilder();
            if (bf.AirSegments != null && bf.AirSegments.Any())
            {
                sbFlight.AppendLine("<strong>Flights</strong>");
                sbFlight.AppendLine("<table class='responstable'>");
                foreach (var airSegment in bf.AirSegments)
                {
                    if (Settings.Default.PNR_ExcludeFlownSegment && airSegment.FlightHaveBeenFlown)
                        continue;

                    var cf = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                    SegmentStatus status = new SegmentStatus(airSegment.SegmentStatusCode);
                    cf.SetSegmentDetails(airSegment);

                    sbFlight.AppendLine("<tr>");
                    sbFlight.AppendFormat("<th colspan='2'>{0}</th>",
                                                    String.Format(
                                                        "{0} {1}{2}",
                                                        HtmlText(airSegment.Carrier.Name),
                                                        HtmlText(airSegment.Carrier.Code),
                                                        HtmlText(airSegment.FlightNumber)));
                    sbFlight.AppendLine("</tr>");
                    sbFlight.AppendLine("<tr>");
                    // Tab characters separate the date, the place and the terminal within a single
                    // cell.
                    sbFlight.AppendFormat("<td>Departure:</td><td>{0} {1}\t{2} ({3})\tTerminal: {4}</td>",
                        airSegment.StartDateTime.ToString(SettingsHelper.DateFormat),
                        airSegment.StartDateTime.ToString(SettingsHelper.TimeFormat),
                        HtmlText(airSegment.Origin.Name),
                        HtmlText(airSegment.Origin.Code),
                        HtmlText(airSegment.Legs.Any() ? airSegment.Legs.First().OriginTerminal : String.Empty));
                    sbFlight.AppendLine("</tr>");
                    sbFlight.AppendLine("<tr>");
                    sbFlight.AppendFormat("<td>Arrival:</td><td>{0} {1}\t{2} ({3})\tTerminal: {4}</td>",
                        airSegment.EndDateTime.ToString(SettingsHelper.DateFormat),
                        airSegment.EndDateTime.ToString(SettingsHelper.TimeFormat),
                        HtmlText(airSegment.Destination.Name),
                        HtmlText(airSegment.Destination.Code),
                        HtmlText(airSegment.Legs.Any() ? airSegment.Legs.First().DestinationTerminal : String.Empty));
                    sbFlight.AppendLine("</tr>");
                    sbFlight.AppendLine("<tr>");
                    sbFlight.AppendFormat("<td>Duration:</td><td>{0} Hour(s) {1} Minutes",
                        airSegment.Legs.Any() ? airSegment.Legs.First().FlightDuration.Hours : 0,
                        airSegment.Legs.Any() ? airSegment.Legs.First().FlightDuration.Minutes : 0);
                    sbFlight.AppendLine("</tr>");
                    sbFlight.AppendLine("<tr>");
                    sbFlight.AppendFormat("<td>Status:</td><td>{0}</td>",
                        HtmlText(status.Name));
                    sbFlight.AppendLine("</tr>");
                    sbFlight.AppendLine("<tr>");
                    sbFlight.AppendFormat("<td>Booking Class:</td><td>{0}</td>",
                        HtmlText(airSegment.BookingClass));
                    sbFlight.AppendLine("</tr>");
                }
                sbFlight.AppendLine("</table>");
            }
            return sbFlight.ToString();
        }

        /// <summary>
        /// Emits one row per remark, numbered from counter upward and showing the encoded text and
        /// category; an empty sequence gives an empty string.
        /// </summary>
        private String GetRemark(IEnumerable<Remark> remarks, int counter)
        {
            StringBuilder sbRemark = new StringBuilder();
            foreach (var remark in remarks)
            {
                sbRemark.AppendLine("<tr>");
                sbRemark.AppendFormat("<td>{0}</td>", counter);
                sbRemark.AppendFormat("<td>{0}</td>", HtmlText(remark.Text));
                sbRemark.AppendFormat("<td>{0}</td>", HtmlText(remark.Category));
                sbRemark.AppendLine("</tr>");
                counter++;
            }

            return sbRemark.ToString();
        }

        /// <summary>
        /// Converts any value to text and HTML-encodes it; a null value gives an empty string, and
        /// "A&amp;B" becomes "A&amp;amp;B".
        /// </summary>
        private static string HtmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when any one of the three lists
        /// is non-null and non-empty.
        /// </summary>
        private bool HasRemark(BookingFile bf)
        {
            return bf.Remarks != null && bf.Remarks.Any() ||
                   bf.ItineraryRemarks != null && bf.ItineraryRemarks.Any() ||
                   bf.InvoiceRemarks != null && bf.InvoiceRemarks.Any();
        }

        /// <summary>
        /// The Hotels heading and table are always written, with one block per hotel: a name and
        /// location header, a stay summary, check-in and check-out dates, an optional confirmation
        /// row, rate code, status and approximate cost.
        /// </summary>
        private string GetHotelHtmlLayout1(ObservableCollection<Model.HotelSegment> hotels)
        {
            StringBuilder sbCustomer = new StringBuilder();

            sbCustomer.AppendLine("<br/><strong>Hotels</strong>");
            sbCustomer.AppendLine("<table class='responstable'>");
            foreach (var item in hotels)
            {
                sbCustomer.AppendLine("<tr>");
                sbCustomer.AppendFormat("<th colspan='2'>{0}</th>",
                    String.Format("{0} - {1}",
                                                        HtmlText(item.HotelName),
                                                        HtmlText(item.Location)));
                sbCustomer.AppendLine("</tr>");
                sbCustomer.AppendLine("<tr>");
                sbCustomer.Append("<td>Stay:</td>");
                // Nights and the dates use their default ToString formatting and are not passed
                // through HtmlText.
                sbCustomer.AppendFormat("<td>{0} Nights, {1} - {2}</td>", item.Nights, item.CheckinDate, item.CheckOutDate);
                sbCustomer.AppendLine("</tr>");

                sbCustomer.AppendLine("<tr>");
                sbCustomer.Append("<td>Check In Date:</td>");
                sbCustomer.AppendFormat("<td>{0}</td>", item.CheckinDate);
                sbCustomer.AppendLine("</tr>");

                sbCustomer.AppendLine("<tr>");
                sbCustomer.Append("<td>Check Out Date:</td>");
                sbCustomer.AppendFormat("<td>{0}</td>", item.CheckOutDate);
                sbCustomer.AppendLine("</tr>");

                // The confirmation row is left out when the number is null or empty.
                if (!string.IsNullOrEmpty(item.ConfirmationNumber))
                {
                    sbCustomer.AppendLine("<tr>");
                    sbCustomer.Append("<td>Confirmation Number:</td>");
                    sbCustomer.AppendFormat("<td>{0}</td>", HtmlText(item.ConfirmationNumber));
                    sbCustomer.AppendLine("</tr>");
                }

                sbCustomer.AppendLine("<tr>");
                sbCustomer.Append("<td>Rate Code:</td>");
                sbCustomer.AppendFormat("<td>{0}</td>", HtmlText(item.RateCode));
                sbCustomer.AppendLine("</tr>");

                sbCustomer.AppendLine("<tr>");
                sbCustomer.AppendFormat("<td>Status:</td><td>{0}</td>", HtmlText(item.Status));
                sbCustomer.AppendLine("</tr>");

                sbCustomer.AppendLine("<tr>");
                sbCustomer.Append("<td>Approximate Cost:</td>");
                // The cost shows the currency code followed by the amount with two decimals.
                sbCustomer.AppendFormat("<td>{0} {1}</td>", HtmlText(item.Price.Currency.Code), item.Price.Amount.ToString("N2"));
                sbCustomer.AppendLine("</tr>");
            }
            sbCustomer.AppendLine("</table>");
            return sbCustomer.ToString();
        }
    }
}
