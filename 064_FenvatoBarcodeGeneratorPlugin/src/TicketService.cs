/*
 * Looks up issued e-tickets through the connection's native XML factory and links them to the
 * booking's air segments. GetTicketInformation sends one TicketInfoDisplay_19 request per
 * passenger of the booking file and turns each ETicketNum block in the reply into an IssuedTicket.
 * GetExchangeTicketInformation sends one ETicketRetrieval_15 request for a given ticket number.
 * Both match the reply's flight entries to unflown booking segments by date, origin and
 * destination. For each match they add the segment and a BookingFileHelper time table numbered
 * with that segment's number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Fenvato.Barcode.Generator.Plugin.Helpers;
using Fenvato.Barcode.Generator.Plugin.Model;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Barcode.Generator.Plugin
{
    public class TicketService
    {
        /// <summary>
        /// Format placeholders: {0} is the record locator. {1}, {2} and {3} fill LNameNum, PsgrNum
        /// and AbsNameNum for a single passenger. The request asks only for electronic tickets.
        /// </summary>
        private const string ticketRequest = "<TicketInfoDisplay_19><PNRBFRetrieveMods><PNRAddr><RecLoc>{0}</RecLoc></PNRAddr><RequiredData><PNRDataIDAry><PNRDataID>TA</PNRDataID></PNRDataIDAry></RequiredData></PNRBFRetrieveMods><ValidTicketInfoMods><AssocPsgrs><PsgrAry><Psgr><LNameNum>{1}</LNameNum><PsgrNum>{2}</PsgrNum><AbsNameNum>{3}</AbsNameNum></Psgr></PsgrAry></AssocPsgrs><TicketTypeMod><TicketType>E</TicketType></TicketTypeMod></ValidTicketInfoMods></TicketInfoDisplay_19>";
        /// <summary>
        /// The only placeholder, {0}, is the ticket number to retrieve.
        /// </summary>
        private const string manualTicketRequest = "<ETicketRetrieval_15><EticketRetrievalMods><TicketNumber><TktNum>{0}</TktNum></TicketNumber></EticketRetrievalMods></ETicketRetrieval_15>";

        private ElsavanDesktopFactory factory;

        public TicketService()
        {
            // The connection's factory is read once here; if it is not a ElsavanDesktopFactory the
            // field stays null and every later request call fails.
            factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory;
        }

        #region TicketInformation

        /// <summary>
        /// New methode to get more information in one go.
        /// </summary>
        public List<IssuedTicket> GetTicketInformation(BookingFile bookingFile, string airAvailabilityVersion = "19")
        {
            // Tickets from every passenger's reply are gathered into this one flat list. A booking
            // with no passengers sends no request and returns an empty list.
            var ticketList = new List<IssuedTicket>();
            foreach (var passenger in bookingFile.Passengers)
            {
                var request = string.Format(TicketService.ticketRequest, bookingFile.RecordLocator, passenger.LastNameNumber, passenger.FirstNameNumber, passenger.PassengerNumber);
                var ticketRequest = new XmlDocument();
                ticketRequest.LoadXml(request);

                // The reply is serialised and reloaded into an XmlDocument so that the sibling
                // walk below can use XmlNode navigation.
                var response = factory.SendNativeXmlRequest(ticketRequest).CreateNavigator();

                string xmlResponse = response.OuterXml;

                var responseDocument = new XmlDocument();
                responseDocument.LoadXml(xmlResponse);

                foreach (XmlNode responseTicketNode in responseDocument.SelectNodes("//ValidTicketInfo/ETicketNum"))
                {
                    IssuedTicket ticket = new IssuedTicket();
                    ticket.Segments = new List<AirSegment>();
                    ticket.SegmentTimeTables = new List<SegmentTimeTable>();
                    // Both paths start with "//", so this test looks across the whole reply
                    // document, not just the current node. A block passes whenever any ETicketNum
                    // in the reply has FirstTkNum and AirV.
                    if (responseTicketNode.SelectSingleNode("//ValidTicketInfo/ETicketNum/FirstTkNum") != null && responseTicketNode.SelectSingleNode("//ValidTicketInfo/ETicketNum/AirV") != null)
                    {
                        // The passenger data is expected to sit directly after ETicketNum, with
                        // the first flight entry directly after that. The walk relies on this
                        // sibling order.
                        var passengerInformationNode = responseTicketNode.NextSibling;
                        var flightInformationNode = passengerInformationNode.NextSibling;

                        string ticketNumberFull = responseTicketNode.SelectSingleNode("AirV").InnerText + responseTicketNode.SelectSingleNode("FirstTkNum").InnerText;
                        // LastTkNum is appended only when present and non-empty. For example, AirV
                        // "125", FirstTkNum "1234567890" and LastTkNum "91" give
                        // "1251234567890-91". Without LastTkNum the result is "1251234567890".
                        ticketNumberFull += responseTicketNode.SelectSingleNode("LastTkNum") != null && !string.IsNullOrEmpty(responseTicketNode.SelectSingleNode("LastTkNum").InnerText) ? "-" + responseTicketNode.SelectSingleNode("LastTkNum").InnerText : string.Empty;

                        var passengerNumber = passengerInformationNode.SelectSingleNode("PsgrAry/Psgr/PsgrNum").InnerText;

                        DateTime ticketIssueDate;
                        // If the date is not in yyyyMMdd form, TryParseExact leaves
                        // DateTime.MinValue, and that value is stored without any error.
                        DateTime.TryParseExact(responseTicketNode.SelectSingleNode("VndIssueDt").InnerText, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out ticketIssueDate);
                        ticket.TicketIssueDate = ticketIssueDate;
                        ticket.TicketNumber = ticketNumberFull;
                        ticket.RecordLocator = bookingFile.RecordLocator;
                        ticket.VendorLocators = bookingFile.VendorLocators.ToList();
                        // The first flight node is used without checking its name. Later nodes are
                        // followed only while the next sibling is named AirSegInfo, so any other
                        // element ends the walk.
                        while (flightInformationNode != null)
                        {
                            var origin = flightInformationNode.SelectSingleNode("StartAirp").InnerText;
                            var destination = flightInformationNode.SelectSingleNode("EndAirp").InnerText;
                            var date = flightInformationNode.SelectSingleNode("Dt").InnerText;
                            var flightNumber = flightInformationNode.SelectSingleNode("FltNum").InnerText;

                            // A booking segment matches only when it is not yet flown, starts on
                            // the same yyyyMMdd date, and has the same origin and destination
                            // codes. The first such segment is taken. Reply entries with no match
                            // are skipped and leave no gap in the lists.
                            AirSegment air = bookingFile.AirSegments.FirstOrDefault(s => !s.FlightHaveBeenFlown && s.StartDateTime.ToString("yyyyMMdd").Equals(date) && s.Origin.Code.Equals(origin) && s.Destination.Code.Equals(destination));

                            if (air != null)
                            {
                                ticket.Segments.Add(air);
                                var timetableInfo = BookingFileHelper.GetTimeTableInformation(air, airAvailabilityVersion);
                                // The time table is stamped with the booking segment number so
                                // that each entry in SegmentTimeTables can be paired with its
                                // AirSegment.
                                timetableInfo.SegmentNumber = air.SegmentNumber;
                                ticket.SegmentTimeTables.Add(timetableInfo);
                            }
                            if (flightInformationNode.NextSibling != null && flightInformationNode.NextSibling.Name == "AirSegInfo")
                            {
                                flightInformationNode = flightInformationNode.NextSibling;
                            }
                            else
                            {
                                flightInformationNode = null;
                            }
                        }

                        ticket.PassengerFullName = responseTicketNode.SelectSingleNode("Name").InnerText;
                        ticketList.Add(ticket);
                    }
                }
            }
            return ticketList;
        }

        /// <summary>
        /// This method does not look up by passenger. It fetches one ticket by number and returns
        /// it in a one-element list. It returns null instead of a list when the reply lacks AirV or
        /// FirstTkNum.
        /// </summary>
        public List<IssuedTicket> GetExchangeTicketInformation(string ticketNumber, BookingFile bookingFile, string airAvailabilityVersion = "19")
        {
            var ticketList = new List<IssuedTicket>();
            var request = string.Format(TicketService.manualTicketRequest, ticketNumber);
            var ticketRequest = new XmlDocument();
            ticketRequest.LoadXml(request);
            IssuedTicket ticket = new IssuedTicket();

            var response = factory.SendNativeXmlRequest(ticketRequest).CreateNavigator();
            if (response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/FirstTkNum") != null && response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/AirV") != null)
            {
                // Unlike GetTicketInformation, this ticket number never includes a LastTkNum
                // range.
                ticket.TicketNumber = response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/AirV").Value + response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/FirstTkNum").Value;
            }
            else
            {
                return null;
            }
            // Name and issue date are optional here. When they are missing, the ticket keeps a
            // null name and a default date.
            if (response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/Name") != null)
            {
                ticket.PassengerFullName = response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/Name").Value;
            }
            if (response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/VndIssueDt") != null)
            {
                DateTime ticketIssueDate;
                DateTime.TryParseExact(response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/VndIssueDt").Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out ticketIssueDate);
                ticket.TicketIssueDate = ticketIssueDate;
            }
            ticket.RecordLocator = bookingFile.RecordLocator;
            ticket.VendorLocators = bookingFile.VendorLocators.ToList();

            // Every AirSegInfo under EticketRetrieval is visited in document order. Each entry is
            // matched with the same unflown, same-date and same-route rule as in
            // GetTicketInformation.
            var segmentList = response.Select("//ETicketRetrieval_15/EticketRetrieval/AirSegInfo");
            ticket.Segments = new List<AirSegment>();
            ticket.SegmentTimeTables = new List<SegmentTimeTable>();
            foreach (XPathNavigator flightInformationNode in segmentList)
            {
                var origin = flightInformationNode.SelectSingleNode(".//StartAirp").Value;
                var destination = flightInformationNode.SelectSingleNode(".//EndAirp").Value;
                var date = flightInformationNode.SelectSingleNode(".//Dt").Value;
                var flightNumber = flightInformationNode.SelectSingleNode(".//FltNum").Value;

                AirSegment air = bookingFile.AirSegments.FirstOrDefault(s => !s.FlightHaveBeenFlown && s.StartDateTime.ToString("yyyyMMdd").Equals(date) && s.Origin.Code.Equals(origin) && s.Destination.Code.Equals(destination));

                if (air != null)
                {
                    ticket.Segments.Add(air);
                    var timetableInfo = BookingFileHelper.GetTimeTableInformation(air, airAvailabilityVersion);
                    timetableInfo.SegmentNumber = air.SegmentNumber;
                    ticket.SegmentTimeTables.Add(timetableInfo);
                }
            }
            ticketList.Add(ticket);
            return ticketList;
        }

        /// <summary>
        /// Returns the Fare text from an ETicketRetrieval_15 reply, or an empty string when it has
        /// no Fare node.
        /// </summary>
        private string ParseFareAmount(XPathNavigator response)
        {
            if (response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/Fare") != null)
            {
                return response.SelectSingleNode("//ETicketRetrieval_15/EticketRetrieval/ETicketNum/Fare").Value;
            }
            return String.Empty;
        }

        /// <summary>
        /// Replaces ticket.Segments with the booking segments that match each
        /// ValidTicketInfo/AirSegInfo entry in the reply, using the same date and route rule as
        /// above. It builds no time tables and leaves SegmentTimeTables as it was.
        /// </summary>
        private void GetSegmentInformation(XPathNavigator response, IssuedTicket ticket, BookingFile bookingFile)
        {
            var segmentList = response.Select("//ValidTicketInfo/AirSegInfo");
            ticket.Segments = new List<AirSegment>();
            foreach (XPathNavigator flightInformationNode in segmentList)
            {
                var origin = flightInformationNode.SelectSingleNode(".//StartAirp").Value;
                var destination = flightInformationNode.SelectSingleNode(".//EndAirp").Value;
                var date = flightInformationNode.SelectSingleNode(".//Dt").Value;
                var flightNumber = flightInformationNode.SelectSingleNode(".//FltNum").Value;

                AirSegment air = bookingFile.AirSegments.FirstOrDefault(s => !s.FlightHaveBeenFlown && s.StartDateTime.ToString("yyyyMMdd").Equals(date) && s.Origin.Code.Equals(origin) && s.Destination.Code.Equals(destination));

                if (air != null)
                {
                    ticket.Segments.Add(air);
                }
            }
        }

        #endregion TicketInformation
    }
}
