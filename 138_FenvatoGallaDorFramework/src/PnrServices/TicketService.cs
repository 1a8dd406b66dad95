/*
 * Collects ticket details for the booking that is currently open. GetCurrentPnrTicketInfo reads
 * ticket numbers from the "*HTE" terminal display and sends one e-ticket retrieval XML request per
 * number. It parses each reply into a TicketInfo and matches segments and the vendor locator
 * against the current booking file. GetTicketInfoOld instead sends a per-passenger
 * TicketInfoDisplay_10 request, builds tickets in ConstructTicket from the reply and the booking's
 * filed fares, and in Apollo mode completes them from terminal text via
 * CompleteAdditionalTicketInfo and FillTicket. Both paths read the travel data service and the
 * booking file service supplied to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.PNRBuilderCustomModel;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.GallaDor.Framework.PnrServices
{
    public class TicketService : ITicketService
    {
        /// <summary>
        /// Only stores the services. The current factory and current booking file are read from
        /// them on each call, so every call works on whatever booking is open at that moment.
        /// </summary>
        public TicketService(ITraveldataService traveldataService, IBookingFileService bookingFileService)
        {
            this.traveldataService = traveldataService;
            this.bookingFileService = bookingFileService;
        }

        /// <summary>
        /// The result lists tickets in the order their numbers came from the display and skips
        /// numbers whose reply holds no ticket. It is empty when the display lists no numbers.
        /// </summary>
        public List<TicketInfo> GetCurrentPnrTicketInfo()
        {
            var ticketInfoList = new List<TicketInfo>();
            var ticketNumbers = GetTotalTicketNumbers();
            if (ticketNumbers != null)
            {
                foreach (var tn in ticketNumbers)
                {
                    var ticket = GetTicketByNumber(tn);
                    if (ticket != null)
                    {
                        // ParseTicket does not read the ticket number from the reply, so the
                        // number that was requested is stamped on the ticket here.
                        ticket.TicketNumer = tn;
                    }

                    if (ticket != null)
                    {
                        ticketInfoList.Add(ticket);
                    }
                }
            }

            return ticketInfoList;
        }

        private TicketInfo? GetTicketByNumber(string ticketNumber)
        {
            // The number is placed in the TktNum element of the ticketRequest template.
            var request = string.Format(ticketRequest, ticketNumber);

            // The travel data service gives null when the current factory is of another type, and
            // the next call on it would then throw.
            ElsavanDesktopFactory CurrentFactory = traveldataService.CurrentFactory;
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(request);
            XPathNavigator nav = CurrentFactory.SendNativeXmlRequest(xdoc).CreateNavigator();
            return ParseTicket(nav);
        }

        /// <summary>
        /// A reply with no ETicketNum/Name node counts as "no ticket" and gives null. Segments and
        /// form of payment are filled first, then the single-valued fields, each only when its node
        /// exists.
        /// </summary>
        private TicketInfo? ParseTicket(XPathNavigator response)
        {
            if (response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/ETicketNum/Name") != null)
            {
                TicketInfo ticket = new TicketInfo();

                FillSegmentInformation(response, ticket);

                FillFormOfPayment(response, ticket);

                // The slash in the name becomes a comma and a space, so "SMITH/JOHN" is stored as
                // "SMITH, JOHN".
                ticket.CardHolderName = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/ETicketNum/Name").Value.Replace("/", ", ");
                // The endorsement is the text of the FreeText entry whose InfoType is 0010.
                var endorsement = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/FreeText[InfoType = '0010']/IFTdataAry/Text");

                if (endorsement != null)
                {
                    ticket.Endorsement1 = endorsement.Value;
                }

                var platingNode = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/ETicketNum/AirV");

                if (platingNode != null)
                {
                    // AirV holds a numeric airline number here. It is turned into a carrier code
                    // through the embedded CSV, or "NA" when the number is not listed.
                    ticket.PlatingCarrier = GetAirlineByNumber(platingNode.Value);
                }

                var total = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/GenQuoteDetails/TotAmt");
                if (total != null)
                {
                    // The amount arrives in hundredths, so "12345" becomes 123.45 and is written
                    // "123.45", and "500" becomes "05.00". Parsing and formatting both use the
                    // current culture.
                    if (double.TryParse(total.Value, out double totalValue))
                    {
                        ticket.TotalAmount = (totalValue / 100).ToString("00.00");
                    }
                    else
                    {
                        // Text that does not parse as a number is kept as it came.
                        ticket.TotalAmount = total.Value;
                    }
                }

                var constructionNode = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/FareConstruction/FareConstructText");
                if (constructionNode != null)
                {
                    ticket.FareConstructText = constructionNode.Value;
                }

                var tourNode = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/TourCode/Rules");
                if (tourNode != null)
                {
                    ticket.TourCode = tourNode.Value;
                }

                var pccNode = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/OriginationData/PCC");
                if (pccNode != null)
                {
                    ticket.TicketingPCC = pccNode.Value;
                }

                // The locator is the first vendor locator whose vendor code equals the plating
                // carrier just resolved.
                var vendorLocator = bookingFileService.CurrentBookingFile.VendorLocators.FirstOrDefault(v => v.Vendor.Code.Equals(ticket.PlatingCarrier));

                if (vendorLocator != null)
                {
                    ticket.VendorLocator = vendorLocator.RecordLocator;
                }

                var issue = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/ETicketNum/VndIssueDt");
                if (issue != null)
                {
                    ticket.IssueDate = issue.Value;
                }

                return ticket;
            }

            return null;
        }

        /// <summary>
        /// A CreditCardFOP node takes precedence, and OtherFOP is read only when no credit card
        /// node exists. A reply with neither leaves all payment fields untouched.
        /// </summary>
        private void FillFormOfPayment(XPathNavigator response, TicketInfo ticket)
        {
            if (response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/CreditCardFOP") != null)
            {
                var fopType = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/CreditCardFOP/ID");
                if (fopType != null)
                {
                    ticket.FOPType = fopType.Value;
                }

                var cardNumber = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/CreditCardFOP/Acct");
                if (cardNumber != null)
                {
                    // Surrounding spaces in the account number are trimmed away.
                    ticket.CardNumber = cardNumber.Value.Trim();
                }

                var vendor = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/CreditCardFOP/Vnd");
                if (vendor != null)
                {
                    ticket.Vendor = vendor.Value;
                }

                var expiry = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/CreditCardFOP/ExpDt");
                if (expiry != null)
                {
                    // The expiry is left-padded to four characters, so "125" becomes "0125".
                    ticket.Expiry = expiry.Value.PadLeft(4, '0');
                }
            }
            else if (response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/OtherFOP") != null)
            {
                var fopType = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/OtherFOP/ID");
                if (fopType != null)
                {
                    ticket.FOPType = fopType.Value;
                    // Code "05" takes the invoice, "99" is stored as "04", and any other code is
                    // kept unchanged.
                    if (ticket.FOPType.Equals("05"))
                    {
                        // For FOP "05" the invoice is read from the Additional 0005 node, when
                        // that node is present.
                        var invoice = response.SelectSingleNode("//ETicketRetrieval_10/EticketRetrieval/OtherFOP/AdditionalInfoAry/Additional[InfoType = '0005']/Dt");
                        if (invoice != null)
                        {
                            ticket.InvoiceNumber = invoice.Value;
                        }
                    }
                    else if (ticket.FOPType.Equals("99"))
                    {
                        ticket.FOPType = "04";
                    }
                }
            }
        }

        /// <summary>
        /// Each AirSegInfo reply node is expected to carry StartAirp, EndAirp, Dt and FltNum
        /// children. It is kept only when an unflown booking segment matches on all four. Unmatched
        /// reply segments are dropped, and the list is always replaced, even with an empty one.
        /// </summary>
        private void FillSegmentInformation(XPathNavigator response, TicketInfo ticket)
        {
            var airSegmentInfoNodes = response.Select("//ETicketRetrieval_10/EticketRetrieval/AirSegInfo");
            ticket.AirSegments = new List<AirSegment>();
            foreach (XPathNavigator airSegment in airSegmentInfoNodes)
            {
                var origin = airSegment.SelectSingleNode(".//StartAirp").Value;
                var destination = airSegment.SelectSingleNode(".//EndAirp").Value;
                var date = airSegment.SelectSingleNode(".//Dt").Value;
                var flightNum = airSegment.SelectSingleNode(".//FltNum").Value;
                // The booking date is rendered as yyyyMMdd, so Dt must be eight digits in
                // year-month-day order. The flight number is compared through its ToString form.
                // The first matching unflown segment wins.
                var matchingSegment = bookingFileService.CurrentBookingFile.AirSegments.FirstOrDefault(s => !s.FlightHaveBeenFlown &&
                s.StartDateTime.ToString("yyyyMMdd").Equals(date) &&
                s.Origin.Code.Equals(origin) &&
                s.Destination.Code.Equals(destination) &&
                s.FlightNumber.ToString().Equals(flightNum));

                if (matchingSegment != null)
                {
                    ticket.AirSegments.Add(matchingSegment);
                }
            }
        }

        /// <summary>
        /// Path that builds one request per passenger of the given booking and, in Apollo mode,
        /// completes the tickets from terminal displays. The result is empty when there is no
        /// current factory.
        /// </summary>
        public List<TicketInfo> GetTicketInfoOld(BookingFile bookingFile)
        {
            // The explicit cast throws when the current factory is a different non-null type. A
            // null factory passes through and skips all the work below.
            ElsavanFactory factory = (ElsavanFactory)this.traveldataService.CurrentFactory;
            List<TicketInfo> tickets = new List<TicketInfo>();

            if (factory != null)
            {
                var pnr = bookingFile;
                foreach (Person pax in pnr.Passengers)
                {
                    XmlDocument req = GenerateTicketRequest(pax, pnr.RecordLocator);
                    // A non-null first reply leads to a second send of the same request, and that
                    // second reply is the one converted and parsed.
                    if (factory.SendNativeXmlRequest(req) != null)
                    {
                        var xRes = factory.SendNativeXmlRequest(req).ConvertToXElement();
                        // The passenger name is passed as "Last, First", and it becomes the card
                        // holder name of every ticket found in that reply.
                        ConstructTicket((pax.LastName + ", " + pax.FirstName), xRes, tickets, pnr);
                    }
                }

                if (factory.ApolloMode)
                {
                    // Completion runs after every passenger has been processed, so it can match
                    // display lines against all tickets built so far.
                    CompleteAdditionalTicketInfo(tickets, factory);
                }
            }

            return tickets;
        }

        /// <summary>
        /// Sends "*HTE" and reads the ticket numbers from the lines it returns. A "TKT: " line,
        /// shown when a single ticket is displayed, adds its number with the spaces removed, so
        /// "TKT: 125 1234 567890" gives "1251234567890", and reading stops there. Otherwise each
        /// "*TEnnn" list line adds its trailing number.
        /// </summary>
        private List<string>? GetTotalTicketNumbers()
        {
            var res = ((CommunicationFactory)traveldataService.CurrentFactory).SendTerminalCommand("*HTE", "MD", string.Empty, ")>", string.Empty, true);
            List<string> ticketNumbers = new List<string>();
            foreach (var it in res)
            {
                Match m = Regex.Match(it, @"TKT\:\s(?<TICKET>\d\d\d\s\d\d\d\d\s\d\d\d\d\d\d)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    var number = m.Groups["TICKET"].Value.Replace(" ", string.Empty);
                    ticketNumbers.Add(number);
                    break;
                }

                // NUMBER allows zero digits, so a list line without a number adds an empty string.
                Match m2 = Regex.Match(it, @"(?<COMMAND>\*TE\d\d\d)·\s*[A-Z//]*\s*(?<NUMBER>\d*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                if (m2.Success)
                {
                    var number = m2.Groups["NUMBER"].Value;
                    ticketNumbers.Add(number);
                }
            }

            return ticketNumbers;
        }

        /// <summary>
        /// Reads the same "*HTE" display as GetTotalTicketNumbers. A "TKT:" line means a single
        /// ticket is shown, so the whole display is fed to FillTicket for that ticket and reading
        /// stops. Each "*TEnnn" line instead runs that command and feeds its own output to
        /// FillTicket. In both cases a ticket is matched by number, ignoring case, or created and
        /// added to the list when none matches.
        /// </summary>
        private void CompleteAdditionalTicketInfo(List<TicketInfo> dicTics, ElsavanFactory factory)
        {
            ReadOnlyCollection<string> output = ((CommunicationFactory)factory).SendTerminalCommand("*HTE", "MD", string.Empty, ")>", string.Empty, true);

            foreach (var it in output)
            {
                Match m = Regex.Match(it, @"TKT\:\s(?<TICKET>\d\d\d\s\d\d\d\d\s\d\d\d\d\d\d)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

                if (m.Success)
                {
                    string responseTicketNumber = m.Groups["TICKET"].Value.Replace(" ", string.Empty);
                    var tick = dicTics.FirstOrDefault(t => t.TicketNumer.Equals(responseTicketNumber, StringComparison.InvariantCultureIgnoreCase));
                    if (tick != null)
                    {
                        FillTicket(bookingFileService.CurrentBookingFile, tick, output);
                    }
                    else
                    {
                        tick = new TicketInfo();
                        tick.TicketNumer = responseTicketNumber;
                        dicTics.Add(tick);
                        FillTicket(bookingFileService.CurrentBookingFile, tick, output);
                    }

                    break;
                }

                Match m2 = Regex.Match(it, @"(?<COMMAND>\*TE\d\d\d)·\s*[A-Z//]*\s*(?<NUMBER>\d*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                if (m2.Success)
                {
                    // The captured "*TEnnn" text is sent as a terminal command of its own to get
                    // that ticket's detail display.
                    var ouputTicket = ((CommunicationFactory)factory).SendTerminalCommand(m2.Groups["COMMAND"].Value, "MD", string.Empty, ")>", string.Empty, true);
                    string responseTicketNumber = m2.Groups["NUMBER"].Value;
                    var tick = dicTics.FirstOrDefault(t => t.TicketNumer.Equals(responseTicketNumber, StringComparison.InvariantCultureIgnoreCase));
                    if (tick == null)
                    {
                        tick = new TicketInfo();
                        tick.TicketNumer = responseTicketNumber;
                        dicTics.Add(tick);
                    }

                    FillTicket(bookingFileService.CurrentBookingFile, tick, ouputTicket);
                }
            }
        }

        /// <summary>
        /// Matches a segment line: a date such as "12MAR", then two three-character city codes
        /// written together, with the segment number taken as the last single digit on the line
        /// because the wildcard before it is greedy.
        /// </summary>
        private static readonly Regex TicketSegmentRegex = new(@".*(?<DATE>\d{1,2}\w\w\w)\s(?<ORG>\w{3})(?<DTN>\w{3}).*(?<SEGMENTNUMBER>\d)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Scans display lines to fill a ticket. Segment lines are attached only when the ticket
        /// had no segment list on entry. That flag is computed once, so after the list is created
        /// here every later segment line is still attached. Other lines go through an if-else
        /// chain: RLOC, PSEUDO/PLATING CARRIER, TOUR CODE, ISSUED, TOTAL. Locator, PCC, carrier and
        /// tour code are overwritten by later lines, while endorsement, issue date and total are
        /// set only while still empty.
        /// </summary>
        private static void FillTicket(BookingFile currentBf, TicketInfo ticketToComplete, ReadOnlyCollection<string> lines)
        {
            bool attachSegment = ticketToComplete.AirSegments != null;
            foreach (string line in lines)
            {
                Match segmentMatched = TicketSegmentRegex.Match(line);
                if (segmentMatched.Success && !attachSegment)
                {
                    try
                    {
                        ticketToComplete.AirSegments ??= new List<AirSegment>();

                        // A non-numeric digit group or several segments with the same number throw
                        // here. The exception is logged and the line is skipped.
                        int segnum = int.Parse(segmentMatched.Groups["SEGMENTNUMBER"].Value);
                        AirSegment seg = currentBf.AirSegments.SingleOrDefault(s => s.SegmentNumber == segnum);
                        if (seg != null)
                        {
                            ticketToComplete.AirSegments.Add(seg);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }

                    // A line handled as a segment is not tested against any other pattern.
                    continue;
                }

                // The endorsement is taken from the line that follows a TOTAL line. IndexOf finds
                // the first line with equal text, so repeated identical lines resolve to the first
                // occurrence.
                if (Regex.Match(line, @"^TOTAL\s+\w{3}\s+\d+").Success && string.IsNullOrEmpty(ticketToComplete.Endorsement1))
                {
                    int nextLineIndex = lines.IndexOf(line) + 1;
                    if (nextLineIndex < lines.Count)
                    {
                        ticketToComplete.Endorsement1 = lines[nextLineIndex].Trim();
                    }
                }

                // RLOC is followed by optional spaces, any two characters and a whitespace
                // character. The locator is the run of letters and digits after that.
                Match m = Regex.Match(line, @"RLOC\s*..\s(?<RECLOC>[A-Z0-9]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                if (m.Success)
                {
                    ticketToComplete.VendorLocator = m.Groups["RECLOC"].Value;
                }
                else
                {
                    Match m2 = Regex.Match(line, @"PSEUDO\:\s(?<PCC>[A-Z0-9]*)\s*PLATING\sCARRIER:\s(?<CARRIER>..)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                    if (m2.Success)
                    {
                        ticketToComplete.TicketingPCC = m2.Groups["PCC"].Value;
                        ticketToComplete.PlatingCarrier = m2.Groups["CARRIER"].Value;
                    }
                    else
                    {
                        Match m3 = Regex.Match(line, @"TOUR\sCODE\:\s(?<TOURCODE>[A-Z0-9]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                        if (m3.Success)
                        {
                            ticketToComplete.TourCode = m3.Groups["TOURCODE"].Value;
                        }
                        else
                        {
                            Match m4 = Regex.Match(line, @"ISSUED:\s(?<ISSUEDATE>\d{1,2}\w{3}\d{2})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            // An ISSUED line whose date is already set is not consumed and falls
                            // through to the TOTAL test.
                            if (m4.Success && string.IsNullOrEmpty(ticketToComplete.IssueDate))
                            {
                                ticketToComplete.IssueDate = m4.Groups["ISSUEDATE"].Value;
                            }
                            else
                            {
                                // The whole line must be TOTAL, a three-letter code and an amount.
                                // The amount is kept as text, so "TOTAL USD 512.30" gives
                                // "512.30".
                                Match m5 = Regex.Match(line, @"^TOTAL\s\w{3}\s*(?<AMOUNT>\d*\.{0,1}\d*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                                if (m5.Success && string.IsNullOrEmpty(ticketToComplete.TotalAmount))
                                {
                                    ticketToComplete.TotalAmount = m5.Groups["AMOUNT"].Value;
                                }
                            }
                        }
                    }
                }
            }

            // A ticket with no payment type after the scan gets "4".
            if (string.IsNullOrEmpty(ticketToComplete.FOPType))
            {
                ticketToComplete.FOPType = "4";
            }
        }

        /// <summary>
        /// Builds a TicketInfoDisplay_10 request that retrieves the current booking with data ID
        /// "TA" and asks for electronic ("E") tickets of one passenger. That passenger is
        /// identified by three numbers, each written with two digits, so 3 becomes "03".
        /// </summary>
        private XmlDocument GenerateTicketRequest(Person pax, string recLoc)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlNode rootNode = xDoc.CreateElement("TicketInfoDisplay_10");
            xDoc.AppendChild(rootNode);
            XmlNode pNRBFRetrieveModsNode = xDoc.CreateElement("PNRBFRetrieveMods");
            rootNode.AppendChild(pNRBFRetrieveModsNode);
            XmlNode currentPNRNode = xDoc.CreateElement("CurrentPNR");
            pNRBFRetrieveModsNode.AppendChild(currentPNRNode);
            XmlNode requiredDataNode = xDoc.CreateElement("RequiredData");
            pNRBFRetrieveModsNode.AppendChild(requiredDataNode);
            XmlNode pNRDataIDArysNode = xDoc.CreateElement("PNRDataIDAry");
            requiredDataNode.AppendChild(pNRDataIDArysNode);
            XmlNode pNRDataIDNode = xDoc.CreateElement("PNRDataID");
            pNRDataIDArysNode.AppendChild(pNRDataIDNode);

            pNRDataIDNode.AppendChild(xDoc.CreateTextNode("TA"));

            XmlNode validTicketInfoModsNode = xDoc.CreateElement("ValidTicketInfoMods");
            rootNode.AppendChild(validTicketInfoModsNode);
            XmlNode assocPsgrsNode = xDoc.CreateElement("AssocPsgrs");
            validTicketInfoModsNode.AppendChild(assocPsgrsNode);
            XmlNode psgrAry = xDoc.CreateElement("PsgrAry");
            assocPsgrsNode.AppendChild(psgrAry);
            XmlNode psgrNode = xDoc.CreateElement("Psgr");
            psgrAry.AppendChild(psgrNode);
            XmlNode lnameNumNode = xDoc.CreateElement("LNameNum");
            psgrNode.AppendChild(lnameNumNode);
            XmlNode psgrNumNode = xDoc.CreateElement("PsgrNum");
            psgrNode.AppendChild(psgrNumNode);
            XmlNode absNameNumNode = xDoc.CreateElement("AbsNameNum");
            psgrNode.AppendChild(absNameNumNode);
            lnameNumNode.AppendChild(xDoc.CreateTextNode(pax.LastNameNumber.ToString("00")));
            psgrNumNode.AppendChild(xDoc.CreateTextNode(pax.FirstNameNumber.ToString("00")));
            absNameNumNode.AppendChild(xDoc.CreateTextNode(pax.PassengerNumber.ToString("00")));
            XmlNode ticketTypeModNode = xDoc.CreateElement("TicketTypeMod");
            validTicketInfoModsNode.AppendChild(ticketTypeModNode);
            XmlNode ticketTypeNode = xDoc.CreateElement("TicketType");
            ticketTypeModNode.AppendChild(ticketTypeNode);
            ticketTypeNode.AppendChild(xDoc.CreateTextNode("E"));

            return xDoc;
        }

        /// <summary>
        /// Pairs the i-th GenQuoteDetails with the i-th ETicketNum, EndorsementBox and
        /// FareConstruction in document order. The XmlNodeList indexer gives null past its end,
        /// which the endorsement check allows for. The form of payment is found by ticket number
        /// instead. A ticket is added only when its ETicketNum has both AirV and FirstTkNum.
        /// </summary>
        private void ConstructTicket(string psgName, XElement xRes, List<TicketInfo> dicTics, BookingFile bookingFile)
        {
            XmlDocument res = new XmlDocument();
            res.LoadXml(xRes.ToString());

            var xETicket = res.GetElementsByTagName("ETicketNum");
            var xGenQuoteDetails = res.GetElementsByTagName("GenQuoteDetails");
            var xEndorsement = res.GetElementsByTagName("EndorsementBox");
            var xFareConstruction = res.GetElementsByTagName("FareConstruction");

            var xOtherFOP = res.GetElementsByTagName("OtherFOP");

            var xCreditCardFOP = res.GetElementsByTagName("CreditCardFOP");

            for (int i = 0; i < xGenQuoteDetails.Count; i++)
            {
                var xGenQuote = xGenQuoteDetails[i];
                var xETic = xETicket[i];
                var xEnd = xEndorsement[i];
                var xFConst = xFareConstruction[i];
                var xFOP = GetTargetNode(xETic.SelectSingleNode("FirstTkNum").InnerText, xOtherFOP, xCreditCardFOP);
                TicketInfo tic = new TicketInfo();

                if (xGenQuote.SelectSingleNode("TotAmt") != null)
                {
                    tic.TotalAmount = xGenQuote.SelectSingleNode("TotAmt").InnerText;
                }

                if (xGenQuote.SelectSingleNode("BaseFareAmt") != null)
                {
                    tic.BaseAmount = xGenQuote.SelectSingleNode("BaseFareAmt").InnerText;
                }

                if (xEnd != null && xEnd.SelectSingleNode("Endors1") != null)
                {
                    tic.Endorsement1 = xEnd.SelectSingleNode("Endors1").InnerText;
                }

                if (xFConst.SelectSingleNode("FareConstructText") != null)
                {
                    tic.FareConstructText = xFConst.SelectSingleNode("FareConstructText").InnerText;
                }

                tic.CardHolderName = psgName;

                if (xFOP != null && xFOP.SelectSingleNode("ID") != null)
                {
                    tic.FOPType = xFOP.SelectSingleNode("ID").InnerText;
                }

                // FOPID is used only when no ID child gave a type.
                if (xFOP != null && tic.FOPType == null && xFOP.SelectSingleNode("FOPID") != null)
                {
                    tic.FOPType = xFOP.SelectSingleNode("FOPID").InnerText;
                }

                if (xFOP != null && xFOP.SelectSingleNode("Acct") != null)
                {
                    // An account number shorter than 16 characters is replaced by the booking's
                    // own card number when one exists. Otherwise the card number stays unset.
                    if (xFOP.SelectSingleNode("Acct").InnerText.Length < 16)
                    {
                        if (bookingFile != null && bookingFile.FormOfPayment != null && bookingFile.FormOfPayment.CreditCardNumber != null)
                        {
                            tic.CardNumber = bookingFile.FormOfPayment.CreditCardNumber;
                        }
                    }
                    else
                    {
                        tic.CardNumber = xFOP.SelectSingleNode("Acct").InnerText;
                    }
                }

                if (xFOP != null && xFOP.SelectSingleNode("ExpDt") != null)
                {
                    tic.Expiry = xFOP.SelectSingleNode("ExpDt").InnerText;
                    // A four-digit month-year expiry becomes the first day of that month in
                    // ddMMMyy form, with the month name in the current culture. Any other text is
                    // kept as read.
                    if (DateTime.TryParseExact(tic.Expiry, "MMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var expirationDate))
                    {
                        tic.Expiry = expirationDate.ToString("ddMMMyy");
                    }
                }

                if (xFOP != null && xFOP.SelectSingleNode("Vnd") != null)
                {
                    tic.Vendor = xFOP.SelectSingleNode("Vnd").InnerText;
                }

                // The invoice number is read only for payment types "01" and "05", from the first
                // AddlDataID's Dt.
                if (xFOP != null && xFOP.SelectSingleNode("AddlDataIDAry") != null && !string.IsNullOrEmpty(tic.FOPType) &&
                    (tic.FOPType.Equals("01") || tic.FOPType.Equals("05"))
                   )
                {
                    if (xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID") != null && xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("Dt") != null)
                    {
                        tic.InvoiceNumber = xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("Dt").InnerText;
                        if (tic.FOPType == null && xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("ID") != null)
                        {
                            tic.FOPType = xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("ID").InnerText;
                        }
                    }
                }

                if (xETic.SelectSingleNode("Dt") != null)
                {
                    tic.IssueDate = xETic.SelectSingleNode("Dt").InnerText;
                    // Parsing uses the current culture. A value without a year gets the current
                    // year, so a date that lands after now is moved back one year before it is
                    // written as ddMMMyy.
                    if (DateTime.TryParse(tic.IssueDate, out var dtIssueDate))
                    {
                        var dtNow = DateTime.Now;
                        if (dtIssueDate > dtNow)
                        {
                            dtIssueDate = dtIssueDate.AddYears(-1);
                        }

                        tic.IssueDate = dtIssueDate.ToString("ddMMMyy");
                    }
                }

                if (xETic.SelectSingleNode("AirV") != null && xETic.SelectSingleNode("FirstTkNum") != null)
                {
                    // The ticket number is AirV followed directly by FirstTkNum. That combined
                    // number is what filed fares are matched against.
                    tic.TicketNumer = xETic.SelectSingleNode("AirV").InnerText + xETic.SelectSingleNode("FirstTkNum").InnerText;
                    PopulateTicketObjectWithAdditionals(tic.TicketNumer, tic, bookingFile);
                    dicTics.Add(tic);
                }
            }
        }

        /// <summary>
        /// Each filed fare whose first additional passenger entry carries this ticket number sets
        /// the carrier, locator, PCC, issue date and segments. When several filed fares match, the
        /// later ones overwrite the earlier ones.
        /// </summary>
        private void PopulateTicketObjectWithAdditionals(string ticketNumber, TicketInfo objTic, BookingFile bookingFile)
        {
            foreach (var filedFare in bookingFile.FiledFares)
            {
                if (filedFare.AdditionalPassengerInformation != null &&
                    filedFare.AdditionalPassengerInformation.Count > 0 &&
                    ticketNumber.Equals(filedFare.AdditionalPassengerInformation[0].TicketNumber))
                {
                    objTic.PlatingCarrier = filedFare.PlatingCarrier.Code;

                    if (bookingFile.VendorLocators != null && bookingFile.VendorLocators.Count > 0)
                    {
                        // Of the vendor locators for the plating carrier, the first one is used.
                        var bookingVendorLocators = bookingFile.VendorLocators.Where(vl => vl.Vendor.Code == filedFare.PlatingCarrier.Code);
                        if (bookingVendorLocators != null && bookingVendorLocators.FirstOrDefault() != null)
                        {
                            objTic.VendorLocator = bookingVendorLocators.FirstOrDefault().RecordLocator;
                        }
                    }

                    objTic.TicketingPCC = filedFare.TicketingAgencyPcc;

                    if (bookingFile.TicketIssue != null && !string.IsNullOrEmpty(bookingFile.TicketIssue.Text) && bookingFile.TicketIssue.Text.Length > 11 && objTic.IssueDate == null)
                    {
                        // Used only when no issue date came from the reply. Five characters
                        // starting at index 4 of the ticket issue text are taken, and only when
                        // that text is longer than 11 characters. The date is then adjusted like
                        // the reply's issue date.
                        objTic.IssueDate = bookingFile.TicketIssue.Text.Substring(4, 5);
                        if (DateTime.TryParse(objTic.IssueDate, out var dtIssueDate))
                        {
                            var dtNow = DateTime.Now;
                            if (dtIssueDate > dtNow)
                            {
                                dtIssueDate = dtIssueDate.AddYears(-1);
                            }

                            objTic.IssueDate = dtIssueDate.ToString("ddMMMyy");
                        }
                    }

                    // Segments follow the filed fare's segment numbers in order. Numbers with no
                    // booking segment are skipped, and any earlier list is replaced.
                    List<AirSegment> segments = new List<AirSegment>();
                    foreach (var segNum in filedFare.SegmentNumbers)
                    {
                        AirSegment segToAdd = bookingFile.AirSegments.ToList().Find(s => s.SegmentNumber == segNum);
                        if (segToAdd != null)
                        {
                            segments.Add(segToAdd);
                        }
                    }

                    objTic.AirSegments = segments;
                }
            }
        }

        /// <summary>
        /// For each payment node it walks back through the preceding siblings to the nearest
        /// ETicketNum and compares that node's FirstTkNum with the given number. This assumes such
        /// an ETicketNum precedes the node among its siblings. OtherFOP nodes are searched before
        /// CreditCardFOP, and the result is null when neither matches.
        /// </summary>
        private XmlNode GetTargetNode(string ticNum, XmlNodeList OtherFOP, XmlNodeList CreditCardFOP)
        {
            foreach (XmlNode node in OtherFOP)
            {
                var nodeAux = node;

                while (nodeAux.PreviousSibling.Name != "ETicketNum")
                {
                    nodeAux = nodeAux.PreviousSibling;
                }

                nodeAux = nodeAux.PreviousSibling;
                if (nodeAux.SelectSingleNode("FirstTkNum").InnerText == ticNum)
                {
                    return node;
                }
            }

            foreach (XmlNode node in CreditCardFOP)
            {
                var nodeAux = node;

                while (nodeAux.PreviousSibling.Name != "ETicketNum")
                {
                    nodeAux = nodeAux.PreviousSibling;
                }

                nodeAux = nodeAux.PreviousSibling;
                if (nodeAux.SelectSingleNode("FirstTkNum").InnerText == ticNum)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the embedded CSV on every call and splits it on Environment.NewLine. For each line
        /// the first comma field becomes the key and the last field the value. It returns the key
        /// whose value, left-padded to three digits (so "1" becomes "001"), equals the given
        /// number, or "NA" when none does.
        /// </summary>
        private string GetAirlineByNumber(string airlineNumber)
        {
            var filepath = "Fenvato.GallaDor.Framework.Data.CarrierNumber.csv";
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            using (Stream CsvFile = executingAssembly.GetManifestResourceStream(filepath))
            using (StreamReader reader = new StreamReader(CsvFile))
            {
                var dictionary = reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToDictionary(a => a.Split(',').First(), a => a.Split(',').Last());
                var byKey = dictionary.FirstOrDefault(a => a.Value.PadLeft(3, '0').Equals(airlineNumber));
                if (byKey.Key == null)
                {
                    return "NA";
                }
                else
                {
                    return byKey.Key;
                }
            }
        }

        /// <summary>
        /// Set in the constructor; it supplies the current factory that sends terminal commands and
        /// XML requests.
        /// </summary>
        private ITraveldataService traveldataService;

        /// <summary>
        /// Set in the constructor; it supplies the current booking file used for matching segments
        /// and vendor locators.
        /// </summary>
        private IBookingFileService bookingFileService;

        /// <summary>
        /// string.Format puts the ticket number in place of {0} in the TktNum element.
        /// </summary>
        private const string ticketRequest = @"<ETicketRetrieval_10><EticketRetrievalMods><TicketNumber><TktNum>{0}</TktNum></TicketNumber></EticketRetrievalMods></ETicketRetrieval_10>";
    }
}
