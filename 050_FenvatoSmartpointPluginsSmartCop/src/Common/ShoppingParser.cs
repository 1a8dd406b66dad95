/*
 * Turns the flight segments shown on a shopping or an availability screen into a standalone HTML
 * page holding one styled table. Each public parse method flattens its view model into a list of
 * FlightDetails and records the kind of screen in the actionType field. It then calls GetHtml,
 * which reads that field to decide whether a Total Price column appears. WrapHtml then adds the
 * html and body tags. Because actionType is instance state written by each parse call, the column
 * choice always follows the most recent parse call on that instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fenvato.Smartpoint.Plugins.AirAvailability.ViewModels;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using AvailabilityScreenViewModel = Fenvato.Smartpoint.Plugins.AirAvailability.AvailabilityScreen;
using ShoppingScreenViewModel = Fenvato.Smartpoint.Plugins.FocalpointShopping.ShoppingScreen;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class ShoppingParser
    {
        /// <summary>
        /// Set at the start of each parse call and read by GetHtml to include or leave out the
        /// price column. A parse method must assign it before calling GetHtml.
        /// </summary>
        private ActionType actionType;
        /// <summary>
        /// A null view model skips the loops and returns a page with only the header row. Otherwise
        /// each segment of every solution, of every origin-destination, of every option becomes one
        /// row. Each row carries the whole option's fare total, so an option with two segments
        /// shows the same total on both rows.
        /// </summary>
        public string ParseShopping(ShoppingScreenViewModel viewModel)
        {
            actionType = ActionType.Shopping;
            var html = "";
            var list = new List<FlightDetails>();
            if (viewModel != null)
            {
                var shoppingOptions = viewModel.OptionControls.Values;
                foreach (var shopOption in shoppingOptions)
                {
                    int odNumber = shopOption.ShopOption.FareQuote.OriginDestinations.First().OriginDestinationNumber;
                    var airOds = shopOption.ShopOption.FareQuote.OriginDestinations;
                    foreach (var od in airOds)
                    {
                        var sols = od.Solutions;
                        foreach (var solution in sols)
                        {
                            foreach (var seg in solution.Segments)
                            {
                                list.Add(new FlightDetails
                                {
                                    Carrier = seg.Carrier,
                                    DepartureDate = seg.StartDateTime,
                                    ArrivalDate = seg.EndDateTime,
                                    Origin = seg.Origin,
                                    Destination = seg.Destination,
                                    Equipment = seg.EquipmentType,
                                    TotalPrice = new Money()
                                    {
                                        Amount = shopOption.ShopOption.FareQuote.TotalPrice.Value,
                                        Currency = shopOption.ShopOption.FareQuote.TotalPrice.Currency
                                    }

                                });
                            }
                        }
                    }
                }
            }
            html = GetHtml(list);
            return html;
        }

        /// <summary>
        /// Builds one row per entry in Lines, in the enumeration order of its values. TotalPrice
        /// stays unset, and GetHtml never reads it here because actionType is Availability.
        /// </summary>
        public string ParseAvailability(AvailabilityScreenViewModel availViewModel)
        {
            actionType = ActionType.Availability;
            var flightDetailsList = new List<FlightDetails>();
            foreach (var item in availViewModel.Lines)
            {
                var line = item.Value;
                var seg = line.Segment;
                flightDetailsList.Add(new FlightDetails
                {
                    Carrier = seg.Carrier,
                    DepartureDate = seg.StartDateTime,
                    ArrivalDate = seg.EndDateTime,
                    Origin = seg.Origin,
                    Destination = seg.Destination,
                    Equipment = seg.EquipmentType
                });
            }
            return GetHtml(flightDetailsList);
        }

        /// <summary>
        /// Emits a style block, then a header row, then one row per FlightDetails in list order. An
        /// empty list still yields the styled table with its header.
        /// </summary>
        private string GetHtml(List<FlightDetails> list)
        {
            var result = new StringBuilder();
            result.AppendLine("<style>");
            // On narrow screens the CSS hides every header except the first two and stacks the
            // data cells as blocks. From 480px wide, every th and td becomes a normal table cell
            // with padding.
            result.AppendLine(".responstable {" +
          "font-size:9pt;" +
          "margin: 1em 0;" +
          "overflow: hidden;" +
          "background: #FFF;" +
          "color: #024457;" +
          "border-radius: 10px;" +
          "border: 1px solid #167F92;" +
          "}" +
          ".responstable tr {" +
             "border: 1px solid #D9E4E6;" +
          "}" +
          ".responstable tr:nth-child(odd) {" +
            "background-color: #EAF3F3;" +
          "}" +
          ".responstable th {" +
             "display: none;" +
              "border: 1px solid #FFF;" +
              "background-color: #167F92;" +
              "color: #FFF;" +
              "padding: 1em;" +
          "}" +
          ".responstable th:first-child {" +
              "display: table-cell;" +
              "text-align: center;" +
          "}" +
          ".responstable th:nth-child(2) {" +
              "display: table-cell;" +
          "}" +
          ".responstable th:nth-child(2) span {" +
              "display: none;" +
          "}" +
          ".responstable th:nth-child(2):after {" +
              "content: attr(data-th);" +
          "}" +
          "@media (min-width: 480px) {" +
              ".responstable th:nth-child(2) span {" +
                  "display: block;" +
              "}" +
              ".responstable th:nth-child(2):after {" +
                  "display: none;" +
              "}" +
          "}" +
          ".responstable td {" +
              "display: block;" +
              "word-wrap: break-word;" +
              "max-width: 7em;" +
          "}" +
          ".responstable td:first-child {" +
              "display: table-cell;" +
              "text-align: center;" +
              "border-right: 1px solid #D9E4E6;" +
          "}" +
          "@media (min-width: 480px) {" +
              ".responstable td {" +
                  "border: 1px solid #D9E4E6;" +
              "}" +
          "}" +
          ".responstable th, .responstable td {" +
              "text-align: left;" +
              "margin: .5em 1em;" +
          "}" +
          "@media (min-width: 480px) {" +
              ".responstable th, .responstable td {" +
                  "display: table-cell;" +
                  "padding: 1em;" +
              "}" +
          "}" +
          "body {" +
              "padding: 0 2em;" +
              "font-family: Arial, sans-serif;" +
              "color: #024457;" +
              "background: #f2f2f2;" +
          "}" +
          "h1 {" +
              "font-family: Verdana;" +
              "font-weight: normal;" +
              "color: #024457;" +
          "}" +
          "h1 span {" +
              "color: #167F92;" +
          "}");
            result.AppendLine("</style>");
            result.AppendLine("<table class='responstable'>");
            result.AppendLine("<tr>");
            result.AppendLine("<th>Carrier</th>");
            result.AppendLine("<th>Dep Time</th>");
            result.AppendLine("<th>Dep Date</th>");
            result.AppendLine("<th>Arr Time</th>");
            result.AppendLine("<th>Arr Date</th>");
            result.AppendLine("<th>Origin</th>");
            result.AppendLine("<th>Destination</th>");
            result.AppendLine("<th>Eqp</th>");
            // The header and each data row use the same condition for the price column, so the
            // cell count per row always matches the header count.
            if (actionType == ActionType.Shopping)
            {
                result.AppendLine("<th>Total Price</th>");
            }
            result.AppendLine("</tr>");
            foreach (var fl in list)
            {
                result.AppendLine("<tr>");
                // Times and dates use the fixed "HH:mm" and "dd MMM" patterns. A departure at
                // 14:05 on 3 July gives the cells "14:05" and "03 Jul" in an English culture.
                result.AppendFormat("<td width='180px'>{0}</td>", fl.Carrier.Name);
                result.AppendFormat("<td width='60px'>{0}</td>", fl.DepartureDate.ToString("HH:mm"));
                result.AppendFormat("<td width='60px'>{0}</td>", fl.DepartureDate.ToString("dd MMM"));
                result.AppendFormat("<td width='60px'>{0}</td>", fl.ArrivalDate.ToString("HH:mm"));
                result.AppendFormat("<td width='60px'>{0}</td>", fl.ArrivalDate.ToString("dd MMM"));
                result.AppendFormat("<td width='40px'>{0}</td>", fl.Origin.Code);
                result.AppendFormat("<td width='40px'>{0}</td>", fl.Destination.Code);
                // A null Equipment produces an empty cell instead of dereferencing null.
                result.AppendFormat("<td width='60px'>{0}</td>", fl.Equipment == null ? "" : fl.Equipment.Code);
                if (actionType == ActionType.Shopping)
                {
                    // Writes only the amount, using default number formatting. The Currency stored
                    // with it is not shown.
                    result.AppendFormat("<td width='60px'>{0}</td>", fl.TotalPrice.Amount);
                }
                result.AppendLine("</tr>");
            }
            result.AppendLine("</table>");
            return WrapHtml(result.ToString());
        }

        /// <summary>
        /// Puts the generated fragment, style block included, inside body and leaves head empty.
        /// </summary>
        private string WrapHtml(string html)
        {
            var result = new StringBuilder();
            result.AppendLine("<html><head>");
            result.AppendLine("</head>");
            result.AppendLine("<body>");
            result.AppendLine(html);
            result.AppendLine("</body>");
            result.AppendLine("</html>");
            return result.ToString();
        }
    }
}
