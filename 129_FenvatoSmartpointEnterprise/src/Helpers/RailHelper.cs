using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Enterprise.Properties;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    /// <summary>
    /// Rail helpers manage the single instance of <see cref="RailHelper"/>, to be used everywhere where encapsulated common
    /// methods for reading rail segments and their remarks are needed.
    /// </summary>
    public class RailHelper
    {
        // Declare a singleton instance
        private static readonly RailHelper RailHelperInstance = new RailHelper();
        /// <summary>
        /// Field layout the rail segment description must follow; each named group is read through
        /// GetTurSegmentValue. SegmentIdentifier captures the whole
        /// "S&lt;seg&gt;L&lt;leg&gt;&lt;direction&gt;&lt;journey type&gt;" token (for example
        /// "S1L2OD"). That token is the key for finding the segment's notepad and itinerary
        /// remarks, so changing this group changes every remark lookup. The DTA, CF and TI parts
        /// are optional, so their groups come back empty when absent.
        /// </summary>
        private string segmentRegex = @"(?:/(?<SegmentIdentifier>S(?<SegNum>[0-9]*)L(?<LegNum>[0-9]*)(?<Direction>[SOR]{1})(?<JourneyType>[DI]{1})))(/CL-(?<CabinClass>[A-Za-z0-9]*)/)(?:DEP-)(?<dep>[A-Z0-9.\s-]+)(?:/TD-)(?<depTime>[0-9]{4})((?:/DTA-)(?<dayArrival>[A-Z\\\\0-9]{5}))?(?:/TA-)(?<arriveTime>[0-9]{4})(?:/ARR-)(?<dest>[A-Z0-9 .\\\\s-]*)((?:/CF-)(?<bookingRef>[A-Z\\\\0-9]*))?((?:/TI-)(?<ticketImage>[A-Z]))?";
        /// <summary>
        /// Only matches the "/S&lt;seg&gt;L&lt;leg&gt;" prefix, so segment numbers can be read from
        /// descriptions that fail the full segmentRegex.
        /// </summary>
        private string segmentNumberRegex = @"(?:/S(?<SegNum>[0-9]*)L(?<LegNum>[0-9]*))";
        /// <summary>
        /// VALUE stops at the first character outside letters, digits, ':', '/' and '-', or at '*';
        /// anything after that is ignored.
        /// </summary>
        private const string BookingCreatedOnRegularExpression = @"^BOOKING\sCREATED\sON:\s(?<VALUE>[A-Z0-9\:\/-]*)\*?(.+)?$";
        /// <summary>
        /// Unlike the creation pattern, VALUE here allows spaces, so a date and a time separated by
        /// a space stay together.
        /// </summary>
        private const string BookingLastHoldDateRegularExpression = @"^BOOK\sON\sHOLD\sLAST\sTICKET\sDATE:\s(?<VALUE>[A-Z0-9/:\s-]*)\*?(.+)?$";

        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private bool refreshFlag;

        /// <summary>
        /// Gets the static instance of the <see cref="RailHelper"/>.
        /// </summary>
        /// <value>
        /// The instance of the <see cref="RailHelper"/>.
        /// </value>
        public static RailHelper Instance => RailHelperInstance;

        /// <summary>
        /// Utility method which creates the fare id string from the passenger details
        /// </summary>
        /// <param name="ptc">The passenger type code.</param>
        /// <param name="passengerNumber">The passenger number.</param>
        /// <param name="passengersList">The passengers list.</param>
        /// <returns> created fare id string</returns>
        public string CreateFareIdString(string ptc, string passengerNumber, Collection<Person> passengersList)
        {
            // Produces "#/<ptc><age>/<passengerNumber>/#". For example, ptc "ADT", age 7 and
            // passenger "1" give "#/ADT07/1/#".
            string fareIdString = string.Empty;

            // Only the first passenger's age is used, whatever passengerNumber refers to. An empty
            // list leaves ptc without an age suffix.
            if (passengersList.Count > 0)
            {
                if (passengersList[0].Age.HasValue)
                {
                    // Pads the age to at least two digits, so 7 becomes "07"; ages of 100 or more
                    // keep all their digits.
                    string ageSuffix = passengersList[0].Age.ToString().PadLeft(2, '0');
                    ptc += ageSuffix;
                }
            }

            fareIdString += "/" + ptc + "/" + passengerNumber + "/";
            fareIdString = "#" + fareIdString + "#";
            return fareIdString;
        }

        /// <summary>
        /// Gets the booking locator of the current rail segment.
        /// </summary>
        /// <returns>the locator of the current booking file.</returns>
        public string GetRailSegmentBookingLocator()
        {
            // Reads the locator of the booking file open on the current terminal connection, not
            // of any particular segment.
            BookingFile bookingFile = PnrHelper.Instance.GetCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
            return bookingFile.RecordLocator;
        }

        /// <summary>
        /// Gets the booking ref of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the booking ref of the given rail segment.</returns>
        public string GetRailSegmentBookingRef(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"bookingRef");
        }

        /// <summary>
        /// Gets the ticket image of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the ticket image of the given rail segment.</returns>
        public string GetRailSegmentTicketImage(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"ticketImage");
        }

        /// <summary>
        /// Gets the destination date of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the destination date of the given rail segment.</returns>
        public string GetRailSegmentDestinationDate(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"dayArrival");
        }

        /// <summary>
        /// Gets the departure date and time of a rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>The departure date and time of a rail segment. </returns>
        public DateTime GetRailSegmentDepartureDateTime(OtherSegment segment)
        {
            DateTime departureDateTime = segment.StartDateTime;
            // The time of day comes from the "TD-" field in hhmm form, for example "0930" gives
            // 09:30. The date comes from StartDateTime. If the field is missing or not four valid
            // digits, StartDateTime is returned unchanged.
            if (TimeSpan.TryParseExact(GetRailSegmentDepartureTime(segment), @"hhmm", CultureInfo.InvariantCulture, out TimeSpan departureTimeSpan))
            {
                departureDateTime = departureDateTime.Date + departureTimeSpan;
            }

            return departureDateTime;
        }

        /// <summary>
        /// Gets the arrival date and time of a rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the arrival date and time of a rail segment.</returns>
        public DateTime GetRailSegmentArrivalDateTime(OtherSegment segment)
        {
            // "ddMMM" carries no year, so the year is taken from the departure date, moving to the
            // next year when the arrival would fall before departure. If the date fails to parse,
            // DateTime.MinValue is returned. If only the time fails, the arrival date at midnight
            // is returned.
            if (TryParseArrivalDate(GetRailSegmentDestinationDate(segment), segment.StartDateTime, out DateTime arrivalDate) && TimeSpan.TryParseExact(GetRailSegmentDestinationTime(segment), @"hhmm", CultureInfo.InvariantCulture, out TimeSpan arrivalTimeSpan))
            {
                arrivalDate = arrivalDate.Date + arrivalTimeSpan;
            }

            return arrivalDate;
        }

        /// <summary>
        /// Gets the cabin class code of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the cabin class code of the given tur segment.</returns>
        public string GetRailSegmentCabinClassCode(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"CabinClass");
        }

        /// <summary>
        /// Gets the departure of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the departure of the given tur segment.</returns>
        public string GetRailSegmentDeparture(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"dep");
        }

        /// <summary>
        /// Gets the destination of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the destination of the given rail segment.</returns>
        public string GetRailSegmentDestination(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"dest");
        }

        /// <summary>
        /// Gets the departure time of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the departure time of the given rail segment.</returns>
        public string GetRailSegmentDepartureTime(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"depTime");
        }

        /// <summary>
        /// Gets the destination time of the given rail segment.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the destination time of the given rail segment.</returns>
        public string GetRailSegmentDestinationTime(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, @"arriveTime");
        }

        /// <summary>
        /// Gets the last hold date of the given rail segment.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the last hold date of the given rail segment.</returns>
        public string GetRailLastHoldDate(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            // Trimmed here because the VALUE group may end in spaces.
            var lastHoldDate = GetValueFromGeneralRemark(currentBookingFile, segmentKey, BookingLastHoldDateRegularExpression, false).Trim();
            DateTime date = new DateTime();
            // Text that is not a recognisable date is returned as is, so callers can get either a
            // formatted date or the raw remark text. An empty string is also returned unchanged.
            if (!DateTime.TryParse(lastHoldDate, out date))
            {
                return lastHoldDate;
            }

            return date.ToLongDate24Hours();
        }

        /// <summary>
        /// Gets the rail segment number from the given TUR segment description.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <param name="regexGroup">The regex group.</param>
        /// <returns>the rail segment number from the given TUR segment description.</returns>
        public string GetTurSegmentNumber(OtherSegment segment, string regexGroup)
        {
            string segmentNumber = string.Empty;
            if (segment != null)
            {
                // Throws if segment.Description is null, because Regex.Match rejects null input.
                var match = Regex.Match(segment.Description, segmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                if (match.Success)
                {
                    // An unknown group name yields an empty string rather than an exception.
                    segmentNumber = match.Groups[regexGroup].Value;
                }
            }

            return segmentNumber;
        }

        /// <summary>
        /// Gets the rail segment numbers from the given TUR segment descriptions.
        /// </summary>
        /// <param name="segmentsDescriptionList">The segment descriptions list.</param>
        /// <returns>the rail segment numbers from the given TUR segment descriptions.</returns>
        public string GetTurSegmentNumbers(List<string> segmentsDescriptionList)
        {
            string segmentNumber = string.Empty;
            List<int> segmentNumbers = new List<int>();
            foreach (string description in segmentsDescriptionList)
            {
                var match = Regex.Match(description, segmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                if (match.Success)
                {
                    int segmentNumberValue = 0;
                    // Each segment number is kept once, in order of first appearance. For example,
                    // descriptions with S1, S1 and S2 give "1.2". Numbers that are not digits,
                    // such as an empty SegNum, are skipped.
                    if (int.TryParse(match.Groups["SegNum"].Value, out segmentNumberValue) && !segmentNumbers.Contains(segmentNumberValue))
                    {
                        segmentNumbers.Add(segmentNumberValue);
                        segmentNumber += match.Groups["SegNum"].Value + ".";
                    }
                }
            }

            if (!string.IsNullOrEmpty(segmentNumber))
            {
                // Removes the trailing '.' added after the last number.
                segmentNumber = segmentNumber.Substring(0, segmentNumber.Length - 1);
            }

            return segmentNumber;
        }

        /// <summary>
        /// Gets the rail segment numbers from the given TUR segments.
        /// </summary>
        /// <param name="segmentsList">The segments list.</param>
        /// <returns>the rail segment numbers from the given TUR segments.</returns>
        public string GetTurSegmentNumbers(List<OtherSegment> segmentsList)
        {
            List<string> segmentDescriptions = segmentsList.Select(s => s.Description).ToList();
            return GetTurSegmentNumbers(segmentDescriptions);
        }

        /// <summary>
        /// Gets the rail segment number from the given TUR segment description.
        /// </summary>
        /// <param name="segment">The tur segment.</param>
        /// <returns>the rail segment number from the given TUR segment description.</returns>
        public int GetCurrentTurSegmentNumber(Segment segment)
        {
            int segmentNumber = 0;
            if (segment != null)
            {
                // The cast throws InvalidCastException for segments that are not OtherSegment. A
                // description without the S/L token returns 0.
                var match = Regex.Match(((OtherSegment)segment).Description, segmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                if (match.Success)
                {
                    int.TryParse(match.Groups["SegNum"].Value, out segmentNumber);
                }
            }

            return segmentNumber;
        }

        /// <summary>
        /// Gets the next TUR segment number from the given TUR segment description.
        /// </summary>
        /// <param name="segmentsList">The segments list.</param>
        /// <returns>the next TUR segment number from the given TUR segment description.</returns>
        public int GetNextTurSegmentNumber(ReadOnlyCollection<Segment> segmentsList)
        {
            // Starts at 0, so a booking with no numbered rail segments gets 1.
            int existingSegmentNumber = 0;
            foreach (var segment in segmentsList)
            {
                if (segment.SegmentType == SegmentType.Other)
                {
                    int segmentNumber = 0;
                    var match = Regex.Match(((OtherSegment)segment).Description, segmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                    // Only the largest segment number counts; gaps in the numbering are not
                    // reused.
                    if (match.Success && int.TryParse(match.Groups["SegNum"].Value, out segmentNumber) && segmentNumber > existingSegmentNumber)
                    {
                        existingSegmentNumber = segmentNumber;
                    }
                }
            }

            return existingSegmentNumber + 1;
        }

        /// <summary>
        /// Gets the value of the email from the passed PNR
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <returns>The eamil from the pnr</returns>
        public string GetMailFromPnr(BookingFile bookingFileProperty)
        {
            string email = string.Empty;

            if (bookingFileProperty != null)
            {
                if (bookingFileProperty.EmailAddresses != null && bookingFileProperty.EmailAddresses.Any())
                {
                    // The first email address wins. Phone entries are only searched when there are
                    // no email addresses at all.
                    email = bookingFileProperty.EmailAddresses.FirstOrDefault().Address;
                }
                else if (bookingFileProperty.PhoneNumbers != null && bookingFileProperty.PhoneNumbers.Any())
                {
                    foreach (BookingFilePhone phone in bookingFileProperty.PhoneNumbers)
                    {
                        string phoneNumber = phone.PhoneNumber.Replace("//", "@");
                        if (phoneNumber.Contains("@"))
                        {
                            email = phoneNumber;
                            break;
                        }
                    }
                }
            }

            return email;
        }

        /// <summary>
        /// Gets the tur segments.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="status">The segment status code</param>
        /// <param name="descriptions">The segment description</param>
        /// <returns>the tur segments.</returns>
        public Dictionary<string, object> GetTurSegments(BookingFile currentBookingFile, string status, List<string> descriptions)
        {
            var resultMap = new Dictionary<string, object>();
            // Descriptions are upper-cased before the lookup, so the entries in descriptions must
            // be upper case to match. The status comparison ignores case.
            var segmentCollection = currentBookingFile.Segments.Where(x => x.SegmentType == SegmentType.Other && x is OtherSegment && ((OtherSegment)x).SegmentStatusCode.Equals(status, StringComparison.InvariantCultureIgnoreCase) && descriptions.Contains(((OtherSegment)x).Description.ToUpperInvariant())).ToList();
            resultMap.Add(@"Segments", new Collection<Segment>(segmentCollection));
            // SellSuccess and ExceptionMessage are fixed values here; callers reading this map
            // always see success.
            resultMap.Add(@"SellSuccess", true);
            resultMap.Add(@"ExceptionMessage", string.Empty);
            return resultMap;
        }

        public string GetNameWithoutTitle(string name)
        {
            // Titles are removed anywhere in the name, not only at the start, and the match is
            // case-sensitive. Spaces left around a removed title stay in the result.
            return Regex.Replace(name.Trim(), @"(MRS\.?|MR\.?|MISS\.?|MS\.?|MSS)", string.Empty);
        }

        /// <summary>
        /// Gets the tur segments by booking reference.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <param name="bookingReference">The booking reference.</param>
        /// <returns>the tur segments by booking reference.</returns>
        public List<Segment> GetTurSegments(BookingFile currentBookingFile, string bookingReference)
        {
            // The description is upper-cased but bookingReference is not, so a lower-case
            // reference never matches. Contains is a prefix test, so one reference that starts
            // with another picks up both sets of segments. Segments ending in the cancelled suffix
            // are left out.
            return currentBookingFile.Segments.OfType<OtherSegment>().Where(x => x.IsRailSegment() && x.Description.ToUpperInvariant().Contains("/CF-" + bookingReference) && !x.Description.ToUpperInvariant().EndsWith(NonLocalizableResources.CANCELLED_SEGMENT_SUFFIX)).ToList<Segment>();
        }

        /// <summary>
        /// Gets the rail segments.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <returns>the rail segments.</returns>
        public List<Segment> GetRailSegments(BookingFile currentBookingFile)
        {
            return currentBookingFile.Segments.Where(x => x.SegmentType == SegmentType.Other && x is OtherSegment && (x as OtherSegment).IsRailSegment()).ToList();
        }

        /// <summary>
        /// Gets the rail vendor locator from the booking file.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>the rail vendor locator from the booking file.</returns>
        public List<string> GetRailVendorLocators(BookingFile bookingFile)
        {
            List<Segment> railSegments = GetRailSegments(bookingFile);
            // Segments without a "CF-" field add an empty string to the list.
            return railSegments.Select(s => GetRailSegmentBookingRef((OtherSegment)s)).Distinct().ToList();
        }

        /// <summary>
        /// Gets the departure station code.
        /// </summary>
        /// <param name="segment">The OtherSegment.</param>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <returns>the departure station code.</returns>
        public string GetDepartureRailStationCode(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            // The station code must be exactly eight letters or digits, otherwise an empty string
            // is returned.
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^DEPARTURE\sSTATION\*(?<VALUE>[A-Z0-9]{8})\*?(.+)?$", false);
        }

        /// <summary>
        /// Gets the train number.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the train number.</returns>
        public string GetTrainNumber(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            // Trimmed because the VALUE group allows trailing spaces before '*'.
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^TRAIN\sNUMBER\*(?<VALUE>[A-Z0-9\s]*)\*?(.+)?$", false).Trim();
        }

        /// <summary>
        /// Gets the operated by.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the operated by.</returns>
        public string GetOperatedBy(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^OPERATED\sBY\*(?<VALUE>[A-Z0-9\s]*)\*?(.+)?$", false).Trim();
        }

        /// <summary>
        /// Gets the arrival station code.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the arrival station code.</returns>
        public string GetArrivalRailStationCode(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^ARRIVAL\sSTATION\*(?<VALUE>[A-Z0-9]{8})\*?(.+)?$", false);
        }

        /// <summary>
        /// Gets the vendor code.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the vendor code.</returns>
        public string GetRailVendorCode(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            // The vendor code must be exactly two characters.
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^VENDOR\*(?<VALUE>[A-Z0-9]{2})\*?(.+)?$", false);
        }

        public string GetRealVendorCode(string vendorCode)
        {
            // BS and NS are both reported as BN; every other code, including null, passes through.
            return (vendorCode == @"BS" || vendorCode == @"NS") ? @"BN" : vendorCode;
        }

        /// <summary>
        /// Gets the vendor name.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the vendor name.</returns>
        public string GetRailVendorName(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^VENDOR\sNAME\*(?<VALUE>[A-Z0-9\s]*)\*?(.+)?$", false);
        }

        /// <summary>
        /// Gets the fulfillment type.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the fulfillment type.</returns>
        public string GetRailFulfillmentType(BookingFile currentBookingFile, OtherSegment segment)
        {
            string fulfillmentType = string.Empty;
            string segmentKey = GetSegmentKey(segment);
            string val = GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^FULFILLMENT\sCODE\*(?<VALUE>\([A-Z.0-9]*\))\*?(.+)?$", false);
            if (!string.IsNullOrWhiteSpace(val))
            {
                // Keeps only the text inside the last parentheses. For example, "(E.TKT)" gives
                // "E.TKT".
                fulfillmentType = val.Split('(').LastOrDefault().Replace(")", string.Empty).Trim();
            }

            return fulfillmentType;
        }

        /// <summary>
        /// Gets the supported fulfillment type of a booking on hold.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the supported fulfillment type.</returns>
        public string GetRailSupportedFulfillmentType(BookingFile currentBookingFile, OtherSegment segment)
        {
            string supportedFulfillmentType = string.Empty;
            string segmentKey = GetSegmentKey(segment);
            string val = GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^BOOK\sON\sHOLD\sFULFILLMENT\sTYPE:\s(?<VALUE>\([A-Z.0-9\s]*\))\*?(.+)?$", false);
            if (!string.IsNullOrWhiteSpace(val))
            {
                // Same extraction as the fulfillment code, but spaces are allowed inside the
                // parentheses.
                supportedFulfillmentType = val.Split('(').LastOrDefault().Replace(")", string.Empty).Trim();
            }

            return supportedFulfillmentType;
        }

        /// <summary>
        /// Gets the rail payment type.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the payment type.</returns>
        public string GetRailPaymentType(BookingFile currentBookingFile, OtherSegment segment)
        {
            string paymentType = string.Empty;
            string segmentKey = GetSegmentKey(segment);
            string val = GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^PAYMENT\sCODE\*(?<VALUE>\([A-Z.0-9]*\))\*?(.+)?$", false);
            if (!string.IsNullOrWhiteSpace(val))
            {
                paymentType = val.Split('(').LastOrDefault().Replace(")", string.Empty).Trim();
            }

            return paymentType;
        }

        public string GetRailProvider(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^BOOK\sON\sHOLD\sPROVIDER:\s(?<VALUE>[A-Z0-9]*)\*?(.+)?$", false);
        }

        /// <summary>
        /// Gets the cabin class.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the cabin class.</returns>
        public string GetRailCabinClass(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            // Values of fewer than five or more than eight characters do not match and give an
            // empty string.
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^CLASS\*(?<VALUE>[A-Z0-9\.\s]{5,8})\*?(.+)?$", false);
        }

        /// <summary>
        /// Gets the rail total amount.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the total amount.</returns>
        public double GetRailTotalAmount(BookingFile currentBookingFile, OtherSegment segment)
        {
            double railTotalAmount_AllSegments = 0;
            string segmentKey = GetSegmentKey(segment);
            // Amounts must be 3 to 17 characters made only of digits, dots and spaces. There is no
            // sign, and no currency, which is held in a separate remark.
            string amount = GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^TOTAL\sAMOUNT\*(?<VALUE>[0-9\.\s]{3,17})\*?(.+)?$", false);
            if (!string.IsNullOrWhiteSpace(amount))
            {
                // Parse throws FormatException on text the regex allows but that is not a number,
                // such as "1.2.3". The list overload below skips such values instead.
                railTotalAmount_AllSegments = double.Parse(amount, NumberStyles.Any, CultureInfo.InvariantCulture);
            }

            return railTotalAmount_AllSegments;
        }

        /// <summary>
        /// Sums the TOTAL AMOUNT remark of each segment. Segments with a missing or unparsable
        /// amount add 0, and an empty list gives 0.
        /// </summary>
        public double GetRailTotalAmount(BookingFile currentBookingFile, List<OtherSegment> segments)
        {
            double railTotalAmount_AllSegments = 0;

            foreach (var segment in segments)
            {
                string segmentKey = GetSegmentKey(segment);
                string amount = GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^TOTAL\sAMOUNT\*(?<VALUE>[0-9\.\s]{3,17})\*?(.+)?$", false);
                if (!string.IsNullOrWhiteSpace(amount))
                {
                    double amountptc = 0.0;
                    if (double.TryParse(amount, NumberStyles.Any, CultureInfo.InvariantCulture, out amountptc))
                    {
                        railTotalAmount_AllSegments += amountptc;
                    }
                }
            }

            return railTotalAmount_AllSegments;
        }

        /// <summary>
        /// Gets the rail currency code.
        /// </summary>
        /// <param name="segment">The OtherSegment.</param>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <returns>the currency code.</returns>
        public string GetRailCurrencyCode(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            return GetValueFromGeneralRemark(currentBookingFile, segmentKey, @"^TOTAL\sAMOUNT\sCURRENCY\*(?<VALUE>[A-Z]{3})\*?(.+)?$", false);
        }

        /// <summary>
        /// Gets the booking creation time.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the booking creation time.</returns>
        public DateTime GetBookingCreationTime(BookingFile currentBookingFile, OtherSegment segment)
        {
            // DateTime.MinValue marks a missing or unparsable creation date. For void checks this
            // never equals today.
            DateTime bookingCreationTime = DateTime.MinValue;
            string segmentKey = GetSegmentKey(segment);
            var creationDateTime = GetValueFromGeneralRemark(currentBookingFile, segmentKey, BookingCreatedOnRegularExpression, false);

            if (!string.IsNullOrWhiteSpace(creationDateTime))
            {
                // Slashes become dashes before parsing, so "12/05/2024" is read as "12-05-2024".
                // Parsing uses the current culture, so day and month order depends on the machine
                // settings.
                DateTime.TryParse(creationDateTime.Trim().Replace("/", "-"), out bookingCreationTime);
            }

            return bookingCreationTime;
        }

        /// <summary>
        /// Gets the tur segment grouped by segment number.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <param name="bookingReference">The booking reference (rail locator)</param>
        /// <returns>the tur segment grouped by segment number.</returns>
        public List<IGrouping<int, OtherSegment>> GetTurSegmentsGroupedBySegment(BookingFile currentBookingFile, string bookingReference)
        {
            // Groups a locator's live segments by their S number. Segments whose description lacks
            // the S/L token fall into group 0.
            var turSegments = GetTurSegments(currentBookingFile, bookingReference).OfType<OtherSegment>().ToList();
            var groupedSegments = turSegments.Select(t => new
            {
                t,
                segmentNumber = GetCurrentTurSegmentNumber(t)
            }).GroupBy(a => a.segmentNumber, a => a.t);

            return groupedSegments.Select(g => g).ToList();
        }

        #region Carrier Features

        /// <summary>
        /// Determines whether the given carrier modify is enabled.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        /// <returns>true if the given carrier modify is enabled, otherwise false.</returns>
        public bool IsCarrierModifyEnabled(string carrier)
        {
            bool modifyStatus = false;
            // Carriers are looked up by IATA code, ignoring case. An unknown carrier counts as not
            // enabled.
            var carrierInfo = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(carrier, StringComparison.InvariantCultureIgnoreCase));
            if (carrierInfo != null && carrierInfo.IsModifyEnabled())
            {
                modifyStatus = true;
            }

            return modifyStatus;
        }

        /// <summary>
        /// Determines whether Void is enabled for the carrier or the booked segment.
        /// </summary>
        /// <param name="vendorCode">The vendor code.</param>
        /// <param name="bookingReference">The APS booking locator/reference</param>
        /// <returns>true if Void is enabled for the carrier, otherwise false.</returns>
        public bool IsVoidEnabled(string vendorCode, string bookingReference)
        {
            var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            // Uses the first live segment of the locator. Cancelled or pending segments are
            // skipped, so a locator with only those cannot be voided.
            var bookedSegment = bookingFile.Segments.OfType<OtherSegment>().FirstOrDefault(x => x.Description.Contains("/CF-" + bookingReference) && !x.Description.EndsWith(NonLocalizableResources.CANCELLED_SEGMENT_SUFFIX) && !x.Description.EndsWith(NonLocalizableResources.PENDING_SEGMENT_SUFFIX));
            bool isLocatorQuotedOrOnHold = bookedSegment != null && IsSegmentQuotedOrOnHold(bookingFile, bookedSegment, bookingReference);
            // Void needs all of these: a live segment, every segment of the locator created today,
            // void and refund enabled for the carrier, and the locator not on hold or quoted.
            return bookedSegment != null && IsCreatedToday(bookingReference) && IsCarrierVoidEnabled(vendorCode) && IsRefundEnabled(vendorCode, bookingReference) && !isLocatorQuotedOrOnHold;
        }

        public bool IsVoidEnabled(string vendorCode, string bookingReference, OtherSegment segment)
        {
            var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            var isLocatorQuotedOrOnHold = segment != null && IsSegmentQuotedOrOnHold(bookingFile, segment, bookingReference);
            // segment is dereferenced here even though it was null-checked just above, so a null
            // segment throws.
            var isBookingCancelled = segment.Description.Contains("/CF-" + bookingReference) && segment.Description.EndsWith(NonLocalizableResources.CANCELLED_SEGMENT_SUFFIX);
            var isBookingPending = segment.Description.Contains("/CF-" + bookingReference) && segment.Description.EndsWith(NonLocalizableResources.PENDING_SEGMENT_SUFFIX);
            return !isBookingCancelled && !isBookingPending && IsCreatedToday(bookingReference) && IsCarrierVoidEnabled(vendorCode) && IsRefundEnabled(vendorCode, bookingReference) && !isLocatorQuotedOrOnHold;
        }

        public bool IsRefundEnabled(string vendorCode, string bookingReference)
        {
            var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            // An empty record locator means the booking file is not stored yet, so refund is
            // reported as not enabled.
            return !string.IsNullOrEmpty(bookingFile.RecordLocator) && !IsLocatorRefunded(bookingReference, bookingFile) && IsCarrierRefundEnabled(vendorCode);
        }

        public bool IsLocatorRefunded(string railLocator, BookingFile bookingFile)
        {
            List<Segment> segments = GetTurSegments(bookingFile, railLocator);
            bool isRefunded = false;
            foreach (var segment in segments.OfType<OtherSegment>())
            {
                // Any one cancelled segment marks the whole locator as refunded.
                if (segment.Description.EndsWith(NonLocalizableResources.CANCELLED_SEGMENT_SUFFIX))
                {
                    return true;
                }
            }

            return isRefunded;
        }

        /// <summary>
        /// Determines whether Open jaw is enabled for the given carrier.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        /// <returns>true if Open jaw is enabled for the given carrier, otherwise false.</returns>
        public bool IsCarrierOpenJawEnabled(string carrier)
        {
            bool openJawStatus = false;
            var carrierInfo = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(carrier, StringComparison.InvariantCultureIgnoreCase));
            if (carrierInfo != null && carrierInfo.IsOpenJawEnabled())
            {
                openJawStatus = true;
            }

            return openJawStatus;
        }

        /// <summary>
        /// Determines whether Split is enabled for the given carrier.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        /// <returns>true if Split is enabled for the given carrier, otherwise false.</returns>
        public bool IsSplitEnabled(string carrier)
        {
            bool splitStatus = false;
            var carrierInfo = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(carrier, StringComparison.InvariantCultureIgnoreCase));
            if (carrierInfo != null && carrierInfo.IsSplitEnabled())
            {
                splitStatus = true;
            }

            return splitStatus;
        }

        /// <summary>
        /// Determines whether the carrier supports the passenger email address overwrite.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        /// <returns>true if the carrier supports the passenger email address overwrite, otherwise false.</returns>
        public bool IsEmailAddressModifiable(string carrier)
        {
            bool overwriteEmailAddressSupported = false;
            var carrierInfo = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(carrier, StringComparison.InvariantCultureIgnoreCase));
            if (carrierInfo != null && carrierInfo.IsOverwriteEmailResendTicket())
            {
                overwriteEmailAddressSupported = true;
            }

            return overwriteEmailAddressSupported;
        }

        /// <summary>
        /// Determines whether the carrier supports the reports generation or not.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        /// <returns>true if the carrier supports the reports generation, otherwise false.</returns>
        public bool IsReportsGenerationEnabled(string carrier)
        {
            bool reportsGenerationSupported = false;
            // Looks up by Carrier rather than IataCode, unlike the other carrier feature checks.
            var carrierInfo = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.Carrier.Equals(carrier, StringComparison.InvariantCultureIgnoreCase));
            if (carrierInfo != null && carrierInfo.IsReportsGenerationEnabled())
            {
                reportsGenerationSupported = true;
            }

            return reportsGenerationSupported;
        }

        /// <summary>
        /// Gets the segment direction.
        /// </summary>
        /// <param name="segment">The OtherSegment.</param>
        /// <returns>the segment direction.</returns>
        public string GetSegmentDirection(OtherSegment segment)
        {
            return GetTurSegmentValue(segment, "Direction");
        }

        public bool IsSegmentQuotedOrOnHold(BookingFile bookingFile, OtherSegment segment, string bookingId)
        {
            string segmentKey = GetSegmentKey(segment);
            string isQuoted = string.Empty;
            // Segments of a refunded locator are never reported as on hold, so the remark is not
            // read for them.
            if (!IsLocatorRefunded(bookingId, bookingFile))
            {
                // Any "BOOK ON HOLD " remark counts, including the hold date and fulfillment
                // remarks, because VALUE may be empty and the rest of the line is then captured by
                // the trailing group. The non-empty check below only sees VALUE.
                isQuoted = GetValueFromGeneralRemark(bookingFile, segmentKey, @"^BOOK\sON\sHOLD\s(?<VALUE>[A-Z0-9]*)\*?(.+)?$", false);
            }

            return !string.IsNullOrWhiteSpace(isQuoted);
        }

        public bool IsModifiableSegment(BookingFile bookingFile, OtherSegment segment, string bookingId)
        {
            string segmentKey = GetSegmentKey(segment);
            string isModifiable = string.Empty;
            if (!IsLocatorRefunded(bookingId, bookingFile))
            {
                // A "NO MODIFICATION" remark makes the segment not modifiable. A refunded locator
                // always reports modifiable, because the remark is not read.
                isModifiable = GetValueFromGeneralRemark(bookingFile, segmentKey, @"(?<VALUE>^NO\sMODIFICATION)", false);
            }

            return string.IsNullOrWhiteSpace(isModifiable);
        }

        public bool IsSegmentStored(BookingFile bookingFile, OtherSegment segment, string bookingId)
        {
            string segmentKey = GetSegmentKey(segment);
            string isStored = string.Empty;
            if (!IsLocatorRefunded(bookingId, bookingFile))
            {
                isStored = GetValueFromGeneralRemark(bookingFile, segmentKey, @"^STORE\s(?<VALUE>[A-Z0-9]*)\*?(.+)?$", false);
            }

            return !string.IsNullOrWhiteSpace(isStored);
        }

        public string GetFareCreationDateFromItineraryRemark(BookingFile currentBookingFile, OtherSegment segment)
        {
            string segmentKey = GetSegmentKey(segment);
            var creationDateTime = GetValueFromGeneralRemark(currentBookingFile, segmentKey, BookingCreatedOnRegularExpression, false);
            return creationDateTime.Trim();
        }

        public DateTime? GetRailLastHoldDateTime(BookingFile currentBookingFile, OtherSegment segment)
        {
            var lastHoldDate = GetRailLastHoldDate(currentBookingFile, segment);
            DateTime? resultDateTime = null;

            // GetRailLastHoldDate already returns formatted text when it parsed, so this parses a
            // second time. The result then depends on ToLongDate24Hours output being parseable in
            // the current culture. Returns null when it is not.
            if (!string.IsNullOrWhiteSpace(lastHoldDate) && DateTime.TryParse(lastHoldDate, out DateTime parsedLastHoldDate))
            {
                resultDateTime = parsedLastHoldDate;
            }

            return resultDateTime;
        }

        /// <summary>
        /// Determines whether the supplier supports the rail card retrieval by passenger details.
        /// </summary>
        /// <param name="supplierCode">The supplier code.</param>
        /// <returns>true, if the supplier supports the rail card retrieval by passenger details otherwise false.</returns>
        public bool IsRetrieveCardsByPassengerDetailsAllowed(string supplierCode)
        {
            var pcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
            // The setting is enabled only when it is exactly "1".
            return GallaDorConfiguration.GetVendorSettingValue(NonLocalizableResources.RAIL_PRODUCT, null, pcc, supplierCode, NonLocalizableResources.RETRIEVE_CARDS_BY_PASSENGER_DETAILS_ALLOWED).Equals(@"1");
        }

        /// <summary>
        /// Determines whether the given booking is trainline booking.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file</param>
        /// <returns>true, if the booking is generated by trainline otherwise false.</returns>
        public bool IsTrainlineBooking(BookingFile currentBookingFile)
        {
            // Returns true as soon as any rail segment carries the Trainline itinerary remark.
            var segments = currentBookingFile.Segments.Where(x => x.SegmentType == SegmentType.Other && x is OtherSegment && (x as OtherSegment).IsRailSegment()).ToList();
            foreach (var segment in segments)
            {
                if (CheckIsTrainlineSegment(segment, currentBookingFile))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets whether a given segment is a Trainline segment.
        /// </summary>
        /// <param name="segment">The RailSegment.</param>
        /// <returns>true if the given segment is Trainline segment.</returns>
        public bool IsTrainlineEnabled(OtherSegment segment)
        {
            var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            return CheckIsTrainlineSegment(segment, bookingFile);
        }

        public string GetPopulationMultiDiscountJson()
        {
            return (string)CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.CardPopulationMultidiscountViewJson);
        }

        public void RemovePreviousPopulationMultiDiscountJson()
        {
            CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.CardPopulationMultidiscountViewJson);
        }

        public void StorePopulationMultiDiscountJson(string cardPopulationMultidiscountViewJson)
        {
            CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.CardPopulationMultidiscountViewJson, cardPopulationMultidiscountViewJson);
        }

        private bool CheckIsTrainlineSegment(Segment segment, BookingFile bookingFile)
        {
            // Itinerary remarks are matched by the booking file's segment number, not by the S/L
            // key used for notepad lookups.
            string isTrainline = GetValueFromItineraryRemark(bookingFile, segment.SegmentNumber, @"^AN\*(?<VALUE>[A-Z]{9})\*?(.+)?$");
            // The pattern demands exactly nine letters after "AN*", so only that exact word passes
            // the equality check.
            return !string.IsNullOrEmpty(isTrainline) && isTrainline == @"TRAINLINE";
        }

        #endregion Carrier Features

        #region Private Methods

        /// <summary>
        /// Gets the tur segment value from the given segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="regexGroup">The regex group.</param>
        /// <returns>the tur segment value from the given segment.</returns>
        private string GetTurSegmentValue(OtherSegment segment, string regexGroup)
        {
            var segmentNumber = string.Empty;
            if (segment != null)
            {
                var match = Regex.Match(segment.Description, segmentRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                if (match.Success)
                {
                    segmentNumber = match.Groups[regexGroup].Value;
                }
            }

            return segmentNumber;
        }

        private bool TryParseArrivalDate(string arrivalDay, DateTime departureDate, out DateTime arrivalDate)
        {
            if (DateTime.TryParseExact(arrivalDay + departureDate.Year.ToString(CultureInfo.InvariantCulture), @"ddMMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out arrivalDate) && arrivalDate >= departureDate.Date)
            {
                return true;
            }

            return DateTime.TryParseExact(arrivalDay + (departureDate.Year + 1).ToString(CultureInfo.InvariantCulture), @"ddMMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out arrivalDate);
        }

        private string ReplaceOddCharacters(string inputString)
        {
            // Not called anywhere in this class.
            return inputString.Replace('(', ' ').Replace(')', ' ').Replace("'", string.Empty);
        }

        private string GetValueFromItineraryRemark(BookingFile currentBookingFile, int segmentNumber, string remarkPattern)
        {
            var result = string.Empty;

            // Returns empty when no itinerary remark is attached to the segment. When several
            // remarks match, only the first is used.
            if (currentBookingFile.ItineraryRemarks.Any(i => i.SegmentNumber == segmentNumber))
            {
                List<BookingFileRemark> remarks = currentBookingFile.ItineraryRemarks.Where(i => i.SegmentNumber == segmentNumber && Regex.IsMatch(i.Text, remarkPattern)).ToList();
                if (remarks.Any())
                {
                    result = Regex.Match(remarks.First().Text, remarkPattern).Groups["VALUE"].Value.Trim();
                }
            }

            return result.Trim();
        }

        private bool IsCreatedToday(string railLocator)
        {
            var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            // Uses the static Instance rather than this object; both are the same singleton.
            List<Segment> segments = Instance.GetTurSegments(bookingFile, railLocator);
            // Starts false so that a locator with no live segments is never "created today".
            bool segmentCreatedToday = segments.OfType<OtherSegment>().Any();
            foreach (var segment in segments.OfType<OtherSegment>())
            {
                // GetTurSegments already drops segments whose upper-cased description ends with
                // the cancelled suffix, so this only sees suffixes that differ in case.
                if (segment.Description.EndsWith(NonLocalizableResources.CANCELLED_SEGMENT_SUFFIX))
                {
                    return false;
                }

                DateTime bookingCreationTime = GetBookingCreationTime(bookingFile, segment);
                // Every segment of the locator must have today's local creation date. Each one is
                // compared separately, and the first mismatch ends the check.
                if (bookingCreationTime.Date != DateTime.Now.Date)
                {
                    return false;
                }
            }

            return segmentCreatedToday;
        }

        private bool IsCarrierVoidEnabled(string carrier)
        {
            bool voidStatus = false;
            var carrierInfo = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(carrier, StringComparison.InvariantCultureIgnoreCase));
            if (carrierInfo != null && carrierInfo.IsVoidEnabled())
            {
                voidStatus = true;
            }

            return voidStatus;
        }

        private bool IsCarrierRefundEnabled(string vendor)
        {
            bool refundStatus = false;
            var carrierInfo = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(vendor, StringComparison.InvariantCultureIgnoreCase));
            if (carrierInfo != null && carrierInfo.IsRefundEnabled())
            {
                refundStatus = true;
            }

            return refundStatus;
        }

        public string GetSegmentKey(OtherSegment segment)
        {
            // Public because it is the remark lookup key used by other helpers. It is empty when
            // the description does not match segmentRegex, and remarks are then looked up with an
            // empty key.
            return GetTurSegmentValue(segment, @"SegmentIdentifier");
        }

        private string GetValueFromRemarks(List<BookingFileRemark> remarks, string remarkPattern)
        {
            var result = string.Empty;

            // Only the first remark that matches is used, in list order; later duplicates are
            // ignored.
            if (remarks.Any())
            {
                var matchingRemarks = remarks.Where(g => Regex.IsMatch(g.Text, remarkPattern)).ToList();
                if (matchingRemarks.Any())
                {
                    result = Regex.Match(matchingRemarks.First().Text, remarkPattern).Groups["VALUE"].Value.Trim();
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the rail Notepad or Itinerary Remark with the give expression
        /// </summary>
        /// <param name="currentBookingFile">The PNR</param>
        /// <param name="segmentIdentifier">The segment identifier that identifies the segment number.</param>
        /// <param name="remarkPattern">The regex expression to match the remark.</param>
        /// <param name="logMissingRemarks">Whether a missing or failing remark lookup is reported.</param>
        /// <returns>the matched value from the booking file.</returns>
        private string GetValueFromGeneralRemark(BookingFile currentBookingFile, string segmentIdentifier, string remarkPattern, bool logMissingRemarks)
        {
            var result = string.Empty;
            CustomEntriesHelper customEntriesHelper = new CustomEntriesHelper();
            try
            {
                // Notepads are searched first; itinerary remarks are only consulted when notepads
                // give no non-blank value. Reordering these steps changes which value wins when
                // both are present.
                List<BookingFileRemark> remarks = customEntriesHelper.GetRemarks(currentBookingFile, segmentIdentifier, CustomEntriesHelper.RemarkType.Notepads);
                result = GetValueFromRemarks(remarks, remarkPattern);
                if (string.IsNullOrWhiteSpace(result))
                {
                    remarks = customEntriesHelper.GetRemarks(currentBookingFile, segmentIdentifier, CustomEntriesHelper.RemarkType.ItineraryRemarks);
                    result = GetValueFromRemarks(remarks, remarkPattern);
                    if (logMissingRemarks && string.IsNullOrWhiteSpace(result))
                    {
                        NotifyEventHelper.SendToNotifier("PNR", "INFORMATION", $"Couldn't find a matching remark in segment {segmentIdentifier} for the expression {remarkPattern}.");
                    }
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed, and whatever result held before the failure is
                // returned. Every caller here passes false, so failures are silent and look the
                // same as a missing remark.
                if (logMissingRemarks)
                {
                    NotifyEventHelper.SendToNotifier("PNR", "ERROR", $"Error finding a matching remark in segment {segmentIdentifier} for the expression {remarkPattern}.");
                }
            }

            return result.Trim();
        }
        #endregion Private Methods
    }
}
