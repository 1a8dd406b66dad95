using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Builds the booking file requests (PNRQ) of the PARS hosts and reads their booking file
    /// answers into <see cref="BookingFile"/>.
    /// </summary>
    /// <remarks>
    /// A booking file answer holds RLOC (record locator), one NAM element per passenger (LNN last
    /// name number, FNN first name number, LN last name, FN first name, NR name remark, GRP group
    /// size), one SEG element per air segment (SN number, CC carrier, FN flight number, BC booking
    /// class, DP and AR board and off points, DD date as yyyyMMdd, DT and AT times as HHmm, ST
    /// status, NP seats), the ticketing field as the booking file writer sends it (TKF: F, the
    /// fixed ticketing field of label, action, type, category and the date as yyyyDDD; TX, its
    /// text; or TL, the time limit of airport, airline, time HHmm and date) and errors as
    /// ERR/ERS/TXT. A booking file search answer holds one PNRL element per match (RLOC, NAME,
    /// DATE as yyyyMMdd, NP).
    /// </remarks>
    internal static class BookingFileRetrievalHelper
    {
        internal static XmlNode CreateRetrieveBookingFileRequest(string recordLocator)
        {
            XmlNode request = GeneralHelper.CreateRootNode("PNRQ");
            request.AddNode("RLOC", recordLocator.ToUpper(CultureInfo.InvariantCulture));
            request.AddNode("ROPT", "A");
            return request;
        }

        internal static XmlNode CreateRetrieveCurrentBookingFileRequest()
        {
            XmlNode request = GeneralHelper.CreateRootNode("PNRQ");
            request.AddNode("ROPT", "A");
            return request;
        }

        internal static BookingFile ParseBookingFileResponse(XmlNode response)
        {
            // Every booking file has its ticketing field; Unknown where the answer gives none.
            var bookingFile = new BookingFile { TicketIssue = new BookingFileTicketIssue() };
            if (response == null)
            {
                bookingFile.BookingFileContainsNoData = true;
                return bookingFile;
            }

            foreach (XmlNode error in response.SelectNodes("//ERR/ERS/TXT"))
            {
                bookingFile.RetrievalErrors.Add(error.InnerText.Trim());
            }

            bookingFile.RecordLocator = response.ToString("//RLOC");
            int passengerNumber = 0;
            foreach (XmlNode nameNode in response.SelectNodes("//NAM"))
            {
                var person = new Person
                {
                    PassengerNumber = ++passengerNumber,
                    LastNameNumber = nameNode.ToInt("LNN"),
                    FirstNameNumber = nameNode.ToInt("FNN"),
                    LastName = nameNode.ToString("LN"),
                    FirstName = nameNode.ToString("FN")
                };

                int groupSize = nameNode.ToInt("GRP");
                if (groupSize > 0)
                {
                    person.IsGroup = true;
                    person.NumberOfPassengers = groupSize;
                }

                Fenvato.TravelData.Factory.Elsavan.PassengerHelper.ParseFromRemarks(person, nameNode.ToString("NR"), null);
                bookingFile.PassengerList.Add(person);
            }

            foreach (XmlNode segmentNode in response.SelectNodes("//SEG"))
            {
                var segment = new AirSegment
                {
                    SegmentNumber = segmentNode.ToInt("SN"),
                    Carrier = new AirVendor(segmentNode.ToString("CC")),
                    FlightNumber = segmentNode.ToInt("FN"),
                    BookingClass = segmentNode.ToString("BC"),
                    Origin = new IataLocation(segmentNode.ToString("DP"), LocationType.Airport),
                    Destination = new IataLocation(segmentNode.ToString("AR"), LocationType.Airport),
                    SegmentStatusCode = segmentNode.ToString("ST"),
                    NumberOfSeats = segmentNode.ToInt("NP")
                };

                DateTime date = segmentNode.ToDate("DD");
                if (date != DateTime.MinValue)
                {
                    segment.StartDateTime = date.Add(segmentNode.ToTimeSpan("DT"));
                    segment.EndDateTime = date.Add(segmentNode.ToTimeSpan("AT"));
                }

                bookingFile.SegmentList.Add(segment);
            }

            ParseTicketing(response.SelectSingleNode("//TKF"), bookingFile.TicketIssue);
            bookingFile.BookingFileContainsNoData = string.IsNullOrEmpty(bookingFile.RecordLocator)
                && bookingFile.PassengerList.Count == 0 && bookingFile.SegmentList.Count == 0;
            return bookingFile;
        }

        /// <summary>
        /// The ticketing field in the layout the booking file writer sends it: the action code of
        /// F (T, TAW, TAS, TAX, TRH, TRL) gives the issuance type by the model's converter, its
        /// yyyyDDD date the action date; TL is a ticketing time limit at an airport.
        /// </summary>
        private static void ParseTicketing(XmlNode ticketingNode, BookingFileTicketIssue ticketIssue)
        {
            if (ticketingNode == null)
            {
                return;
            }

            ticketIssue.Text = ticketingNode.ToString("TX");
            string timeLimit = ticketingNode.ToString("TL");
            string field = ticketingNode.ToString("F");
            if (timeLimit != null && timeLimit.Length >= 17)
            {
                ticketIssue.IssuanceType = TicketIssuance.TicketingAtAirport;
                ticketIssue.TicketAtAirport = new IataLocation(timeLimit.Substring(0, 3).Trim(), LocationType.AirportOrCityAirportPreferred);
                if (timeLimit.Substring(3, 3).Trim().Length > 0)
                {
                    ticketIssue.TicketByCarrier = new AirVendor(timeLimit.Substring(3, 3));
                }

                string time = timeLimit.Substring(6, 4).Trim();
                if (timeLimit.Substring(10, 7).Trim().Length == 7)
                {
                    ticketIssue.ActionDateTime = timeLimit.Substring(10, 7).ToJulianDateToDate()
                        .Add(time.Length == 4 ? new TimeSpan(int.Parse(time.Substring(0, 2), CultureInfo.InvariantCulture), int.Parse(time.Substring(2, 2), CultureInfo.InvariantCulture), 0) : TimeSpan.Zero);
                    ticketIssue.ActionDateTimeIsDateOnly = time.Length != 4;
                }
            }
            else if (field != null && field.Length >= 17)
            {
                string action = field.Substring(1, 3).Trim().TrimEnd('/');
                if (Enum.IsDefined(typeof(TicketingType), action))
                {
                    ticketIssue.IssuanceType = TicketingTypeConverter.ToTicketIssuance(TicketingTypeConverter.ToTicketingType(action), Gds.Garrino);
                }

                if (field.Substring(10, 7).Trim().Length == 7)
                {
                    ticketIssue.ActionDateTime = field.Substring(10, 7).ToJulianDateToDate();
                    ticketIssue.ActionDateTimeIsDateOnly = true;
                }
            }

            ticketIssue.TicketHaveBeenIssued = ticketIssue.IssuanceType == TicketIssuance.TicketAlreadyIssued;
        }

        /// <summary>
        /// Reads the answer to a booking file search: the matches, or, when the host went straight
        /// to the one match, that booking file (by its record locator).
        /// </summary>
        internal static BookingFileSearchResultCollection ParseBookingFileSearchResponse(XmlNode response, Gds host)
        {
            var results = new List<BookingFileSearchResult>();
            var errors = new List<string>();
            BookingFile bookingFile = null;
            if (response != null)
            {
                foreach (XmlNode itemNode in response.SelectNodes("//PNRL"))
                {
                    results.Add(new BookingFileSearchResult
                    {
                        Host = host,
                        RecordLocator = itemNode.ToString("RLOC"),
                        PassengerName = itemNode.ToString("NAME"),
                        NumberOfSeats = itemNode.ToInt("NP"),
                        FirstSegmentDate = itemNode.ToDate("DATE")
                    });
                }

                foreach (XmlNode error in response.SelectNodes("//ERR/ERS/TXT"))
                {
                    errors.Add(error.InnerText.Trim());
                }

                if (results.Count == 0 && response.SelectSingleNode("//RLOC") != null)
                {
                    bookingFile = ParseBookingFileResponse(response);
                }
            }

            return new BookingFileSearchResultCollection(results)
            {
                BookingFile = bookingFile,
                Errors = errors.AsReadOnly()
            };
        }
    }
}
