/*
 * Turns the segments of the current booking file into text, both as one-line segment summaries and
 * as values for %PNR.<TYPE>.<FIELD>% placeholders in host command templates. Each category list
 * (air, car, hotel, TUR, SUR) is rebuilt from PnrHelper.Instance's current booking file on every
 * access, so the helpers keep no state of their own and read whatever booking file is current at
 * call time. Every field getter takes a position within one category list, not a segment number.
 * The air, car and hotel getters return an empty string past the end of their list, and NA when
 * the segment's kind has no source for that field. ReplaceGroupVariables passes one index to every
 * placeholder's getter in a fixed order, logging an exception and keeping the work done so far;
 * the Segment overload first finds that index in the category lists.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.PnrBuilderLibrary
{
    /// <summary>
    ///  Static helper to assist in obtaining format variables for DSUI from booking file segments
    /// </summary>
    public static class SegmentHelper
    {
        #region private constants

        /// <summary>
        /// Marker returned when a field has no source for the segment's kind, for example a flight
        /// number on an air entry that is an OtherSegment, or when the description regex finds no
        /// amount or currency. It is distinct from the empty string, which the air, car and hotel
        /// getters return when the index is past the end of their list, so a caller can tell "not
        /// applicable" from "no such segment".
        /// </summary>
        private const string NA = "N/A";

        /// <summary>
        /// Placeholder tokens that ReplaceGroupVariables looks for in host commands, each swapped
        /// for one getter's result. Every token starts with "%PNR." and ends with "%" and has no
        /// "%" in between, so no token can occur inside another. For example, %PNR.CAR.RATE% cannot
        /// be found inside %PNR.CAR.RATECODE%, which means the order of replacements never removes
        /// part of a longer token.
        /// </summary>
        private const string PnrAirVendor = "%PNR.AIR.VENDOR%";
        private const string PnrAirFlightnumber = "%PNR.AIR.FLIGHTNUMBER%";
        /// <summary>
        /// Filled from the origin's city code, not from its location code. GetSegmentDescription
        /// prints the location code instead, so the two outputs can differ for the same segment.
        /// </summary>
        private const string PnrAirOrigin = "%PNR.AIR.ORIGIN%";
        /// <summary>
        /// Filled from the destination's city code, just as the origin token uses the origin's city
        /// code.
        /// </summary>
        private const string PnrAirDestination = "%PNR.AIR.DESTINATION%";
        private const string PnrAirDate = "%PNR.AIR.DATE%";
        /// <summary>
        /// Filled by GetAirSegmentRate. Depending on the segment, that is a summed filed fare, the
        /// segment's fare basis, an amount taken from the description, or NA.
        /// </summary>
        private const string PnrAirRate = "%PNR.AIR.RATE%";
        private const string PnrAirSegmentnumber = "%PNR.AIR.SEGMENTNUMBER%";
        private const string PnrAirClass = "%PNR.AIR.CLASS%";
        private const string PnrAirStatus = "%PNR.AIR.STATUS%";
        private const string PnrAirDeparturetime = "%PNR.AIR.DEPARTURETIME%";
        private const string PnrAirArrivaltime = "%PNR.AIR.ARRIVALTIME%";

        /// <summary>
        /// Car tokens. Each one is filled by the GetCarSegment getter for the same field, with the
        /// differences noted on the tokens below.
        /// </summary>
        private const string PnrCarRate = "%PNR.CAR.RATE%";
        private const string PnrCarCitycode = "%PNR.CAR.CITYCODE%";
        private const string PnrCarCurrency = "%PNR.CAR.CURRENCY%";
        private const string PnrCarCheckindate = "%PNR.CAR.CHECKINDATE%";
        private const string PnrCarVendor = "%PNR.CAR.VENDOR%";
        private const string PnrCarSegmentnumber = "%PNR.CAR.SEGMENTNUMBER%";
        private const string PnrCarStatus = "%PNR.CAR.STATUS%";
        /// <summary>
        /// Replaced by the number of cars booked, not by the segment number. The segment number
        /// comes from %PNR.CAR.SEGMENTNUMBER%.
        /// </summary>
        private const string PnrCarNumber = "%PNR.CAR.NUMBER%";
        private const string PnrCarDropoffdate = "%PNR.CAR.DROPOFFDATE%";
        private const string PnrCarType = "%PNR.CAR.TYPE%";
        private const string PnrCarRateinformation = "%PNR.CAR.RATEINFORMATION%";
        private const string PnrCarPickuptime = "%PNR.CAR.PICKUPTIME%";
        private const string PnrCarDropofftime = "%PNR.CAR.DROPOFFTIME%";
        private const string PnrCarCorpdiscountnumber = "%PNR.CAR.CORPDISCOUNTNUMBER%";
        private const string PnrCarRatecode = "%PNR.CAR.RATECODE%";
        private const string PnrCarPassengername = "%PNR.CAR.PASSENGERNAME%";
        private const string PnrCarConfirmationnumber = "%PNR.CAR.CONFIRMATIONNUMBER%";

        /// <summary>
        /// Hotel tokens. An index beyond the hotel list makes each of their getters return an empty
        /// string, so the token disappears from the command.
        /// </summary>
        private const string PnrHotelCitycode = "%PNR.HOTEL.CITYCODE%";
        private const string PnrHotelRate = "%PNR.HOTEL.RATE%";
        private const string PnrHotelCurrency = "%PNR.HOTEL.CURRENCY%";
        private const string PnrHotelCheckindate = "%PNR.HOTEL.CHECKINDATE%";
        private const string PnrHotelCheckincode = "%PNR.HOTEL.CHECKINCODE%";
        private const string PnrHotelVendor = "%PNR.HOTEL.VENDOR%";
        private const string PnrHotelSegmentnumber = "%PNR.HOTEL.SEGMENTNUMBER%";
        private const string PnrHotelRooms = "%PNR.HOTEL.ROOMS%";
        private const string PnrHotelNights = "%PNR.HOTEL.NIGHTS%";
        /// <summary>
        /// Despite the token's name, it is filled from the hotel segment's PropertyName.
        /// </summary>
        private const string PnrHotelPropertytype = "%PNR.HOTEL.PROPERTYTYPE%";
        private const string PnrHotelStatus = "%PNR.HOTEL.STATUS%";
        private const string PnrHotelName = "%PNR.HOTEL.NAME%";
        /// <summary>
        /// Filled from the hotel segment's PropertyNumber. GetSegmentDescription prints the same
        /// value in its room-type position.
        /// </summary>
        private const string PnrHotelRoomtype = "%PNR.HOTEL.ROOMTYPE%";
        private const string PnrHotelGuarantee = "%PNR.HOTEL.GUARANTEE%";
        private const string PnrHotelPassengername = "%PNR.HOTEL.PASSENGERNAME%";

        /// <summary>
        /// SUR and TUR tokens come from OtherSegment entries only. Their getters index the list
        /// without a range check, so an index past the end throws ArgumentOutOfRangeException,
        /// which ReplaceGroupVariables catches and logs.
        /// </summary>
        private const string PnrSurSegmentnumber = "%PNR.SUR.SEGMENTNUMBER%";
        private const string PnrSurVendor = "%PNR.SUR.VENDOR%";
        private const string PnrSurStatus = "%PNR.SUR.STATUS%";
        private const string PnrSurPassengersNumber = "%PNR.SUR.PASSENGERSNUMBER%";
        private const string PnrSurDepartLocationAndDate = "%PNR.SUR.DEPARTURELOCATIONANDDATE%";

        private const string PnrTurSegmentnumber = "%PNR.TUR.SEGMENTNUMBER%";
        private const string PnrTurVendor = "%PNR.TUR.VENDOR%";
        private const string PnrTurStatus = "%PNR.TUR.STATUS%";
        private const string PnrTurPassengersNumber = "%PNR.TUR.PASSENGERSNUMBER%";
        private const string PnrTurDepartLocationAndDate = "%PNR.TUR.DEPARTURELOCATIONANDDATE%";

        /// <summary>
        /// Finds one or two digits directly followed by an English three-letter month, e.g. "26APR"
        /// in "RETURN 26APR". The match starts at the leftmost place where the whole pattern fits,
        /// so in a longer run of digits only the last two are kept: "1226APR" gives "26APR". The
        /// trailing {1} repeats the group exactly once and adds nothing beyond that.
        /// </summary>
        private const string DropOffDateFromDescriptionString = @"(?<dropOffDate>[0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){1}";

        #endregion


        #region support methods

        /// <summary>
        /// Returns a string representation of the Segment details as stored in the Booking File
        /// </summary>
        /// <param name="segment"><see cref="Fenvato.TravelData.Segment"/></param>
        /// <returns></returns>
        public static string GetSegmentDescription(Segment segment)
        {
            // The category lists are tried in the order car, hotel, air, TUR, SUR, and the first
            // list that contains the segment decides the layout. Contains and IndexOf use the
            // list's equality check on Segment, so the argument must match an entry of the current
            // booking file. Each of these calls rebuilds its list from the booking file.
            if (CarSegments.Contains(segment) == true)
            {
                // Position of the segment within the car list, which is what every car getter
                // expects. It is not the segment's own number, which GetCarSegmentNumber prints.
                int index = CarSegments.IndexOf(segment);
                // Example: segment 3 with vendor XX, status HK, one car, city PAR, 05MAR to 08MAR
                // at EUR 120 gives "S3 XX HK1 PAR 05MAR-08MAR EUR120.00". Status and car count are
                // joined with no space, and so are currency and rate. For an OtherSegment the car
                // count is N/A, giving "HKN/A".
                return "S" + GetCarSegmentNumber(index) + " " +
                       GetCarSegmentVendor(index) + " " +
                       GetCarSegmentStatus(index) +
                       GetCarSegmentNumberOfCars(index) + " " +
                       GetCarSegmentCityCode(index) + " " +
                       GetCarSegmentCheckinDate(index) + "-" +
                       GetCarSegmentDropOffDate(index) + " " +
                       GetCarSegmentCurrency(index) +
                       GetCarSegmentRate(index);
            }

            if (HotelSegments.Contains(segment) == true)
            {
                // Index within the hotel list, passed to every hotel getter below.
                int index = HotelSegments.IndexOf(segment);
                // Same shape as the car line, plus a nights field with an "NT" suffix and a room
                // type, e.g. "S4 XX HK1 PAR 05MAR-08MAR 3NT <room type> EUR150.00". For an
                // OtherSegment, both the room count and the room type come out as N/A.
                return "S" + GetHotelSegmentNumber(index) + " " +
                       GetHotelSegmentVendor(index) + " " +
                       GetHotelSegmentStatus(index) +
                       GetHotelSegmentRooms(index) + " " +
                       GetHotelSegmentCityCode(index) + " " +
                       GetHotelSegmentCheckinDate(index) + "-" +
                       GetHotelSegmentCheckoutDate(index) + " " +
                       GetHotelSegmentNights(index) + "NT " +
                       GetHotelSegmentRoomType(index) + " " +
                       GetHotelSegmentCurrency(index) +
                       GetHotelSegmentRate(index);
            }

            if (AirSegments.Contains(segment) == true)
            {
                // Index within the air list, which mixes AirSegment entries and OtherSegment
                // entries whose subtype is "AIR".
                int index = AirSegments.IndexOf(segment);

                // Air line: two spaces follow the segment number, the origin and destination
                // location codes are written together, and times are written as HHmm, e.g. "S1  XX
                // 123 Y 05MAR AAABBB HK1 0830 1045 EUR250.00". For an OtherSegment, flight number,
                // class and seat count are N/A. For an AirSegment with no filed fare quote, the
                // tail reads "N/A" followed by its fare basis.
                return
                    "S" +
                    GetAirSegmentNumber(index) +
                    " " +
                    " " +
                    GetAirSegmentVendor(index) +
                    " " +
                    GetAirSegmentFlightNumber(index) +
                    " " +
                    GetAirSegmentClass(index) +
                    " " +
                    GetAirSegmentStartDate(index) +
                    " " +
                    GetAirSegmentOriginCode(index) +
                    GetAirSegmentDestinationCode(index) +
                    " " +
                    GetAirSegmentStatus(index) +
                    GetAirSegmentNumberOfSeats(index) +
                    " " +
                    GetAirSegmentDepartureTime(index) +
                    " " +
                    GetAirSegmentArrivalTime(index) +
                    " " +
                    GetAirSegmentCurrency(index) +
                    GetAirSegmentRate(index);
            }

            // TUR entries are OtherSegments with subtype "TUR". Their getters take the index
            // without a range check, but here the index comes from IndexOf on the same list and is
            // in range.
            if (TurSegments.Contains(segment))
            {
                int index = TurSegments.IndexOf(segment);

                // TUR and SUR lines end with a line break and then the segment's full free-text
                // description, e.g. "S5 XX HK2 PAR05MAR" with the description on the next line.
                // Status and passenger count are joined with no space.
                return
                    "S" +
                    GetTurSegmentNumber(index) +
                    " " +
                    GetTurSegmentVendor(index) +
                    " " +
                    GetTurSegmentStatus(index) +
                    GetTurSegmentNumberOfPax(index) +
                    " " +
                    GetTurSegmentDepartureLocationAndDate(index) +
                    Environment.NewLine +
                    GetTurSegmentDescription(index);
            }

            if (SurSegments.Contains(segment))
            {
                // Index within the SUR list; the layout below matches the TUR line field for
                // field.
                int index = SurSegments.IndexOf(segment);

                return
                    "S" +
                    GetSurSegmentNumber(index) +
                    " " +
                    GetSurSegmentVendor(index) +
                    " " +
                    GetSurSegmentStatus(index) +
                    GetSurSegmentNumberOfPax(index) +
                    " " +
                    GetSurSegmentDepartureLocationAndDate(index) +
                    Environment.NewLine +
                    GetSurSegmentDescription(index);
            }


            // A segment found in no category list yields an empty string rather than an exception,
            // so callers must treat "" as "not a known segment".
            return string.Empty;
        }

        #endregion

        #region PnrAir handler

        /// <summary>
        /// Pulls a price from free text: three letters, then digits, then an optional dot and more
        /// digits. The first spot where three letters are directly followed by a digit wins. So
        /// "USD125.50" gives USD, 125 and 50, while in "XX 26APR16 USD45.00" the earlier "APR16" is
        /// taken. DECIMALAMOUNT may match nothing, so it succeeds whenever the whole match does.
        /// Checking Success on AMOUNT together with DECIMALAMOUNT therefore amounts to checking
        /// that anything matched at all.
        /// </summary>
        static readonly Regex descriptionParser = new Regex(@"(?<CURRENCY>[a-zA-Z]{3})(?<AMOUNT>\d+)\.{0,1}(?<DECIMALAMOUNT>\d*)");


        /// <summary>
        ///     Returns Air Segments from Booking File
        /// </summary>
        public static List<Segment> AirSegments
        {
            get
            {
                // Rebuilt on each access from the current booking file, keeping its order. It
                // holds AirSegment entries plus OtherSegment entries whose SegmentSubtype equals
                // "AIR" exactly (case-sensitive). A missing booking file or segment list gives an
                // empty list, so the getters' Count checks then return empty strings. Example:
                // entries [hotel, air, car, air] give an air list whose index 1 is the fourth
                // booking entry.
                var airSegments = new List<Segment>();
                var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();

                if (bookingFile != null && bookingFile.Segments != null && bookingFile.Segments.Any())
                {
                    airSegments = bookingFile.Segments
                       .Where(s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype.Equals("AIR")) || (s is AirSegment)).ToList();
                }

                return airSegments;
            }
        }

        /// <summary>
        ///     Gets Air Segment Origin
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentOriginCode(int airSegmentIndex)
        {
            var returnValue = string.Empty;

            // Only the upper bound is checked. A negative index reaches the list indexer, which
            // throws ArgumentOutOfRangeException. Count and the indexer each rebuild the list from
            // the booking file, so both steps see the booking file current at that moment.
            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // An AirSegment keeps its departure airport in Origin, while the OtherSegment form
                // keeps it in StartLocation. Both expose the Code used here and the CityCode used
                // by GetAirSegmentOriginCityCode.
                returnValue = ((AirSegment)segment).Origin.Code;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartLocation.Code;
            }

            return returnValue;
        }


        /// <summary>
        ///     Gets Air Segment Origin City
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentOriginCityCode(int airSegmentIndex)
        {
            // Returns the departure point's city code, taken from Origin or StartLocation by the
            // segment's kind. This method, not GetAirSegmentOriginCode, fills %PNR.AIR.ORIGIN%.
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                returnValue = ((AirSegment)segment).Origin.CityCode;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartLocation.CityCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Destination Code
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentDestinationCode(int airSegmentIndex)
        {
            // Arrival-side counterpart of GetAirSegmentOriginCode: it reads Destination for an
            // AirSegment and EndLocation for an OtherSegment. GetSegmentDescription prints this
            // value right after the origin code with no space.
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                returnValue = ((AirSegment)segment).Destination.Code;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).EndLocation.Code;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Destination City
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentDestinationCityCode(int airSegmentIndex)
        {
            // Returns the arrival point's city code. This is what %PNR.AIR.DESTINATION% receives.
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                returnValue = ((AirSegment)segment).Destination.CityCode;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).EndLocation.CityCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Fare
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentRate(int airSegmentIndex)
        {
            var returnValue = string.Empty;
            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }
            Segment segment = AirSegments[airSegmentIndex];
            if (segment is AirSegment)
            {
                // The first filed fare quote whose segment list contains this segment supplies the
                // price, and any later quotes covering it are ignored. The booking file is fetched
                // again here, and its FiledFares must not be null for FirstOrDefault to run.
                AirFiledFareQuote filedFares = PnrHelper.Instance.RetrieveCurrentBookingFileInfo().FiledFares.FirstOrDefault(ff => ff.Segments.Contains(segment));
                if (filedFares != null)
                {
                    // Sums TotalAmount over every fare of that quote and formats the total with
                    // two decimals in the current culture, since no culture is passed. Fares of
                    // 100.5 and 20 give "120.50", or "120,50" under a culture that uses a comma as
                    // its decimal separator.
                    return filedFares.Fares.Sum(p => p.TotalAmount).ToString("0.00");
                }
                // With no covering quote, the segment's fare basis string is returned in place of
                // an amount.
                returnValue = ((AirSegment)segment).FareBasis;
            }
            else if (segment is OtherSegment)
            {
                // Air entries that are OtherSegments carry their price only inside Description;
                // see descriptionParser for which part of the text is taken. Description is passed
                // straight to Regex.Match, which throws ArgumentNullException on null.
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                if (rm.Groups["AMOUNT"].Success && rm.Groups["DECIMALAMOUNT"].Success)
                {
                    // The dot is always inserted between the two captured parts, so "USD125.50"
                    // gives "125.50".
                    returnValue = rm.Groups["AMOUNT"].Value + "." + rm.Groups["DECIMALAMOUNT"].Value;
                }
                else
                {
                    returnValue = NA;
                }
            }
            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Currency
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentCurrency(int airSegmentIndex)
        {
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // Looks up the same covering quote as GetAirSegmentRate, so the currency and the
                // rate describe the same quote.
                AirFiledFareQuote filedFares = PnrHelper.Instance.RetrieveCurrentBookingFileInfo().FiledFares.FirstOrDefault(ff => ff.Segments.Contains(segment));
                if (filedFares != null)
                {
                    // Takes the currency of the first fare only, without comparing it with the
                    // other fares' currencies. First needs at least one fare and throws
                    // InvalidOperationException when Fares is empty.
                    return filedFares.Fares.Select(p => p.TotalAmountCurrency).First();
                }
                // An AirSegment with no covering quote has no currency source, so the result is
                // NA.
                returnValue = NA;
            }
            else if (segment is OtherSegment)
            {
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                if (rm.Groups["CURRENCY"].Success)
                {
                    // The three letters before the amount, e.g. "USD" from "USD125.50".
                    returnValue = rm.Groups["CURRENCY"].Value;
                }
                else
                {
                    returnValue = NA;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Flight Number
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentFlightNumber(int airSegmentIndex)
        {
            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            // Only an AirSegment carries a flight number. Air entries that are OtherSegments fall
            // through to NA.
            if (segment is AirSegment)
            {
                return ((AirSegment)segment).FlightNumber.ToString();
            }

            return NA;
        }

        /// <summary>
        ///     Gets Air Segment Number of seats
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentNumberOfSeats(int airSegmentIndex)
        {
            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            // NumberOfSeats is written with the current culture. The OtherSegment form has no seat
            // count and gives NA, which GetSegmentDescription places right after the status.
            if (segment is AirSegment)
            {
                return ((AirSegment)segment).NumberOfSeats.ToString();
            }

            return NA;
        }

        /// <summary>
        ///     Gets Air Segment Vendor
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentVendor(int airSegmentIndex)
        {
            var returnValue = string.Empty;
            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // Takes the carrier code for an AirSegment and the plain VendorCode for an
                // OtherSegment.
                returnValue = ((AirSegment)segment).Carrier.Code;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).VendorCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Start date
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentStartDate(int airSegmentIndex)
        {
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // Writes the day and an upper-cased English month abbreviation from the invariant
                // culture, e.g. 5 March gives "05MAR". The result has the same shape as the car
                // and hotel dates.
                returnValue = ((AirSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper().ToUpper();
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper().ToUpper();
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Segment number
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentNumber(int airSegmentIndex)
        {
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // SegmentNumber is the number stored on the segment. It can differ from the list
                // index the caller passed, e.g. the first air entry may carry number 2.
                returnValue = ((AirSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Class
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentClass(int airSegmentIndex)
        {
            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // Returns BookingClass as stored. The OtherSegment form has no class and gives NA.
                return ((AirSegment)segment).BookingClass;
            }

            return NA;
        }

        /// <summary>
        ///     Gets Air Segment Status
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentStatus(int airSegmentIndex)
        {
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // Returns the status code as stored. GetSegmentDescription places the seat count
                // directly after it, so "HK" and 1 become "HK1".
                returnValue = ((AirSegment)segment).SegmentStatusCode;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).SegmentStatusCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Departure time
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentDepartureTime(int airSegmentIndex)
        {
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // Uses the 24-hour clock with no separator, so 14:05 gives "1405". The car pickup
                // and drop-off times use "HH:mm" instead.
                returnValue = ((AirSegment)segment).StartDateTime.ToString("HHmm", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartDateTime.ToString("HHmm", CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Air Segment Arrival Time
        /// </summary>
        /// <param name="airSegmentIndex"></param>
        /// <returns></returns>
        public static string GetAirSegmentArrivalTime(int airSegmentIndex)
        {
            var returnValue = string.Empty;

            if (airSegmentIndex >= AirSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = AirSegments[airSegmentIndex];

            if (segment is AirSegment)
            {
                // Arrival uses EndDateTime and is formatted exactly like departure, e.g. 10:45
                // gives "1045".
                returnValue = ((AirSegment)segment).EndDateTime.ToString("HHmm", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).EndDateTime.ToString("HHmm", CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            return returnValue;
        }

        #endregion

        #region PnrCar handler

        /// <summary>
        ///     Returns Car Segments from Booking File
        /// </summary>
        public static List<Segment> CarSegments
        {
            get
            {
                // Rebuilt on each access. It holds CarRentalSegment entries plus OtherSegment
                // entries whose SegmentSubtype equals "CAR" exactly, in booking file order. The
                // null-conditional call turns a missing booking file into an empty list. The
                // booking file is fetched up to three times per access.
                var carSegments = new List<Segment>();

                if (PnrHelper.Instance.RetrieveCurrentBookingFileInfo()?.Segments != null && PnrHelper.Instance.RetrieveCurrentBookingFileInfo().Segments.Any())
                {
                    carSegments = PnrHelper.Instance.RetrieveCurrentBookingFileInfo()
                       .Segments.Where(s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype.Equals("CAR")) || (s is CarRentalSegment)).ToList();
                }

                return carSegments;
            }
        }

        /// <summary>
        ///     Gets Car Segment city code
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentCityCode(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            // Same range rule as the air getters: past the end gives an empty string, and a
            // negative index throws from the list indexer.
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // A CarRentalSegment keeps its city under Location, while the OtherSegment form
                // keeps it under StartLocation.
                returnValue = ((CarRentalSegment)segment).Location.CityCode;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartLocation.CityCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment rate
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentRate(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Formats UnitRateAmount with two decimals in the invariant culture, so the
                // separator is always a dot: 45.5 gives "45.50".
                returnValue = ((CarRentalSegment)segment).UnitRateAmount.ToString("0.00", CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                // Unlike the air and hotel versions, the dot is added only when decimals were
                // found: "EUR80" gives "80", and "EUR80.5" gives "80.5".
                if (rm.Groups["AMOUNT"].Success && rm.Groups["DECIMALAMOUNT"].Success)
                {
                    returnValue = rm.Groups["AMOUNT"].Value;
                    if (!string.IsNullOrEmpty(rm.Groups["DECIMALAMOUNT"].Value))
                    {
                        returnValue = string.Format("{0}.{1}", returnValue, rm.Groups["DECIMALAMOUNT"].Value);
                    }
                }
                else
                {
                    returnValue = NA;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment Currency
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentCurrency(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // A missing Currency object is reported as NA rather than being read through.
                if (((CarRentalSegment)segment).Currency == null)
                {
                    returnValue = NA;
                }
                else
                {
                    returnValue = ((CarRentalSegment)segment).Currency.Code;
                }
            }
            else if (segment is OtherSegment)
            {
                // For OtherSegment car entries, the currency comes from the first price-like text
                // in Description, the same match that GetCarSegmentRate uses.
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                if (rm.Groups["CURRENCY"].Success)
                {
                    returnValue = rm.Groups["CURRENCY"].Value;
                }
                else
                {
                    returnValue = NA;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment Checkin Date
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentCheckinDate(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Pickup date as "ddMMM" in the invariant culture, upper-cased, e.g. "05MAR".
                // GetSegmentDescription joins it to the drop-off date with a dash.
                returnValue = ((CarRentalSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment Checkin code
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentCheckinCode(int carSegmentIndex)
        {
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Returns a CarRentalSegment's confirmation number as is.
                // %PNR.CAR.CONFIRMATIONNUMBER% is filled by GetCarSegmentConfirmationNumber, not
                // by this method.
                return ((CarRentalSegment)segment).ConfirmationNumber;
            }

            return NA;
        }

        /// <summary>
        ///     Gets Car Segment Vendor
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentVendor(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Takes Vendor.Code for a CarRentalSegment and VendorCode for an OtherSegment.
                returnValue = ((CarRentalSegment)segment).Vendor.Code;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).VendorCode;
            }

            return returnValue;
        }


        /// <summary>
        ///     Gets Car Segment Number
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentNumber(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Returns the stored segment number, not the index into the car list.
                returnValue = ((CarRentalSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment Status
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentStatus(int carSegmentIndex)
        {
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            // A CarRentalSegment keeps its status in SegmentStatus and the OtherSegment form in
            // SegmentStatusCode. NA covers an entry that is neither kind.
            if (segment is CarRentalSegment)
            {
                return ((CarRentalSegment)segment).SegmentStatus.ToString(CultureInfo.InvariantCulture);
            }
            if (segment is OtherSegment)
            {
                return ((OtherSegment)segment).SegmentStatusCode;
            }

            return NA;
        }

        /// <summary>
        ///     Gets Car Segment Number Of Cars
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentNumberOfCars(int carSegmentIndex)
        {
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Only a CarRentalSegment has a car count; the OtherSegment form gives NA.
                // GetSegmentDescription writes this value directly after the status, e.g. "HK1" or
                // "HKN/A".
                return ((CarRentalSegment)segment).SegmentNumberOfCars.ToString(CultureInfo.InvariantCulture);
            }

            return NA;
        }

        /// <summary>
        ///     Gets Car Segment Drop off date
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentDropOffDate(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Drop-off date as "ddMMM" taken from EndDateTime, e.g. "08MAR".
                returnValue = ((CarRentalSegment)segment).EndDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();                
            }
            else if (segment is OtherSegment otherSegment)
            {
                // Computed first so that it stands as the result whenever the description fallback
                // below does not apply or finds nothing. For an EndDateTime of DateTime.MinValue
                // this is "01JAN".
                returnValue = otherSegment.EndDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();

                //validation for OtherSegment where drop off date contains information like: CDG 1407240110500APR16SATRETURN 20
                //In this scenario, "EndDateTime" is set to Minimum value
                //The valid value is to be extracted from "Description"
                if (otherSegment.EndDateTime.Equals(DateTime.MinValue) && !string.IsNullOrEmpty(otherSegment.Description))
                {
                    // A new Regex is built on every call, and the pattern is matched
                    // case-insensitively.
                    var res = new System.Text.RegularExpressions.Regex(DropOffDateFromDescriptionString, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
                    var match = res.Match(otherSegment.Description);

                    // Only the first match is used, so a description with several day-and-month
                    // tokens yields the earliest one.
                    if (match.Success && match.Groups["dropOffDate"] != null)
                    {
                        //dropOffDate contains 26APR value
                        returnValue = match.Groups["dropOffDate"].ToString();
                    }
                } 
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets CarSegment Type
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentType(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // For both segment kinds, the text comes from the GetDescription extension on the
                // segment's SegmentType value.
                returnValue = ((CarRentalSegment)segment).SegmentType.GetDescription().ToString(CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).SegmentType.GetDescription().ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment Rate Information
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentRateInformation(int carSegmentIndex)
        {
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            // The null check turns a missing RateDescription into NA instead of reading through
            // it. OtherSegment car entries also get NA.
            if (segment is CarRentalSegment && ((CarRentalSegment)segment).RateDescription != null)
            {
                return ((CarRentalSegment)segment).RateDescription.ToString(CultureInfo.InvariantCulture);
            }

            return NA;
        }

        /// <summary>
        ///     Gets Car Segment Pickup time
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentPickupTime(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Pickup time as "HH:mm" with a colon, e.g. "14:05". The air times use no colon.
                returnValue = ((CarRentalSegment)segment).StartDateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartDateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment Drop time
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentDropOffTime(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Drop-off time from EndDateTime in the same "HH:mm" form.
                returnValue = ((CarRentalSegment)segment).EndDateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).EndDateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car Segment Corporate discount number
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentCorporateDiscountNumber(int carSegmentIndex)
        {
            var returnValue = string.Empty;

            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // The corporate discount comes from the optional-data keyword whose code is "CD",
                // matched without regard to case, and the first such keyword wins. A missing
                // keyword, or an OtherSegment, leaves the empty string rather than NA.
                Keyword keyword =
                    ((CarRentalSegment)segment).OptionalData.FirstOrDefault(
                        k => k.Code.Equals("CD", StringComparison.InvariantCultureIgnoreCase));

                if (keyword != null)
                {
                    returnValue = keyword.Description;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Car segment Rate Code
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentRateCode(int carSegmentIndex)
        {
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                return ((CarRentalSegment)segment).RateCode;
            }

            return NA;
        }

        /// <summary>
        ///     Gets Car Segment Passenger name
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentPassengerName(int carSegmentIndex)
        {
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Builds "LAST/FIRST" from the "NL" and "NF" optional data entries. If either
                // entry is missing, that side is left empty.
                var keywordLast = ((CarRentalSegment)segment).OptionalData.FirstOrDefault(
                        k => k.Code.Equals("NL", StringComparison.InvariantCultureIgnoreCase))?.Description;
                var keywordFirst = ((CarRentalSegment)segment).OptionalData.FirstOrDefault(
                        k => k.Code.Equals("NF", StringComparison.InvariantCultureIgnoreCase))?.Description;

                // String.Format writes a null Description as an empty string, which is how a
                // missing side stays blank while the slash is kept.
                return string.Format("{0}/{1}", keywordLast, keywordFirst);
            }

            return NA;
        }


        /// <summary>
        ///     Gets Car Segment Confirmation number
        /// </summary>
        /// <param name="carSegmentIndex"></param>
        /// <returns></returns>
        public static string GetCarSegmentConfirmationNumber(int carSegmentIndex)
        {
            if (carSegmentIndex >= CarSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = CarSegments[carSegmentIndex];

            if (segment is CarRentalSegment)
            {
                // Returns ConfirmationNumber in the invariant culture. This, not
                // GetCarSegmentCheckinCode, fills %PNR.CAR.CONFIRMATIONNUMBER%.
                return ((CarRentalSegment)segment).ConfirmationNumber.ToString(CultureInfo.InvariantCulture);
            }

            return NA;
        }

        #endregion

        #region PnrHotel handler

        /// <summary>
        ///     Returns Hotel Segments from Booking File
        /// </summary>
        public static List<Segment> HotelSegments
        {
            get
            {
                // Rebuilt on each access. It holds HotelSegment entries plus OtherSegment entries
                // whose SegmentSubtype equals "HTL" exactly, in booking file order. A missing
                // booking file gives an empty list.
                var hotelSegments = new List<Segment>();

                if (PnrHelper.Instance.RetrieveCurrentBookingFileInfo()?.Segments != null && PnrHelper.Instance.RetrieveCurrentBookingFileInfo().Segments.Any())
                {
                    hotelSegments = PnrHelper.Instance.RetrieveCurrentBookingFileInfo()
                       .Segments.Where(s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype.Equals("HTL")) || (s is HotelSegment)).ToList();
                }

                return hotelSegments;
            }
        }

        /// <summary>
        ///     Gets HotelSegment Citycode
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentCityCode(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // A HotelSegment keeps its city under PropertyLocation, while the OtherSegment
                // form keeps it under StartLocation.
                returnValue = ((HotelSegment)segment).PropertyLocation.CityCode;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartLocation.CityCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Rate
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentRate(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];
            if (segment is HotelSegment)
            {
                // Formats RateAmount with two decimals in the invariant culture, e.g. 150 gives
                // "150.00".
                returnValue = ((HotelSegment)segment).RateAmount.ToString("0.00", CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                if (rm.Groups["AMOUNT"].Success && rm.Groups["DECIMALAMOUNT"].Success)
                {
                    // Joined the same way as the air version: the amount, a dot, then whatever
                    // decimals were found.
                    returnValue = rm.Groups["AMOUNT"].Value + "." + rm.Groups["DECIMALAMOUNT"].Value;
                }
                else
                {
                    returnValue = NA;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Currency
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentCurrency(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // RateAmountCurrency is already text and is returned as stored; there is no NA
                // substitute for a missing value here.
                returnValue = ((HotelSegment)segment).RateAmountCurrency;
            }
            else if (segment is OtherSegment)
            {
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                if (rm.Groups["CURRENCY"].Success)
                {
                    returnValue = rm.Groups["CURRENCY"].Value;
                }
                else
                {
                    returnValue = NA;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Checkin Date
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentCheckinDate(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Check-in date as "ddMMM", upper-cased, e.g. "05MAR".
                returnValue = ((HotelSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Checkout date
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentCheckoutDate(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Check-out date comes from EndDateTime. GetSegmentDescription puts it after a
                // dash, e.g. "05MAR-08MAR".
                returnValue = ((HotelSegment)segment).EndDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).EndDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Checkin code
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentCheckinCode(int hotelSegmentIndex)
        {
            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Returns a HotelSegment's confirmation number, which is what
                // %PNR.HOTEL.CHECKINCODE% receives. The OtherSegment form gives NA.
                return ((HotelSegment)segment).ConfirmationNumber;
            }

            return NA;
        }

        /// <summary>
        ///     Gets HotelSegment Vendor
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentVendor(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Takes Vendor.Code for a HotelSegment and VendorCode for an OtherSegment.
                returnValue = ((HotelSegment)segment).Vendor.Code;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).VendorCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Segment number
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentNumber(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Returns the stored segment number, not the hotel-list index.
                returnValue = ((HotelSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Number of rooms
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentRooms(int hotelSegmentIndex)
        {
            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Returns the room count as text. GetSegmentDescription writes it straight after
                // the status, e.g. "HK1".
                return ((HotelSegment)segment).NumberOfRooms.ToString(CultureInfo.InvariantCulture);
            }
            return NA;
        }

        /// <summary>
        ///     Gets HotelSegment Number of nights
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentNights(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Both segment kinds carry NumberOfNights. GetSegmentDescription appends "NT", so
                // 3 gives "3NT".
                returnValue = ((HotelSegment)segment).NumberOfNights.ToString(CultureInfo.InvariantCulture);
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).NumberOfNights.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Property Type
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentPropertyType(int hotelSegmentIndex)
        {
            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Returns PropertyName; this is the value %PNR.HOTEL.PROPERTYTYPE% receives.
                return ((HotelSegment)segment).PropertyName.ToString(CultureInfo.InvariantCulture);
            }

            return NA;
        }

        /// <summary>
        ///     Gets HotelSegment Status
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentStatus(int hotelSegmentIndex)
        {
            var returnValue = string.Empty;

            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // A HotelSegment uses StatusCode, while the OtherSegment form uses
                // SegmentStatusCode.
                returnValue = ((HotelSegment)segment).StatusCode;
            }
            else if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).SegmentStatusCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets HotelSegment Hotel name
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentName(int hotelSegmentIndex)
        {
            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // The hotel name comes from the vendor's Name. The OtherSegment form gives NA.
                return ((HotelSegment)segment).Vendor.Name;
            }

            return NA;
        }

        /// <summary>
        ///     Gets HotelSegment Room type
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentRoomType(int hotelSegmentIndex)
        {
            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Returns PropertyNumber. That value fills %PNR.HOTEL.ROOMTYPE% and the room-type
                // field of GetSegmentDescription.
                return ((HotelSegment)segment).PropertyNumber.ToString(CultureInfo.InvariantCulture);
            }

            return NA;
        }

        /// <summary>
        ///     Gets HotelSegment guarantee status
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentGuarantee(int hotelSegmentIndex)
        {
            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Formats RateIsGuaranteed in the invariant culture; OtherSegment entries give NA.
                return ((HotelSegment)segment).RateIsGuaranteed.ToString(CultureInfo.InvariantCulture);
            }

            return NA;
        }

        /// <summary>
        ///     Gets HotelSegment Passenger name
        /// </summary>
        /// <param name="hotelSegmentIndex"></param>
        /// <returns></returns>
        public static string GetHotelSegmentPassengerName(int hotelSegmentIndex)
        {
            if (hotelSegmentIndex >= HotelSegments.Count)
            {
                return string.Empty;
            }

            Segment segment = HotelSegments[hotelSegmentIndex];

            if (segment is HotelSegment)
            {
                // Unlike the car version, the codes "NL" and "NF" are matched case-sensitively.
                // The Keyword objects themselves, not their Description, are formatted, so each
                // side is whatever Keyword's ToString yields. A missing keyword leaves that side
                // empty.
                var keywordLast = ((HotelSegment)segment).OptionalData.FirstOrDefault(k => k.Code == "NL");
                var keywordFirst = ((HotelSegment)segment).OptionalData.FirstOrDefault(k => k.Code == "NF");
                return string.Format("{0}/{1}", keywordLast, keywordFirst);
            }

            return NA;
        }

        #endregion

        #region PnrTur handler

        /// <summary>
        ///     Returns TUR Segments from Booking File
        /// </summary>
        public static List<Segment> TurSegments
        {
            get
            {
                var turSegments = new List<Segment>();

                var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
                if (bookingFile != null && bookingFile.Segments != null && bookingFile.Segments.Any())
                {
                    // Only OtherSegment entries whose SegmentSubtype equals "TUR" exactly are
                    // kept, in booking file order. Every element is therefore an OtherSegment, and
                    // the type checks in the TUR getters always pass.
                    turSegments = bookingFile.Segments
                       .Where(s => s is OtherSegment && ((OtherSegment)s).SegmentSubtype.Equals("TUR")).ToList();
                }

                return turSegments;
            }
        }

        /// <summary>
        ///     Gets Tur Segment Number
        /// </summary>
        /// <param name="turSegmentIndex"></param>
        /// <returns></returns>
        public static string GetTurSegmentNumber(int turSegmentIndex)
        {
            var returnValue = string.Empty;

            // Unlike the air, car and hotel getters, there is no range check here. An index
            // outside the list throws ArgumentOutOfRangeException from the indexer.
            Segment segment = TurSegments[turSegmentIndex];

            if (segment is OtherSegment)
            {
                // Returns the stored segment number, not the TUR-list index.
                returnValue = ((OtherSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Tur Segment Vendor
        /// </summary>
        /// <param name="turSegmentIndex"></param>
        /// <returns></returns>
        public static string GetTurSegmentVendor(int turSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = TurSegments[turSegmentIndex];

            if (segment is OtherSegment)
            {
                // Returns the vendor code exactly as stored on the segment.
                returnValue = ((OtherSegment)segment).VendorCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets TurSegment Status
        /// </summary>
        /// <param name="turSegmentIndex"></param>
        /// <returns></returns>

        public static string GetTurSegmentStatus(int turSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = TurSegments[turSegmentIndex];

            if (segment is OtherSegment)
            {
                // Returns the status code as stored. GetSegmentDescription joins it directly to
                // the passenger count, e.g. "HK2".
                returnValue = ((OtherSegment)segment).SegmentStatusCode;
            }

            return returnValue;
        }


        /// <summary>
        ///     Gets Tour Segment Number of Pax
        /// </summary>
        /// <param name="turSegmentIndex"></param>
        /// <returns></returns>
        public static string GetTurSegmentNumberOfPax(int turSegmentIndex)
        {
            // Starts at 0 and is then set to NumberOfPersons. The result is written with the
            // current culture.
            var returnValue = 0;

            Segment segment = TurSegments[turSegmentIndex];

            if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).NumberOfPersons;
            }

            return returnValue.ToString();
        }

        /// <summary>
        ///     Gets TUR Segment Departure location and date
        /// </summary>
        /// <param name="turSegmentIndex"></param>
        /// <returns></returns>
        public static string GetTurSegmentDepartureLocationAndDate(int turSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = TurSegments[turSegmentIndex];

            if (segment is OtherSegment)
            {
                // Location code and date run together with no separator, e.g. location PAR on 5
                // March gives "PAR05MAR".
                returnValue = ((OtherSegment)segment).StartLocation.Code + ((OtherSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets TUR Segment Fare
        /// </summary>
        /// <param name="turSegmentIndex"></param>
        /// <returns></returns>
        public static string GetTurSegmentRate(int turSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = TurSegments[turSegmentIndex];

            if (segment is OtherSegment)
            {
                // Applies the shared description price pattern, so the first three letters
                // directly followed by digits anywhere in the text are taken.
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                if (rm.Groups["CURRENCY"].Success && rm.Groups["AMOUNT"].Success && rm.Groups["DECIMALAMOUNT"].Success)
                {
                    // The dot is dropped and the parts are joined behind "RT-", so "USD125.50"
                    // gives "RT-USD12550". The three Success checks pass or fail together with the
                    // match as a whole.
                    returnValue = "RT-" + rm.Groups["CURRENCY"].Value + rm.Groups["AMOUNT"].Value + rm.Groups["DECIMALAMOUNT"].Value;
                }
                else
                {
                    returnValue = NA;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets TUR Segment description
        /// </summary>
        /// <param name="turSegmentIndex"></param>
        /// <returns></returns>
        public static string GetTurSegmentDescription(int turSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = TurSegments[turSegmentIndex];

            if (segment is OtherSegment)
            {
                // Returns the full free text of the segment. GetSegmentDescription prints it on
                // its own line.
                returnValue = ((OtherSegment)segment).Description;
            }

            return returnValue;
        }

        #endregion

        #region PnrSur handler

        /// <summary>
        ///     Returns SUR Segments from Booking File
        /// </summary>
        public static List<Segment> SurSegments
        {
            get
            {
                var surSegments = new List<Segment>();

                if (PnrHelper.Instance.RetrieveCurrentBookingFileInfo()?.Segments != null && PnrHelper.Instance.RetrieveCurrentBookingFileInfo().Segments.Any())
                {
                    // Same as the TUR list, but for SegmentSubtype equal to "SUR" exactly. A
                    // missing booking file gives an empty list, and the booking file is fetched up
                    // to three times per access.
                    surSegments = PnrHelper.Instance.RetrieveCurrentBookingFileInfo().Segments.Where(s => s is OtherSegment && ((OtherSegment)s).SegmentSubtype.Equals("SUR")).ToList();
                }

                return surSegments;
            }
        }

        /// <summary>
        ///     Gets SUR Segment Number
        /// </summary>
        /// <param name="surSegmentIndex"></param>
        /// <returns></returns>
        public static string GetSurSegmentNumber(int surSegmentIndex)
        {
            var returnValue = string.Empty;

            // No range check: an index outside the SUR list throws ArgumentOutOfRangeException
            // from the indexer.
            Segment segment = SurSegments[surSegmentIndex];

            if (segment is OtherSegment)
            {
                returnValue = ((OtherSegment)segment).SegmentNumber.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets SUR Segment Vendor
        /// </summary>
        /// <param name="surSegmentIndex"></param>
        /// <returns></returns>
        public static string GetSurSegmentVendor(int surSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = SurSegments[surSegmentIndex];

            if (segment is OtherSegment)
            {
                // Returns the vendor code exactly as stored.
                returnValue = ((OtherSegment)segment).VendorCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Sur Segment status
        /// </summary>
        /// <param name="surSegmentIndex"></param>
        /// <returns></returns>
        public static string GetSurSegmentStatus(int surSegmentIndex)
        {
            var returnValue = string.Empty;
            Segment segment = SurSegments[surSegmentIndex];

            if (segment is OtherSegment)
            {
                // Returns the status code as stored, joined to the passenger count by
                // GetSegmentDescription.
                returnValue = ((OtherSegment)segment).SegmentStatusCode;
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets Sur Segment Number of Pax
        /// </summary>
        /// <param name="surSegmentIndex"></param>
        /// <returns></returns>
        public static string GetSurSegmentNumberOfPax(int surSegmentIndex)
        {
            var returnValue = 0;
            Segment segment = SurSegments[surSegmentIndex];

            if (segment is OtherSegment)
            {
                // NumberOfPersons, written with the current culture.
                returnValue = ((OtherSegment)segment).NumberOfPersons;
            }

            return returnValue.ToString();
        }

        /// <summary>
        ///     Gets SUR Segment Departure location and Date
        /// </summary>
        /// <param name="surSegmentIndex"></param>
        /// <returns></returns>
        public static string GetSurSegmentDepartureLocationAndDate(int surSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = SurSegments[surSegmentIndex];

            if (segment is OtherSegment)
            {
                // Location code and "ddMMM" date run together, e.g. "PAR05MAR".
                returnValue = ((OtherSegment)segment).StartLocation.Code + ((OtherSegment)segment).StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets SUR Segment Rate
        /// </summary>
        /// <param name="surSegmentIndex"></param>
        /// <returns></returns>
        public static string GetSurSegmentRate(int surSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = SurSegments[surSegmentIndex];

            if (segment is OtherSegment)
            {
                Match rm = descriptionParser.Match(((OtherSegment)segment).Description);

                if (rm.Groups["CURRENCY"].Success && rm.Groups["AMOUNT"].Success && rm.Groups["DECIMALAMOUNT"].Success)
                {
                    // Same output as the TUR rate: the dot is dropped behind "RT-", so "USD125.50"
                    // gives "RT-USD12550".
                    returnValue = "RT-" + rm.Groups["CURRENCY"].Value + rm.Groups["AMOUNT"].Value + rm.Groups["DECIMALAMOUNT"].Value;
                }
                else
                {
                    returnValue = NA;
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Gets SUR Segment description
        /// </summary>
        /// <param name="surSegmentIndex"></param>
        /// <returns></returns>
        public static string GetSurSegmentDescription(int surSegmentIndex)
        {
            var returnValue = string.Empty;

            Segment segment = SurSegments[surSegmentIndex];

            if (segment is OtherSegment)
            {
                // Returns the full free text that GetSegmentDescription prints on its own line.
                returnValue = ((OtherSegment)segment).Description;
            }

            return returnValue;
        }

        #endregion


        /// <summary>
        ///  Replace Pnr Supporting variables (PNR.XXX.YYY) with corresponding Value
        /// </summary>
        /// <param name="hostCommand"></param>
        /// <param name="segnum"></param>
        /// <returns></returns>
        public static string ReplaceGroupVariables(string hostCommand, int segnum)
        {
            // A quick exit when no token can be present. hostCommand must not be null, because
            // this call runs outside the try block.
            if (!hostCommand.Contains("%PNR."))
            {
                return hostCommand;
            }

            // The same index goes to the getters of every category. A template that mixes
            // categories therefore reads the air entry, the car entry and so on at that one
            // position, not one booking entry. Tokens are handled in a fixed order: air, car,
            // hotel, SUR, TUR.
            try
            {
                if (hostCommand.Contains(PnrAirVendor))
                {
                    // String.Replace swaps every occurrence of the token, so a token used twice
                    // gets the same value twice. A null getter result removes the token.
                    hostCommand = hostCommand.Replace(PnrAirVendor, SegmentHelper.GetAirSegmentVendor(segnum));
                }

                if (hostCommand.Contains(PnrAirFlightnumber))
                {
                    hostCommand = hostCommand.Replace(PnrAirFlightnumber, SegmentHelper.GetAirSegmentFlightNumber(segnum));
                }

                if (hostCommand.Contains(PnrAirOrigin))
                {
                    // The origin and destination tokens take city codes, not the location codes
                    // that GetSegmentDescription prints.
                    hostCommand = hostCommand.Replace(PnrAirOrigin, SegmentHelper.GetAirSegmentOriginCityCode(segnum));
                }

                if (hostCommand.Contains(PnrAirDestination))
                {
                    hostCommand = hostCommand.Replace(PnrAirDestination, SegmentHelper.GetAirSegmentDestinationCityCode(segnum));
                }

                if (hostCommand.Contains(PnrAirDate))
                {
                    hostCommand = hostCommand.Replace(PnrAirDate, SegmentHelper.GetAirSegmentStartDate(segnum));
                }
                
                if (hostCommand.Contains(PnrAirRate))
                {
                    // May yield a summed fare, a fare basis, an amount from the description, or
                    // NA, depending on the entry. It can throw when the covering quote has no
                    // fares, which the catch below handles.
                    hostCommand = hostCommand.Replace(PnrAirRate, SegmentHelper.GetAirSegmentRate(segnum));
                }

                if (hostCommand.Contains(PnrAirSegmentnumber))
                {
                    hostCommand = hostCommand.Replace(PnrAirSegmentnumber, SegmentHelper.GetAirSegmentNumber(segnum));
                }

                if (hostCommand.Contains(PnrAirClass))
                {
                    hostCommand = hostCommand.Replace(PnrAirClass, SegmentHelper.GetAirSegmentClass(segnum));
                }
                if (hostCommand.Contains(PnrAirStatus))
                {
                    hostCommand = hostCommand.Replace(PnrAirStatus, SegmentHelper.GetAirSegmentStatus(segnum));
                }

                if (hostCommand.Contains(PnrAirDeparturetime))
                {
                    hostCommand = hostCommand.Replace(PnrAirDeparturetime, SegmentHelper.GetAirSegmentDepartureTime(segnum));
                }
                if (hostCommand.Contains(PnrAirArrivaltime))
                {
                    hostCommand = hostCommand.Replace(PnrAirArrivaltime, SegmentHelper.GetAirSegmentArrivalTime(segnum));
                }




                // Car tokens: an index beyond the car list makes each getter return an empty
                // string, so the token is removed rather than left in place.
                if (hostCommand.Contains(PnrCarRate))
                {
                    hostCommand = hostCommand.Replace(PnrCarRate, SegmentHelper.GetCarSegmentRate(segnum));
                }
                
                if (hostCommand.Contains(PnrCarCitycode))
                {                    
                    hostCommand = hostCommand.Replace(PnrCarCitycode, SegmentHelper.GetCarSegmentCityCode(segnum));
                }
                if (hostCommand.Contains(PnrCarCurrency))
                {
                    hostCommand = hostCommand.Replace(PnrCarCurrency, SegmentHelper.GetCarSegmentCurrency(segnum));
                }
                if (hostCommand.Contains(PnrCarCheckindate))
                {
                    hostCommand = hostCommand.Replace(PnrCarCheckindate, SegmentHelper.GetCarSegmentCheckinDate(segnum));
                }
                if (hostCommand.Contains(PnrCarVendor))
                {
                    hostCommand = hostCommand.Replace(PnrCarVendor, SegmentHelper.GetCarSegmentVendor(segnum));
                }
                if (hostCommand.Contains(PnrCarSegmentnumber))
                {
                    hostCommand = hostCommand.Replace(PnrCarSegmentnumber, SegmentHelper.GetCarSegmentNumber(segnum));
                }
                if (hostCommand.Contains(PnrCarStatus))
                {
                    hostCommand = hostCommand.Replace(PnrCarStatus, SegmentHelper.GetCarSegmentStatus(segnum));
                }
                if (hostCommand.Contains(PnrCarNumber))
                {
                    // %PNR.CAR.NUMBER% receives the car count.
                    hostCommand = hostCommand.Replace(PnrCarNumber, SegmentHelper.GetCarSegmentNumberOfCars(segnum));
                }
                if (hostCommand.Contains(PnrCarDropoffdate))
                {
                    hostCommand = hostCommand.Replace(PnrCarDropoffdate, SegmentHelper.GetCarSegmentDropOffDate(segnum));
                }
                if (hostCommand.Contains(PnrCarType))
                {
                    hostCommand = hostCommand.Replace(PnrCarType, SegmentHelper.GetCarSegmentType(segnum));
                }
                if (hostCommand.Contains(PnrCarRateinformation))
                {
                    hostCommand = hostCommand.Replace(PnrCarRateinformation, SegmentHelper.GetCarSegmentRateInformation(segnum));
                }
                if (hostCommand.Contains(PnrCarPickuptime))
                {
                    hostCommand = hostCommand.Replace(PnrCarPickuptime,SegmentHelper.GetCarSegmentPickupTime(segnum));
                }
                if (hostCommand.Contains(PnrCarDropofftime))
                {
                    hostCommand = hostCommand.Replace(PnrCarDropofftime, SegmentHelper.GetCarSegmentDropOffTime(segnum));
                }
                if (hostCommand.Contains(PnrCarCorpdiscountnumber))
                {
                    hostCommand = hostCommand.Replace(PnrCarCorpdiscountnumber, SegmentHelper.GetCarSegmentCorporateDiscountNumber(segnum));
                }
                if (hostCommand.Contains(PnrCarRatecode))
                {
                    hostCommand = hostCommand.Replace(PnrCarRatecode, SegmentHelper.GetCarSegmentRateCode(segnum));
                }
                if (hostCommand.Contains(PnrCarPassengername))
                {
                    hostCommand = hostCommand.Replace(PnrCarPassengername, SegmentHelper.GetCarSegmentPassengerName(segnum));
                }
                if (hostCommand.Contains(PnrCarConfirmationnumber))
                {
                    hostCommand = hostCommand.Replace(PnrCarConfirmationnumber, SegmentHelper.GetCarSegmentConfirmationNumber(segnum));
                }

                // Hotel tokens follow the same rule: an index beyond the hotel list removes the
                // token.
                if (hostCommand.Contains(PnrHotelCitycode))
                {
                    hostCommand = hostCommand.Replace(PnrHotelCitycode, SegmentHelper.GetHotelSegmentCityCode(segnum));
                }
                if (hostCommand.Contains(PnrHotelRate))
                {
                    hostCommand = hostCommand.Replace(PnrHotelRate, SegmentHelper.GetHotelSegmentRate(segnum));
                }
                if (hostCommand.Contains(PnrHotelCurrency))
                {
                    hostCommand = hostCommand.Replace(PnrHotelCurrency, SegmentHelper.GetHotelSegmentCurrency(segnum));
                }
                if (hostCommand.Contains(PnrHotelCheckindate))
                {
                    hostCommand = hostCommand.Replace(PnrHotelCheckindate, SegmentHelper.GetHotelSegmentCheckinDate(segnum));
                }
                if (hostCommand.Contains(PnrHotelCheckincode))
                {
                    hostCommand = hostCommand.Replace(PnrHotelCheckincode, SegmentHelper.GetHotelSegmentCheckinCode(segnum));
                }
                if (hostCommand.Contains(PnrHotelVendor))
                {
                    hostCommand = hostCommand.Replace(PnrHotelVendor, SegmentHelper.GetHotelSegmentVendor(segnum));
                }
                if (hostCommand.Contains(PnrHotelSegmentnumber))
                {
                    hostCommand = hostCommand.Replace(PnrHotelSegmentnumber, SegmentHelper.GetHotelSegmentNumber(segnum));
                }
                if (hostCommand.Contains(PnrHotelRooms))
                {
                    hostCommand = hostCommand.Replace(PnrHotelRooms, SegmentHelper.GetHotelSegmentRooms(segnum));
                }
                if (hostCommand.Contains(PnrHotelNights))
                {
                    hostCommand = hostCommand.Replace(PnrHotelNights, SegmentHelper.GetHotelSegmentNights(segnum));
                }
                if (hostCommand.Contains(PnrHotelPropertytype))
                {
                    hostCommand = hostCommand.Replace(PnrHotelPropertytype, SegmentHelper.GetHotelSegmentPropertyType(segnum));
                }
                if (hostCommand.Contains(PnrHotelStatus))
                {
                    hostCommand = hostCommand.Replace(PnrHotelStatus, SegmentHelper.GetHotelSegmentStatus(segnum));
                }
                if (hostCommand.Contains(PnrHotelName))
                {
                    hostCommand = hostCommand.Replace(PnrHotelName, SegmentHelper.GetHotelSegmentName(segnum));
                }
                if (hostCommand.Contains(PnrHotelRoomtype))
                {
                    hostCommand = hostCommand.Replace(PnrHotelRoomtype, SegmentHelper.GetHotelSegmentRoomType(segnum));
                }
                if (hostCommand.Contains(PnrHotelGuarantee))
                {
                    hostCommand = hostCommand.Replace(PnrHotelGuarantee, SegmentHelper.GetHotelSegmentGuarantee(segnum));
                }
                if (hostCommand.Contains(PnrHotelPassengername))
                {
                    hostCommand = hostCommand.Replace(PnrHotelPassengername, SegmentHelper.GetHotelSegmentPassengerName(segnum));
                }

                // SUR and TUR getters index their lists without a range check. An index beyond
                // either list throws here and jumps to the catch, keeping the replacements made so
                // far and leaving the remaining tokens in the command.
                if (hostCommand.Contains(PnrSurSegmentnumber))
                {                    
                    hostCommand = hostCommand.Replace(PnrSurSegmentnumber, SegmentHelper.GetSurSegmentNumber(segnum));
                }
                if (hostCommand.Contains(PnrSurVendor))
                {
                    hostCommand = hostCommand.Replace(PnrSurVendor, SegmentHelper.GetSurSegmentVendor(segnum));
                }
                if (hostCommand.Contains(PnrSurStatus))
                {
                    hostCommand = hostCommand.Replace(PnrSurStatus, SegmentHelper.GetSurSegmentStatus(segnum));
                }
                if (hostCommand.Contains(PnrSurPassengersNumber))
                {
                    hostCommand = hostCommand.Replace(PnrSurPassengersNumber, SegmentHelper.GetSurSegmentNumberOfPax(segnum));
                }
                if (hostCommand.Contains(PnrSurDepartLocationAndDate))
                {
                    hostCommand = hostCommand.Replace(PnrSurDepartLocationAndDate, SegmentHelper.GetSurSegmentDepartureLocationAndDate(segnum));
                }

                if (hostCommand.Contains(PnrTurSegmentnumber))
                {
                    hostCommand = hostCommand.Replace(PnrTurSegmentnumber, SegmentHelper.GetTurSegmentNumber(segnum));
                }
                if (hostCommand.Contains(PnrTurVendor))
                {
                    hostCommand = hostCommand.Replace(PnrTurVendor, SegmentHelper.GetTurSegmentVendor(segnum));
                }
                if (hostCommand.Contains(PnrTurStatus))
                {
                    hostCommand = hostCommand.Replace(PnrTurStatus, SegmentHelper.GetTurSegmentStatus(segnum));
                }
                if (hostCommand.Contains(PnrTurPassengersNumber))
                {
                    hostCommand = hostCommand.Replace(PnrTurPassengersNumber, SegmentHelper.GetTurSegmentNumberOfPax(segnum));
                }
                if (hostCommand.Contains(PnrTurDepartLocationAndDate))
                {
                    hostCommand = hostCommand.Replace(PnrTurDepartLocationAndDate, SegmentHelper.GetTurSegmentDepartureLocationAndDate(segnum));
                }   
            }
            catch (Exception ex)
            {
                // Any exception from a getter is logged and not rethrown. The caller gets the
                // partly replaced command.
                Tracing.LogError(ex, "Exception replacing segment variables");
            }

            // Returns the command with every token replaced whose getter completed before any
            // exception.
            return hostCommand;
        }

        /// <summary>
        ///  Replace Pnr Supporting variables (PNR.XXX.YYY) with corresponding Value
        /// </summary>
        /// <param name="hostCommand"></param>
        /// <param name="segment"></param>
        /// <returns></returns>
        public static string ReplaceGroupVariables(string hostCommand, Segment segment)
        {
            int segmentIndex;

            // Finds the segment's position in the first category list that holds it, trying air,
            // car, hotel, TUR, then SUR. That position is then used for every category's tokens.
            // For the second car (index 1), %PNR.CAR.VENDOR% gets that car's vendor, while
            // %PNR.AIR.VENDOR% gets the vendor of the second air entry, or an empty string if
            // there is none.
            segmentIndex = AirSegments.IndexOf(segment);
            if (segmentIndex != -1)
            {
                return ReplaceGroupVariables(hostCommand, segmentIndex);
            }

            segmentIndex = CarSegments.IndexOf(segment);
            if (segmentIndex != -1)
            {
                return ReplaceGroupVariables(hostCommand, segmentIndex);
            }

            segmentIndex = HotelSegments.IndexOf(segment);
            if (segmentIndex != -1)
            {
                return ReplaceGroupVariables(hostCommand, segmentIndex);
            }

            segmentIndex = TurSegments.IndexOf(segment);
            if (segmentIndex != -1)
            {
                return ReplaceGroupVariables(hostCommand, segmentIndex);
            }

            segmentIndex = SurSegments.IndexOf(segment);
            if (segmentIndex != -1)
            {
                return ReplaceGroupVariables(hostCommand, segmentIndex);
            }

            // A segment found in no list leaves the command unchanged, placeholders included.
            return hostCommand;
        }

        
    }
}
