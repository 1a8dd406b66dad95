using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;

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
    /// status, NP seats) and errors as ERR/ERS/TXT. A booking file search answer holds one PNRL
    /// element per match (RLOC, NAME, DATE as yyyyMMdd, NP).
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
            var bookingFile = new BookingFile();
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

            bookingFile.BookingFileContainsNoData = string.IsNullOrEmpty(bookingFile.RecordLocator)
                && bookingFile.PassengerList.Count == 0 && bookingFile.SegmentList.Count == 0;
            return bookingFile;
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
