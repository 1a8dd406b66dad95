/*
 * Static helpers for the SmartCopy models. They read the terminal's cryptic language, reformat
 * date and time strings using the user's SettingsHelper formats, map travel-data air segments into
 * availability models, and convert WPF color strings to HTML colors. Parsing helpers swallow any
 * exception and return the input unchanged.
 */
using Fenvato.TravelData;
using System;
using System.Globalization;
using System.Linq;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using ColorTranslator = System.Drawing.ColorTranslator;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class MyHelper
    {
        /// <summary>
        /// Only the cryptic language "1V" maps to Apollo, case-insensitively; any other value,
        /// including an unknown one, counts as Elsavan.
        /// </summary>
        public static GDS GetGDS()
        {
            var gds = UIHelper.Instance.GetPrimaryCrypticLanguage(UIHelper.Instance.CurrentTEControl);
            if (gds.ToUpper().Equals("1V"))
                return GDS.Apollo;
            return GDS.Elsavan;
        }

        /// <summary>
        /// DateTime.Parse uses the current culture. On any parse failure the original input is
        /// returned as is.
        /// </summary>
        public static string ConvertToDate(string input)
        {
            var format = SettingsHelper.DateFormat;
            var pnrDate = input;
            try
            {
                pnrDate = DateTime.Parse(input).ToString(format);
            }
            catch(Exception)
            {
            }
            return pnrDate;
        }

        /// <summary>
        /// A "#" marker is stripped before parsing and appended after formatting. For example,
        /// "0930#" with timeFormat "HHmm" parses as 09:30, is rewritten in
        /// SettingsHelper.TimeFormat, and gets "#" appended. If parsing fails, the raw input comes
        /// back, marker included.
        /// </summary>
        public static string ConvertToTime(string input, string timeFormat)
        {            
            var inputToUse = input;
            var formatWithMinus = "";
            var response = input;
            try
            {
                if (input.Contains("#"))
                {
                    inputToUse = input.Replace("#", "");
                    formatWithMinus = "#";
                }
                var format = SettingsHelper.TimeFormat;
                response = DateTime.ParseExact(inputToUse, timeFormat,CultureInfo.InvariantCulture).ToString(format) + formatWithMinus;
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Dates and times are split into separate strings, each in the user's configured format. A
        /// missing equipment type gives an empty aircraft code.
        /// </summary>
        public static AirAvailSegment ConvertToSegment(AirSegment segment)
        {
            return new AirAvailSegment()
            {
                OriginCode = segment.Origin.Code,
                OriginName = segment.Origin.Name,
                DestinationCode = segment.Destination.Code,
                DestinationName = segment.Destination.Name,
                DepartureDate = segment.StartDateTime.ToString(SettingsHelper.DateFormat),
                DepartureTime = segment.StartDateTime.ToString(SettingsHelper.TimeFormat),
                ArrivalDate = segment.EndDateTime.ToString(SettingsHelper.DateFormat),
                ArrivalTime = segment.EndDateTime.ToString(SettingsHelper.TimeFormat),
                CarrierCode = segment.Carrier.Code,
                CarrierName = segment.Carrier.Name,
                AircraftType = (segment.EquipmentType == null) ? "" : segment.EquipmentType.Code,
                FlightNumber = segment.FlightNumber.ToString(),
                FareBasis = segment.FareBasis,
                Id = segment.Id.ToString()
            };
        }

        public static void SetCodeShareInfo(AirAvailModel model, AirSegment segment, AirAvilColumnSettings settings)
        {
            model.IsCodeShare = segment.IsOperatedByAnotherCarrier;
            if (model.IsCodeShare && !settings.OperatingCarrier)
            {
                model.FlightNumber = String.Format("{0}{1}", "@", segment.FlightNumber);                
            }
            else
            {
                model.FlightNumber = segment.FlightNumber.ToString();
            }

            if (model.IsCodeShare)
            {
                // The structured OperatedBy carrier is preferred and fills both name and code.
                // Otherwise only the first free-text entry is used as the name. If neither is
                // present the operating carrier fields are left unchanged.
                if (segment.OperatedBy != null)
                {
                    model.OperatingCarrier = segment.OperatedBy.Name;
                    model.OperatingCarrierCode = segment.OperatedBy.Code;
                }
                else if (segment.OperatedByText != null && segment.OperatedByText.Any())
                {
                    model.OperatingCarrier = segment.OperatedByText.First();
                }
            }
        }

        /// <summary>
        /// Accepts any string the WPF ColorConverter understands, such as "#FF0000" or a color
        /// name. The System.Drawing color built from the channels is not a named color, so
        /// ColorTranslator returns a "#RRGGBB" string and alpha is dropped.
        /// </summary>
        public static string ToHtmlColor(string colorString)
        {
            var c = (Color) ColorConverter.ConvertFromString(colorString);
            var dc = System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
            return ColorTranslator.ToHtml(dc);
        }
    }
}
