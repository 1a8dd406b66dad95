/*
 * Turns a booking file, or the selected rows of a RadGridView, into either an HTML document or
 * plain text with tab-separated columns. The HTML paths share one stylesheet, read through
 * CssStyle, whose placeholders are filled from the layout settings each time it is read. The body
 * is then passed through WrapHtml. Every output path checks the timestamp settings and puts the
 * disclaimer and current time at the top or the bottom. Booking-file sections each need their
 * PNRSettings flag and a non-empty collection. Grid cells are read by property name through
 * GetPropValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using System.Text;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Telerik.Windows.Controls;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    /// <summary>
    /// Builds export text for booking files and grids. Holds the stylesheet template set by the
    /// constructor and read by both HTML methods.
    /// </summary>
    public class HtmlHelper
    {
        /// <summary>
        /// Raw stylesheet template, which may contain the [BGColor] and [BorderColor] placeholders.
        /// The substitution happens only in the CssStyle getter.
        /// </summary>
        private string _cssStyle;

        public string CssStyle
        {
            // Recomputes the stylesheet on every read from the current settings, so a colour
            // changed in settings takes effect at the next export without rebuilding this object.
            get {
                string headerColour = string.Empty;
                // Any Layout value other than exactly "Layout1", including null or empty, falls
                // through to the Layout2 colour settings.
                if (Properties.Settings.Default.Layout == "Layout1")
                {
                    headerColour =
                    (string.IsNullOrEmpty(Properties.Settings.Default.Layout1_HeaderColor) ? "#167F92" : MyHelper.ToHtmlColor(Properties.Settings.Default.Layout1_HeaderColor));
                }
                else
                {
                    headerColour =
                    (string.IsNullOrEmpty(Properties.Settings.Default.Layout2_HeaderColor) ? "#167F92" : MyHelper.ToHtmlColor(Properties.Settings.Default.Layout2_HeaderColor));
                }

                // Border colour is chosen the same way as the header colour, with its own fallback
                // literal when the setting is empty.
                string borderColour = string.Empty;
                if (Properties.Settings.Default.Layout == "Layout1")
                {
                    borderColour =
                    (string.IsNullOrEmpty(Properties.Settings.Default.Layout1_BorderColor) ? "#D9E4E6" : MyHelper.ToHtmlColor(Properties.Settings.Default.Layout1_BorderColor));
                }
                else
                {
                    borderColour =
                    (string.IsNullOrEmpty(Properties.Settings.Default.Layout2_BorderColor) ? "#D9E4E6" : MyHelper.ToHtmlColor(Properties.Settings.Default.Layout2_BorderColor));
                }

                // The emptiness test repeats the layout choice on the raw setting. When that
                // setting is empty, the [BGColor] placeholder is removed entirely, so no
                // background rule is emitted there. Otherwise it becomes "background-color:"
                // followed by the converted colour.
                var retvalue = string.IsNullOrEmpty(Properties.Settings.Default.Layout == "Layout1" ? Properties.Settings.Default.Layout1_HeaderColor : Properties.Settings.Default.Layout2_HeaderColor)?  _cssStyle.Replace("[BGColor]", "") : 
                                _cssStyle.Replace("[BGColor]", "background-color:" + headerColour);
                // An empty border setting puts the word "black" in place of [BorderColor]. For
                // example, with Layout2 and no Layout2_BorderColor, every [BorderColor] in the
                // template becomes black.
                retvalue = retvalue.Replace("[BorderColor]", ( string.IsNullOrEmpty(Properties.Settings.Default.Layout == "Layout1" ? Properties.Settings.Default.Layout1_BorderColor : Properties.Settings.Default.Layout2_BorderColor)) ? "black" : borderColour);

                return retvalue;
            }

            // Stores the template unchanged; the placeholders are resolved only when the getter
            // runs.
            set { _cssStyle = value; }
        }
        public ActionType ActionType { get; set; }
        /// <summary>
        /// Default constructor
        /// </summary>
        public HtmlHelper()
        {
            // Uses the CssStyle2 resource when it has content, and the inline stylesheet when the
            // resource is null or empty.
            if(string.IsNullOrEmpty(Resources.CssStyle2))
            {
                // The inline stylesheet defines the responstable class that the generated tables
                // use. It contains no placeholders, so the getter's replacements leave it as
                // written.
                CssStyle = ".responstable {font-size:9pt;margin: 1em 0;overflow: hidden;background: #FFF;color: #024457;border-radius: 10px;border: 1px solid #167F92;}.responstable tr {border: 1px solid #D9E4E6;}.responstable tr:nth-child(odd) {background-color: #EAF3F3;}.responstable th {display: '';border: 1px solid #FFF;background-color: #167F92;color: #FFF;padding: 1em;}.responstable th:first-child {display: table-cell;text-align: center;}.responstable th:nth-child(2) {display: table-cell;}.responstable th:nth-child(2) span {display: none;}.responstable th:nth-child(2):after {content: attr(data-th);}@media (min-width: 480px) {.responstable th:nth-child(2) span {display: block;}.responstable th:nth-child(2):after {display: none;}}.responstable td {display: block;word-wrap: break-word;max-width: 7em;}.responstable td:first-child {display: table-cell;text-align: center;border-right: 1px solid #D9E4E6;}@media (min-width: 480px) {.responstable td {border: 1px solid #D9E4E6;}}.responstable th, .responstable td {text-align: left;margin: .5em 1em;}@media (min-width: 480px) {.responstable th, .responstable td {display: table-cell;padding: 1em;}}body {padding: 0 2em;font-family: Arial, sans-serif;color: #024457;background: #f2f2f2;}h1 {font-family: Verdana;font-weight: normal;color: #024457;}h1 span {color: #167F92;}";
            }
            else
            {
                CssStyle = Resources.CssStyle2;
            }

            
        }

        /// <summary>
        /// Generate an HTML string from the passed PNR and settings.
        /// </summary>
        /// <param name="bf">Gets the BookingFile from Elsavan.</param>
        /// <param name="settings"> Gets the PNRSettings.</param>
        /// <returns> Returns a string containing HTML.</returns>
        public string GetHtml(BookingFile bf, PNRSettings settings)
        {
            // PNRHelper handles name formatting and hotel conversion, and PnrExportHelper renders
            // the flight, hotel, car and remark sections as HTML.
            var pnrHelper = new PNRHelper();
            var pnrHelperExport = new PnrExportHelper();
            var sb = new StringBuilder();

            // One settings instance is passed to both GetTimeStamp calls, so the top and bottom
            // checks read the same object.
            var globalSettings = Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default;

            // The style block is written before any content so that the responstable tables below
            // pick up the stylesheet.
            sb.AppendLine("<style>");
            sb.AppendLine(CssStyle);
            sb.AppendLine("</style>");

            //Append timestamp at the top
            sb.Append(GetTimeStamp(globalSettings, "top"));

            // If the user wants to export pax names.
            if (settings.Pax && bf.Passengers != null && bf.Passengers.Any())
            {
                // Passengers are numbered from 1 in collection order, and each line ends with a
                // break.
                var counter = 1;
                foreach (var person in bf.Passengers)
                {
                    // The name is split and re-joined in the user's NameFormat setting before
                    // printing, together with the passenger type.
                    Name name = pnrHelper.ExtractName(person.LastName, person.FirstName);
                    var formattedName = pnrHelper.FormatName(name, Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.NameFormat);
                    sb.AppendLine(string.Format("{0}. {1} - {2}<br/>", counter, formattedName, person.PassengerType));
                    counter++;
                }
                sb.AppendLine("<br/>");
            }

            // If flights are being exported, send the booking file,
            // returning the flights as HTML.
            if (settings.Flights && bf.AirSegments != null && bf.AirSegments.Any())
            {
                // Flight rendering is left entirely to the export helper, which receives the whole
                // booking file.
                sb.Append(pnrHelperExport.GetFlightHtml(bf));
            }

            // Print out the Filed Fares if the user wants it and if the booking file has fares.
            if (settings.Fares && bf.FiledFares != null && bf.FiledFares.Any())
            {
                // Builds an inline table with one row per filed fare. Each row has the segment
                // numbers joined with dashes, the last ticketing date and the total.
                sb.AppendLine("<br/><strong>Filed Fares</strong>");
                sb.AppendLine("<table class='responstable'>");
                sb.AppendLine("<tr>");
                sb.AppendLine("<th>Segments #</th>");
                sb.AppendLine("<th>Ticket Date</th>");
                sb.AppendLine("<th>Total</th>");
                sb.AppendLine("</tr>");
                foreach (var ff in bf.FiledFares)
                {
                    sb.AppendLine("<tr>");
                    sb.AppendFormat("<td>{0}</td>", string.Join("-", ff.SegmentNumbers));
                    // Only the first fare of each filed fare is read. Each filed fare therefore
                    // needs at least one entry in Fares, since First throws on an empty sequence.
                    var lastDate = ff.Fares.First().LastDateToTicket;

                    // A date falling on 1 January of any year prints an empty cell. This covers
                    // the default DateTime value, whose day of year is 1, as well as any real 1
                    // January date.
                    if (lastDate.DayOfYear == 1)
                    {
                        sb.AppendFormat("<td>{0}</td>", string.Empty);
                    }
                    else
                    {
                        sb.AppendFormat("<td>{0}</td>", ff.Fares.First().LastDateToTicket.ToString(SettingsHelper.DateFormat));
                    }
                    // Prints the currency code, a space and the amount with two decimals in the
                    // current culture's number format, for example "EUR 1,234.50".
                    sb.AppendFormat("<td>{0}</td>", ff.Fares.First().TotalAmountCurrency + " " + ff.Fares.First().TotalAmount.ToString("N2"));
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</table>");
            }

            // If hotel segments are being exported, send the booking file,
            // returning an ObservableCollection.
            if (settings.Hotels && bf.HotelSegments != null && bf.HotelSegments.Any())
            {
                // Hotels are first converted by PNRHelper, and the resulting collection is
                // rendered. Flights and cars instead pass the booking file straight to the export
                // helper.
                var hotels = pnrHelper.GetHotelSegments(bf);
                sb.Append(pnrHelperExport.GetHotelHtml(hotels));
            }

            // If car segments are being exported, send the booking file, returning the cars as HTML.
            if (settings.Cars && bf.CarRentalSegments != null && bf.CarRentalSegments.Any())
            {
                sb.Append(pnrHelperExport.GetCarHtml(bf));
            }

            // If the user wants to export remarks, pull the remarks as a string.
            if (settings.Remarks)
            {
                // The remark section is written only when remarks are on and at least one of the
                // three remark categories is selected. The settings go along so the helper can
                // filter by category.
                if (settings.ItineraryRemark || settings.NotepadRemark || settings.AccountingRemark)
                {
                    sb.AppendLine(pnrHelperExport.GetRemarkHtml(bf, settings));
                }
            }

            //Append at the bottom
            sb.Append(GetTimeStamp(globalSettings, "bottom"));

            // The accumulated fragment, stylesheet included, is wrapped in html and body tags
            // before it is returned.
            return WrapHtml(sb.ToString());
        }

        /// <summary>
        /// Returns the PNR in string/text format.
        /// </summary>
        /// <param name="bf"> The BookingFile.</param>
        /// <param name="settings"> The PNRSettings.</param>
        public string GetString(BookingFile bf, PNRSettings settings)
        {
            // Plain-text counterpart of the booking-file GetHtml, with the same section order and
            // gating flags. Each section is written inline here rather than delegated to the
            // export helper.
            var pnrHelper = new PNRHelper();
            var t = new StringBuilder();
            var globalSettings = Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default;

            //Append timestamp at the top
            if (globalSettings.IncludeTimeStamp && globalSettings.TimeStampLocation.Equals("top", StringComparison.InvariantCultureIgnoreCase))
            {
                // Mirrors GetTimeStamp in plain text. The disclaimer, then the time in
                // TimeStampFormat, then a blank line, written only when timestamps are on and the
                // location is "top" in any letter case.
                t.AppendLine(string.Format("{0}", Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.Disclaimer));
                t.AppendLine(string.Format("{0}", DateTime.Now.ToString(globalSettings.TimeStampFormat)));
                t.AppendLine("");
            }

            // Passengers get a heading line and are numbered from 1, in the same format as the
            // HTML list but without breaks.
            if (settings.Pax && bf.Passengers != null && bf.Passengers.Any())
            {
                t.AppendLine("Passenger:");
                var counter = 1;
                foreach (var person in bf.Passengers)
                {
                    Name name = pnrHelper.ExtractName(person.LastName, person.FirstName);
                    var formattedName = pnrHelper.FormatName(name, Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.NameFormat);
                    t.AppendLine(string.Format("{0}. {1} - {2}", counter, formattedName, person.PassengerType));
                    counter++;
                }
            }

            if (settings.Flights && bf.AirSegments != null && bf.AirSegments.Any())
            {
                // The leading "\n" together with AppendLine leaves a blank line before each
                // section heading.
                t.AppendLine("\nFlights:");
                foreach (var segment in bf.AirSegments)
                {
                    // if pnr flown setting is false or the segment state is not flown...
                    if (!Properties.Settings.Default.PNR_ExcludeFlownSegment || !segment.FlightHaveBeenFlown)
                    {
                        // A segment is skipped only when the exclude-flown setting is on and the
                        // segment has been flown. SetSegmentDetails is called on the segment
                        // before any of its carrier, origin, destination or leg fields are read.
                        CommunicationFactory cf = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                        // The status name comes from wrapping the segment's status code, not from
                        // a field on the segment.
                        SegmentStatus status = new SegmentStatus(segment.SegmentStatusCode);
                        cf.SetSegmentDetails(segment);

                        t.AppendLine(string.Format("{0} {1}{2}", segment.Carrier.Name, segment.Carrier.Code, segment.FlightNumber));
                        // Terminals come from the first leg only, and print as empty when the
                        // segment has no legs.
                        t.AppendLine(string.Format("Departure:\t{0} {1}\t{2} ({3})\tTerminal: {4}", segment.StartDateTime.ToString(SettingsHelper.DateFormat), segment.StartDateTime.ToString(SettingsHelper.TimeFormat), segment.Origin.Name, segment.Origin.Code, segment.Legs.Any() ? segment.Legs.First().OriginTerminal : ""));
                        t.AppendLine(string.Format("Arrival:\t\t{0} {1}\t{2} ({3})\tTerminal: {4}", segment.EndDateTime.ToString(SettingsHelper.DateFormat), segment.EndDateTime.ToString(SettingsHelper.TimeFormat), segment.Destination.Name, segment.Destination.Code, segment.Legs.Any() ? segment.Legs.First().DestinationTerminal : ""));
                        // Prints the Hours and Minutes components of the first leg's duration, or
                        // 0 and 0 when there are no legs.
                        t.AppendLine(string.Format("Duration:\t{0} Hour(s) {1} Minutes", segment.Legs.Any() ? segment.Legs.First().FlightDuration.Hours : 0, segment.Legs.Any() ? segment.Legs.First().FlightDuration.Minutes : 0));
                        t.AppendLine(string.Format("Status:\t\t{0}", status.Name));
                        t.AppendLine(string.Format("Class:\t\t{0}", segment.BookingClass));
                        t.AppendLine("");
                        t.AppendLine("");
                    }
                }
            }

            if (settings.Fares && bf.FiledFares != null && bf.FiledFares.Any())
            {
                t.AppendLine("\nFiled Fares:");
                // Filed fares are numbered FQ1, FQ2 and so on in collection order. The number is
                // not taken from the fare data.
                var fqID = 1;
                foreach (var ff in bf.FiledFares)
                {
                    // The header shows a "G" when the first fare is guaranteed, then the last
                    // ticketing date in upper case. Month names in the date format therefore
                    // appear in capitals.
                    t.AppendLine(string.Format("FQ{0} - S{1}\t\t\tAP\t{2} {3}", fqID, string.Join("-", ff.SegmentNumbers),
                    (ff.Fares.First().FareIsGuaranteed) ? "G" : "", ff.Fares.First().LastDateToTicket.ToString(SettingsHelper.DateFormat).ToUpper()));

                    var pax = 1;
                    // Writes one line per passenger of the first fare. Every line repeats that
                    // fare's total, so two passengers show the same amount twice.
                    foreach (var name in ff.Fares.First().Passengers)
                    {
                        t.AppendLine(string.Format("P{0} {1}/{2}\t\t\t{3} {4}", pax, name.LastName, name.FirstName, ff.Fares.First().TotalAmountCurrency, ff.Fares.First().TotalAmount.ToString("N2")));
                        pax++;
                    }
                    fqID++;
                }
            }

            if (settings.Hotels && bf.HotelSegments != null && bf.HotelSegments.Any())
            {
                // The hotel entries come from the same PNRHelper conversion used by the HTML path,
                // and their fields are printed one per line.
                var hotels = pnrHelper.GetHotelSegments(bf);
                t.AppendLine("\n\nHotels:");
                foreach (var hotel in hotels)
                {
                    t.AppendLine(string.Format("{0}, {1}", hotel.HotelName, hotel.Location));
                    t.AppendLine(string.Format("Checkin Date:\t{0}", hotel.CheckinDate));
                    t.AppendLine(string.Format("Checkout Date:\t{0}", hotel.CheckOutDate));
                    t.AppendLine(string.Format("Pax:\t{0}", hotel.Pax));
                    t.AppendLine(string.Format("Rooms:\t{0}", hotel.Rooms));
                    t.AppendLine(string.Format("Rate Code:\t{0}", hotel.RateCode));
                    t.AppendLine(string.Format("Status:\t{0}", hotel.Status));
                    t.AppendLine(string.Format("Price:\t{0} {1}", hotel.Price.Currency, hotel.Price.Amount.ToString("N2")));
                    t.AppendLine("");
                    t.AppendLine("");
                }
            }

            if (settings.Cars && bf.CarRentalSegments != null && bf.CarRentalSegments.Any())
            {
                t.AppendLine("\n\nCars:");
                // Car entries are not separated by blank lines, unlike flights and hotels. The
                // pickup location, vendor, car type and currency must all be non-null.
                foreach (var car in bf.CarRentalSegments)
                {
                    t.AppendLine(string.Format("Confirmation Number: {0}", car.ConfirmationNumber));
                    t.AppendLine(string.Format("Pickup Time: {0} {1}", car.StartDateTime.ToString(SettingsHelper.DateFormat), car.StartDateTime.ToString(SettingsHelper.TimeFormat)));
                    t.AppendLine(string.Format("Location: {0}", car.ActualPickUpLocation.Name));
                    t.AppendLine(string.Format("Vendor: {0}", car.Vendor.Name));
                    t.AppendLine(string.Format("Drop Off Time: {0} {1}", car.EndDateTime.ToString(SettingsHelper.DateFormat), car.EndDateTime.ToString(SettingsHelper.TimeFormat)));
                    t.AppendLine(string.Format("Car Type: {0}", car.CarType.Description));
                    t.AppendLine(string.Format("Approximate Cost: {0} {1}", car.Currency.Code, car.ApproximateTotalAmount.ToString("N2")));
                }
            }

            if (settings.Remarks)
            {
                // Remarks are fetched once, and the heading is written only when there is at least
                // one remark, even if no category flag is set.
                var remarks = pnrHelper.GetRemarks(bf);
                if (remarks != null && remarks.Any())
                {
                    t.AppendLine("");
                    t.AppendLine("");
                    t.AppendLine("\n\nRemarks:");
                    t.AppendLine("#\tRemark\tCategory");
                    // One counter runs across all three categories, so numbering continues from
                    // one to the next. For example, two itinerary remarks followed by one notepad
                    // remark are numbered 1, 2 and 3.
                    var counter = 1;
                    if (settings.ItineraryRemark)
                    {
                        // Itinerary remarks cover both the associated and the unassociated
                        // category. The categories are compared to resource strings without regard
                        // to case.
                        var itinRmk = remarks.Where(x => x.Category.Equals(Resources.Associated_Remark, StringComparison.InvariantCultureIgnoreCase) || x.Category.Equals(Resources.Unassociated_Remark, StringComparison.InvariantCultureIgnoreCase));
                        foreach (var remark in itinRmk)
                        {
                            t.AppendLine(string.Format("{0}\t{1}\t{2}", counter, remark.Text, remark.Category));
                            counter++;
                        }
                    }

                    if (settings.NotepadRemark)
                    {
                        var pnrRmk = remarks.Where(x => x.Category.Equals(Resources.Notepad_Remark, StringComparison.InvariantCultureIgnoreCase));
                        foreach (var remark in pnrRmk)
                        {
                            t.AppendLine(string.Format("{0}\t{1}\t{2}", counter, remark.Text, remark.Category));
                            counter++;
                        }
                    }

                    if (settings.AccountingRemark)
                    {
                        var acctRmk = remarks.Where(x => x.Category.Equals(Resources.Invoice_Remark, StringComparison.InvariantCultureIgnoreCase));
                        foreach (var remark in acctRmk)
                        {
                            t.AppendLine(string.Format("{0}\t{1}\t{2}", counter, remark.Text, remark.Category));
                            counter++;
                        }
                    }
                }
            }

            //Append at the bottom
            if (globalSettings.IncludeTimeStamp && globalSettings.TimeStampLocation.Equals("bottom", StringComparison.InvariantCultureIgnoreCase))
            {
                // The bottom timestamp is preceded by a blank line and otherwise matches the top
                // form.
                t.AppendLine("");
                t.AppendLine(string.Format("{0}", Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.Disclaimer));
                t.AppendLine(string.Format("{0}", DateTime.Now.ToString(globalSettings.TimeStampFormat)));
            }

            return t.ToString();
        }

        /// <summary>
        /// Exports a RadGridView into an HTML string with css style.
        /// </summary>
        /// <param name="radGrid"> The RadGridView to be exported.</param>
        public string GetHtml(RadGridView radGrid)
        {
            // HTML export of a grid. Writes a numbered table of the selected rows, with the
            // stylesheet and timestamps as in the booking-file version.
            var settings = Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default;
            // Each header pairs a property name (Key), used for reflection lookups, with the text
            // shown in the header cell (Value).
            var headers = RadGridHelper.GetHeaders(radGrid.Columns);

            var sb = new StringBuilder();

            //Append css style
            sb.AppendLine("<style>");
            sb.AppendLine(CssStyle);
            sb.AppendLine("</style>");

            //Append timestamp at the top
            sb.Append(GetTimeStamp(settings, "top"));

            sb.AppendLine("<table class='responstable'>");
            sb.AppendLine("<tr>");
            // An extra leading "#" column holds the running row number. It is not one of the
            // grid's headers.
            sb.AppendLine("<th>#</th>");

            foreach (var c in headers)
            {
                sb.AppendLine(string.Format("<th>{0}</th>", c.Value));
            }
            sb.AppendLine("</tr>");

            // The counter starts at 0 and is displayed plus one. It also decides the row colour.
            var collection = RadGridHelper.GetItems(radGrid);
            var counter = 0;

            //Only the selected rows
            foreach (var li in collection.Where(x => x.IsSelected))
            {
                // If the type is AirAvailModel, print out the segments.
                if (li.GetType() == typeof(AirAvailModel) && ((AirAvailModel)li).HasSegment())
                {
                    // Only an exact AirAvailModel with segments goes to PrintSegments, because the
                    // check compares GetType to typeof. Subclasses, and models without segments,
                    // take the ordinary one-row path.
                    sb.AppendLine(PrintSegments(li, counter, headers));
                }
                else
                {
                    if (Properties.Settings.Default.Layout == "Layout1")
                    {
                        // Odd counter values get the layout's alternate background colour, so the
                        // 1st, 3rd and 5th selected items are plain and the 2nd and 4th are
                        // shaded.
                        sb.AppendLine(counter % 2 == 0 ? "<tr>" : string.Format("<tr bgcolor='{0}'>", MyHelper.ToHtmlColor(Properties.Settings.Default.Layout1_RowAlternateColour)));
                    }
                    else
                    {
                        sb.AppendLine(counter % 2 == 0 ? "<tr>" : string.Format("<tr bgcolor='{0}'>", MyHelper.ToHtmlColor(Properties.Settings.Default.Layout2_RowAlternateColour)));
                    }

                    //Append the running tally
                    sb.AppendFormat("<td>{0}</td>", counter + 1);

                    // Cells follow the header order, and each value is read from the item by the
                    // header's property name.
                    foreach (var item in headers)
                    {
                        sb.AppendFormat("<td>{0}</td>", GetPropValue(li, item.Key));
                    }
                    sb.AppendLine("</tr>");
                }

                // The counter moves once per selected item, not per table row. All segment rows of
                // one flight therefore share one number and one shading.
                counter++;
            }

            sb.AppendLine("</table>");

            //Append timestamp at the bottom
            sb.Append(GetTimeStamp(settings, "bottom"));
            
            return WrapHtml(sb.ToString());
        }

        /// <summary>
        /// Returns string from a RadGridView.
        /// </summary>
        /// <param name="radGrid"> The RadGridView to be exported.</param>
        public string GetString(RadGridView radGrid)
        {
            // Plain-text export of a grid: a header line followed by one tab-separated line per
            // selected row, with no row-number column.
            var headers = RadGridHelper.GetHeaders(radGrid.Columns);
            var sb = new StringBuilder();
            var globalSettings = Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default;

            //Append timestamp at the top
            if (globalSettings.IncludeTimeStamp && globalSettings.TimeStampLocation.Equals("top", StringComparison.InvariantCultureIgnoreCase))
            {
                sb.AppendLine(string.Format("{0}", Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.Disclaimer));
                // AppendLine after "\n\n" leaves two blank lines between the timestamp and the
                // column headers.
                sb.AppendLine(string.Format("{0}\n\n", DateTime.Now.ToString(globalSettings.TimeStampFormat)));
            }
            // Last throws on an empty sequence, so the grid must have at least one exported
            // column.
            var lastHeader = headers.Last();

            //Set up the headers
            foreach (var c in headers)
            {
                sb.Append(c.Value);
                // Comparing with the last header pair keeps a tab between columns but none after
                // the final one. For example, columns A, B and C give "A\tB\tC".
                if (!c.Equals(lastHeader))
                {
                    sb.Append('\t');
                }
            }
            sb.AppendLine("");

            var collection = RadGridHelper.GetItems(radGrid);

            foreach (var li in collection.Where(x => x.IsSelected))
            {
                foreach (var item in headers)
                {
                    // Values go through Append(object), so a null property value leaves an empty
                    // field and the tab separators still line up.
                    sb.Append(GetPropValue(li, item.Key));
                    if (!item.Equals(lastHeader))
                    {
                        sb.Append('\t');
                    }
                }
                sb.AppendLine("");
            }

            //Append timestamp at the bottom
            if (globalSettings.IncludeTimeStamp && globalSettings.TimeStampLocation.Equals("bottom", StringComparison.InvariantCultureIgnoreCase))
            {
                sb.AppendLine(string.Format("{0}", Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.Disclaimer));
                // At the bottom the disclaimer comes first and two blank lines separate it from
                // the time, the reverse of the spacing used at the top.
                sb.AppendLine(string.Format("\n\n{0}", DateTime.Now.ToString(globalSettings.TimeStampFormat)));
            }
            return sb.ToString();
        }

        // Returns value of a property based on the source object and the property name.
        public static object GetPropValue(object src, string propName)
        {
            // Looks up a public instance property by exact name. GetProperty returns null for an
            // unknown name, so the call fails unless the object's runtime type has the property.
            return src.GetType().GetProperty(propName).GetValue(src, null);
        }

        // Wraps the inputted string of html into a true html document.
        private string WrapHtml(string html)
        {
            // Adds only an empty head. The style block stays inside the body, where the callers
            // placed it.
            var sb = new StringBuilder();
            sb.AppendLine("<html><head>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine(html);
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");
            return sb.ToString();
        }

        // Returns a string with pax names.
        private string GetPax(ReadOnlyCollection<Person> passengers)
        {
            // Produces "P1 Last/First,P2 Last/First" by appending a comma after every name and
            // then cutting off the final character.
            var sb = new StringBuilder();
            var count = 1;

            foreach (var person in passengers)
            {
                sb.AppendFormat("P{0} {1}/{2},", count, person.LastName, person.FirstName);
                count++;
            }
            // With no passengers the built string is empty, so the length minus one is -1 and
            // Substring throws. Callers must pass at least one passenger.
            return sb.ToString().Substring(0, sb.ToString().Length - 1);
        }

        //Get the timestamp with the selected disclaimer
        private string GetTimeStamp(Properties.Settings globalSettings, string location)
        {
            // Spacing is fixed by location: "top" always puts two breaks before the stamp, and
            // "bottom" always puts two breaks after it.
            var sb = new StringBuilder();
            if (location.Equals("top", StringComparison.InvariantCultureIgnoreCase))
            {
                sb.AppendLine("<br/><br/>");
            }

            // The disclaimer and time are written only when timestamps are on and the configured
            // location matches this call. With the location set to "bottom", a "top" call returns
            // just the two breaks.
            if (globalSettings.IncludeTimeStamp && globalSettings.TimeStampLocation.Equals(location, StringComparison.InvariantCultureIgnoreCase))
            {
                sb.AppendLine(string.Format("<div align='center'><i>{0}</i></div><br/>", globalSettings.Disclaimer));
                sb.AppendLine(string.Format("<div align='center'>{0}</div>", DateTime.Now.ToString(globalSettings.TimeStampFormat)));
            }

            if (location.Equals("bottom", StringComparison.InvariantCultureIgnoreCase))
            {
                sb.AppendLine("<br/><br/>");
            }

            return sb.ToString();
        }

        // Returns the html from an object of type AirAvailModel.
        private string PrintSegments(ISelectable flight, int counter, IEnumerable<KeyValuePair<string, string>> headers)
        {
            // The caller has already confirmed the exact type, so the cast cannot fail here.
            var f = (AirAvailModel)flight;
            var sb = new StringBuilder();

            // x is the segment's index within the flight. Only index 0 writes the spanning cells.
            int x = 0;
            foreach (var seg in f.Segments)
            {
                if (Properties.Settings.Default.Layout == "Layout1")
                {
                    sb.AppendLine(counter % 2 == 0 ? "<tr>" : string.Format("<tr bgcolor='{0}'>", MyHelper.ToHtmlColor(Properties.Settings.Default.Layout1_RowAlternateColour)));
                }
                else
                {
                    sb.AppendLine(counter % 2 == 0 ? "<tr>" : string.Format("<tr bgcolor='{0}'>", MyHelper.ToHtmlColor(Properties.Settings.Default.Layout2_RowAlternateColour)));
                }

                // The row-number cell is written once and spans every segment row. For example, a
                // flight with three segments gets one number cell with rowspan 3.
                if (x == 0)
                {
                    sb.AppendLine(string.Format("<td rowspan={0}>{1}</td>", f.Segments.Count, counter + 1));
                }

                foreach (var item in headers)
                {
                    string rowSpan = "";
                    // The totalprice column, matched without regard to case, also spans all
                    // segment rows. It is written only on the first row, and the later rows skip
                    // it so their columns line up under the spanning cells.
                    if (x == 0 && item.Key.Equals("totalprice", StringComparison.InvariantCultureIgnoreCase))
                    {
                        rowSpan = string.Format(" rowspan='{0}'", f.Segments.Count);
                    }

                    if (x <= 0 || !item.Key.Equals("totalprice", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Every other column is read from the segment rather than the flight. The
                        // segment type must therefore expose a property for each header key,
                        // totalprice included.
                        sb.AppendFormat("<td {0}>{1}</td>", rowSpan, GetPropValue(seg, item.Key));
                    }
                }
                sb.AppendLine("</tr>");

                x++;
            }

            return sb.ToString();
        }
    }
}
