/*
 * Issues EMDs against a host terminal from one static class that keeps the current booking, its
 * SVC rows, tickets and forms of payment in shared static fields. Every host exchange goes through
 * SendTerminalCommand, which sends an entry through one terminal emulation object and turns the
 * XML reply into text lines with GetResponseLines. The other methods parse those lines by fixed
 * columns, prefixes and separators. SVCScreenLines joins split SVC lines, ReadSVCs matches them to
 * the booking's air segments to fill the issue grids, and AddSVC creates SVCs per passenger.
 * IssueEMD commits the booking, issues an EMD per selected ticket, adds OSI and remarks, commits
 * again and reloads. Cached fields refill lazily when null, so SelectedPeople must be set before
 * the issue grids are read, and DoesPnrHaveAFOP must run before a credit card EMD so the card list
 * is filled.
 */
namespace Fenvato.EMDGenerator
{
    #region Using Directives
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Windows;
    using System.Text;
    using System.Data;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections;
    using System.Text.RegularExpressions;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using HostAccess;
    using Logging;
    #endregion

    public static class UIHelperApolo
    {
        /// <summary>
        /// While true, SendTerminalCommand follows every entry with a second "MD" entry and appends
        /// that reply's lines. SVCScreenLines turns it on only around its "*R" call and then off
        /// again. The field is public, so setting it anywhere else changes every command sent until
        /// it is reset.
        /// </summary>
        public static bool askForOverlap = false;
        /// <summary>
        /// Credit card and credit-on-file payments found in the filed fares by DoesPnrHaveAFOP.
        /// That method replaces the list on each call. The credit card branch of IssueEMD reads it,
        /// so that branch sees only what the most recent DoesPnrHaveAFOP call found.
        /// </summary>
        private static List<FormOfPayment> ccDetails = new List<FormOfPayment>();
        /// <summary>
        /// The last RFI code and subcode used. AddSVC and IssueEMD set them, and
        /// EnterRemarksWithPlaceHolders puts them in place of %RFICODE% and %RFISUBCODE%.
        /// </summary>
        private static string rfiCodeEntered;
        private static string rfiSubCodeEntered;

        public static string RFICodeEntered
        {
            get
            {
                return rfiCodeEntered;
            }

            set
            {
                rfiCodeEntered = value;
            }
        }

        public static string RFISubCodeEntered
        {
            get
            {
                return rfiSubCodeEntered;
            }

            set
            {
                rfiSubCodeEntered = value;
            }
        }

        /// <summary>
        /// The booking's air segments as grid rows, built on the first read of SVCGridSegments.
        /// Nothing here resets it, so it keeps its first contents even after ReloadPNR clears the
        /// cached booking.
        /// </summary>
        private static List<Gridbound> sVCGridSegments = null;
        /// <summary>
        /// One row per SVC line for each selected passenger who has that SVC, filled by ReadSVCs.
        /// Null means the next read of IssueGridSegmentsPaxWise calls ReadSVCs again. IssueEMD
        /// nulls it first to force a fresh read.
        /// </summary>
        private static List<Gridbound> issueGridSegmentsPaxWise = null;
        /// <summary>
        /// One row per distinct SVC segment number, filled by ReadSVCs. AddSVC also adds a
        /// placeholder row to it.
        /// </summary>
        private static List<Gridbound> issueGridSegments = null;

        /// <summary>
        /// Updated whenever CurrentBooking is read and has a non-empty locator. IssueEMD uses it to
        /// redisplay the booking after an EMD. EnterNeedAndEndBeforeEMDIssue uses it to recognise
        /// the "OK - " commit reply.
        /// </summary>
        private static string currentRecordLocator = string.Empty;
        /// <summary>
        /// Cached booking. ReloadPNR sets it to null so the next read of CurrentBooking retrieves
        /// the booking again from the factory.
        /// </summary>
        private static BookingFile currentBooking = null;
        private static CommunicationFactory factory = null;
        /// <summary>
        /// Both ticket caches are filled on first read. Nothing here clears them, so later reads
        /// return the first result without asking the host again.
        /// </summary>
        private static List<string> tickets = null;
        private static List<TicketPassengerPair> ticketsAndPaxNames = null;
        /// <summary>
        /// Distinct payment tokens, set by DoesPnrHaveAFOP only when it finds at least one form of
        /// payment. Otherwise the field keeps its previous value, which may be null.
        /// </summary>
        private static List<String> fops = null;
        private static List<string> sVCScreenLines = new List<string>();
        /// <summary>
        /// The single terminal emulation through which every host entry is sent. Each MakeEntry
        /// call is followed at once by a read of ResponseXML, so the reply read belongs to the
        /// entry just made.
        /// </summary>
        private static DravaLin.TerminalEmulation terminalEmulation = new DravaLin.TerminalEmulation();

        /// <summary>
        /// Computed once when the type is first used, from the primary screen size in WPF
        /// device-independent units. For example, a 1920 by 1080 screen gives 1770 by 980.
        /// </summary>
        private static double screenWidth = SystemParameters.PrimaryScreenWidth - 150;
        private static double screenHeight = SystemParameters.PrimaryScreenHeight - 100;

        /// <summary>
        /// Gets the screen width.
        /// </summary>
        public static double ScreenWidth
        {
            get
            {
                return screenWidth;
            }
        }

        /// <summary>
        /// Gets the screen height.
        /// </summary>
        public static double ScreenHeight
        {
            get
            {
                return screenHeight;
            }
        }

        /// <summary>
        /// This Method is required for Location of the Window on the screen.
        /// </summary>
        public static double WindowLeft
        {
            get
            {
                // Half the leftover width, which centres the window horizontally. For example,
                // (1920 - 1770) / 2 = 75.
                return (SystemParameters.PrimaryScreenWidth - screenWidth) / 2;
            }
        }

        /// <summary>
        /// This Method is required for Location of the Window on the screen.
        /// </summary>
        public static double WindowTop
        {
            get
            {
                // Half the leftover height, which centres the window vertically. For example,
                // (1080 - 980) / 2 = 50.
                return (SystemParameters.PrimaryScreenHeight - ScreenHeight) / 2;
            }
        }
        #region Properties
        /// <summary>
        /// Gets Factory
        /// </summary>
        public static CommunicationFactory Factory
        {
            get
            {
                // Created on first read with the configured source ID and the fixed arguments
                // shown. Later reads reuse the same instance, so a change to the source ID setting
                // takes effect only on the next start.
                if (factory == null)
                {
                    factory = new ElsavanDesktopFactory(SourceID, string.Empty, true, true, "SMRT");
                }

                return factory;
            }
        }

        /// <summary>
        /// Gets SourceID
        /// </summary>
        public static string SourceID
        {
            get
            {
                // Read from the "ApolloSourceID" app setting on every access. When the key is
                // missing, the indexer returns null and ToString throws a NullReferenceException.
                return System.Configuration.ConfigurationManager.AppSettings["ApolloSourceID"].ToString();
            }
        }

        private static List<Person> selectedPeople;
        /// <summary>
        /// Gets or sets the selected People.
        /// </summary>
        public static List<Person> SelectedPeople
        {
            get
            {
                return selectedPeople;
            }

            set
            {
                selectedPeople = value;
            }
        }

        /// <summary>
        /// Gets or sets CurrentRecordLocator
        /// </summary>
        public static string CurrentRecordLocator
        {
            get
            {
                return currentRecordLocator;
            }

            set
            {
                currentRecordLocator = value;
            }
        }

        /// <summary>
        /// Gets CurrentBooking
        /// </summary>
        public static BookingFile CurrentBooking
        {
            get
            {
                // The booking is retrieved from the host only when nothing is cached. ReloadPNR
                // clears the cache so the next read fetches the booking again.
                if (currentBooking == null)
                {
                    currentBooking = (Factory as ElsavanDesktopFactory).RetrieveCurrentBookingFile();
                }

                // Copies the locator into CurrentRecordLocator on every read. An empty locator
                // leaves the previously stored one in place.
                if (string.IsNullOrEmpty(currentBooking.RecordLocator) == false)
                {
                    CurrentRecordLocator = currentBooking.RecordLocator;
                }

                return currentBooking;
            }
        }

        /// <summary>
        /// Gets DIConfigs
        /// </summary>
        public static List<string> DIConfigs
        {
            get
            {
                // Reads the configuration file again on every access. When no "DI." entries exist,
                // it returns a list holding a single empty string.
                return LoadRemarksFromConfig("DI.");
            }
        }

        /// <summary>
        /// Gets NPConfigs
        /// </summary>
        public static List<string> NPConfigs
        {
            get
            {
                // Same as DIConfigs, but for entries with the "NP." prefix.
                return LoadRemarksFromConfig("NP.");
            }
        }

        /// <summary>
        /// Gets a value indicating whether a user Signon to the application.
        /// </summary>
        public static bool IsUserSignedOn
        {
            get
            {
                // The session object itself is not used. Any exception from the session call
                // counts as not signed on, and a call that returns normally counts as signed on.
                try
                {
                    SessionInformation session = (Factory as ElsavanDesktopFactory).GetSessionInformation();
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// For getting the fare rules from the host
        /// </summary>
        /// <param name="SegmentNumber">Fare Quote segment number</param>
        /// <returns>Return the list of fare rules</returns>
        public static List<string> FareRules(int SegmentNumber)
        {
            // Materialises the factory's fare rule lines for the given fare quote segment into a
            // new list.
            return (Factory as ElsavanDesktopFactory).FareQuoteRules(SegmentNumber).ToList();
        }

        public static List<string> SVCScreenLines
        {
            get
            {
                // The flag is on only for this call, so the "*R" reply is extended by the "MD"
                // page. It is reset at once so later commands send a single entry.
                askForOverlap = true;
                List<string> svcstr = SendTerminalCommand("*R");
                askForOverlap = false;
                var svcsInFormatted = new List<string>();
                string temp = string.Empty;
                bool startTemp = false;

                // Each line that contains "SVC " starts an entry. The next line that does not
                // contain it has its leading spaces trimmed and is appended, and the joined text
                // is kept. An SVC line followed directly by another SVC line, or at the end of the
                // reply, is not kept.
                foreach (var item in svcstr)
                {
                    if (item.Contains("SVC "))
                    {
                        temp = item;
                        startTemp = true;
                    }
                    else
                    {
                        if (startTemp)
                        {
                            temp += item.TrimStart();
                            svcsInFormatted.Add(temp);
                            startTemp = false;
                            temp = string.Empty;
                        }
                    }
                }

                // The result is stored in the field, but every read of this property queries the
                // host again. ShouldAddSVC and GetSVCSegmentNumber each read it, so each of their
                // checks costs an "*R" round trip.
                sVCScreenLines = svcsInFormatted;
                return sVCScreenLines;
            }
        }

        /// <summary>
        /// Gets the list of segments in the PNR.
        /// </summary>
        public static IEnumerable<Gridbound> SVCGridSegments
        {
            get
            {
                // The date is formatted as "ddMMM" under the current culture and then upper-cased.
                // For example, the 5th of March becomes "05MAR" with English month names.
                if (sVCGridSegments == null)
                {
                    sVCGridSegments = new List<Gridbound>();

                    foreach (AirSegment airSegment in CurrentBooking.AirSegments)
                    {
                        sVCGridSegments.Add(
                            new Gridbound
                                {
                                    Carrier = airSegment.Carrier.Code,
                                    Flight = airSegment.FlightNumber.ToString(),
                                    Date = airSegment.StartDateTime.ToString("ddMMM").ToUpper(),
                                    Origin = airSegment.Origin.Code,
                                    Destination = airSegment.Destination.Code
                                });
                    }
                }

                return sVCGridSegments.AsEnumerable();
            }
        }

        /// <summary>
        /// Gets the list of segments in the PNR.
        /// </summary>
        public static IEnumerable<Gridbound> IssueGridSegments
        {
            get
            {
                // A null field triggers ReadSVCs, which rebuilds this list and the pax-wise list
                // together.
                if (issueGridSegments == null)
                {
                    ReadSVCs();
                }

                return issueGridSegments;
            }

            set
            {
                // The assigned value is ignored. Any assignment only clears the cache, so the next
                // read runs ReadSVCs.
                issueGridSegments = null;
            }
        }

        /// <summary>
        /// Gets the list of segments in the PNR.
        /// </summary>
        public static IEnumerable<Gridbound> IssueGridSegmentsPaxWise
        {
            get
            {
                // Like IssueGridSegments, a null field makes ReadSVCs rebuild both lists from a
                // fresh "*R" reply.
                if (issueGridSegmentsPaxWise == null)
                {
                    ReadSVCs();
                }

                return issueGridSegmentsPaxWise;
            }

            set
            {
                // The assigned value is ignored. Any assignment only clears the cache, forcing
                // ReadSVCs on the next read.
                issueGridSegmentsPaxWise = null;
            }
        }

        /// <summary>
        /// Gets the list of RFI Codes.
        /// </summary>
        public static IEnumerable<string> RFICodes
        {
            get
            {
                // A new single-item list holding "D" is returned on each read.
                return new List<string>() { "D" };
            }
        }

        /// <summary>
        /// Gets the list of RFI SubCodes.
        /// </summary>
        public static IEnumerable<string> EMDRFISubCodes
        {
            get
            {
                List<string> rfiSubCode = new List<string>();

                // "992" is always offered. The two extra subcodes are added once if any air
                // segment has carrier "AY"; the break keeps them from repeating for more AY
                // segments. EMDRFISubCodeDescriptions follows the same rule, so index i in each
                // list refers to the same subcode.
                rfiSubCode.Add("992");

                foreach (var item in SVCGridSegments)
                {
                    if (item.Carrier == "AY")
                    {
                        rfiSubCode.Add("115");
                        rfiSubCode.Add("225");
                        break;
                    }
                }

                return rfiSubCode;
            }
        }

        /// <summary>
        /// Gets the list of RFI SubCodes.
        /// </summary>
        public static List<string> EMDRFISubCodeDescriptions
        {
            get
            {
                List<string> rfiSubCodeDescription = new List<string>();

                // Built by the same rule as EMDRFISubCodes, so the list stays index-aligned with
                // it: "992" matches the first description, and for "AY" segments "115" and "225"
                // match the next two.
                rfiSubCodeDescription.Add("Ticket Amendment Fee");

                foreach (var item in SVCGridSegments)
                {
                    if (item.Carrier == "AY")
                    {
                        rfiSubCodeDescription.Add("Name change fee");
                        rfiSubCodeDescription.Add("Name correction fee");
                        break;
                    }
                }

                return rfiSubCodeDescription;
            }
        }

        /// <summary>
        /// Gets or sets the list of Tickets in the PNR.
        /// </summary>
        public static IEnumerable<string> Tickets
        {
            get
            {
                if (tickets == null)
                {
                    // The first read runs GetTicketsFromPNR, which sends "*HTE" and one "*TE/"
                    // query per ticket found.
                    tickets = GetTicketsFromPNR();
                }

                return tickets;
            }
        }

        /// <summary>
        /// Gets the list of Tickets and Passenger's names Tuple.
        /// </summary>
        public static List<TicketPassengerPair> TicketsAndPaxNames
        {
            get
            {
                if (ticketsAndPaxNames == null)
                {
                    // The first read runs GetTicketsAndNamesFromPNR, which costs the same host
                    // queries as Tickets but keeps passenger names.
                    ticketsAndPaxNames = GetTicketsAndNamesFromPNR();
                }

                return ticketsAndPaxNames;
            }
        }

        /// <summary>
        /// Gets the list of FOPs supported for EMD.
        /// </summary>
        public static IEnumerable<string> EMDSupportedFOP
        {
            get
            {
                // A new list is built on each read, holding the payment names that IssueEMD's
                // switch maps to command suffixes.
                return GetEMDSupportedFOP();
            }
        }

        /// <summary>
        /// Gets or sets the list of FOP in the PNR.
        /// </summary>
        public static List<String> FOPs
        {
            get
            {
                if (fops == null)
                {
                    // When nothing is cached, DoesPnrHaveAFOP fills the field, but only if it
                    // finds a form of payment. Otherwise this still returns null.
                    DoesPnrHaveAFOP();
                }

                return fops;
            }

            set
            {
            }
        }
        #endregion

        /// <summary>
        /// Reads the "*HTE" reply in one of two shapes. A first line starting with "TKT: " holds a
        /// single ticket. Otherwise, lines from the third onward that begin with "&gt;*TE" each end
        /// in a ticket number or a dash range. Every candidate is kept only if IsOpenOrARPT finds
        /// an OPEN or ARPT coupon, which costs one host query per ticket.
        /// </summary>
        public static List<string> GetTicketsFromPNR()
        {
            List<string> issuedTickets = new List<string>();

            List<string> lines = SendTerminalCommand("*HTE");

            if (null != lines && lines.Count > 0)
            {
                string line = lines[0];
                if (line.TrimStart().StartsWith("TKT: ", StringComparison.OrdinalIgnoreCase))
                {
                    if (line.Length > 20)
                    {
                        // Joins fixed columns into a 13-character number: 3 characters from index
                        // 5, 4 from index 9 and 6 from index 14. For example, "TKT: 123 4567
                        // 890123 ..." gives "1234567890123". The length check keeps the last
                        // substring, which ends at index 19, in range.
                        line = line.Substring(5, 3) + line.Substring(9, 4) + line.Substring(14, 6);

                        if (IsOpenOrARPT(line))
                        {
                            issuedTickets.Add(line);
                        }
                    }
                }
                else if (lines.Count > 2)
                {
                    // The first two lines of the list reply are skipped.
                    for (int i = 2; i < lines.Count; i++)
                    {
                        line = lines[i];
                        if (line.StartsWith(">*TE", StringComparison.OrdinalIgnoreCase))
                        {
                            line = line.Trim();
                            // The ticket is the last space-separated token of the trimmed line. If
                            // there is no space, pos is -1 and the whole line is taken.
                            int pos = line.LastIndexOf(" ");

                            if (pos + 1 <= line.Length)
                            {
                                line = line.Substring(pos + 1); // remove line number etc.
                                if (line.Contains('-'))
                                {
                                    // For a range such as "1234567890123-25", remove holds "25"
                                    // and line holds the first number "1234567890123".
                                    string remove = line.Substring(line.IndexOf('-') + 1);
                                    line = line.Substring(0, line.IndexOf('-'));
                                    if (IsOpenOrARPT(line))
                                    {
                                        issuedTickets.Add(line);
                                    }

                                    // Steps through the range by adding one and left-padding with
                                    // zeros back to the original length. The digit-by-digit
                                    // rebuild then yields the incremented number. With
                                    // "1234567890123-25" it produces ...124, then ...125, and
                                    // stops there because ...125 ends with "25". Each generated
                                    // number is checked with IsOpenOrARPT before it is added.
                                    bool breakMe = false;
                                    while (!breakMe)
                                    {
                                        // Int64.Parse throws FormatException if the token has
                                        // non-digit characters, and OverflowException past the
                                        // long range.
                                        long ticketNo = Int64.Parse(line);
                                        ticketNo++;
                                        string ticktNum = ticketNo.ToString();
                                        string nextTicket = string.Empty;
                                        if (line.Length > ticktNum.Length)
                                        {
                                            ticktNum = ticktNum.PadLeft(line.Length, '0');
                                        }

                                        bool addMe = false;
                                        for (int index = line.Length - 1; index >= 0; index--)
                                        {
                                            if (line[index] != ticktNum[index])
                                            {
                                                addMe = true;
                                                nextTicket += ticktNum[index];
                                            }
                                            else
                                            {
                                                nextTicket += line[index];
                                            }
                                        }

                                        char[] charArray = nextTicket.ToCharArray();
                                        Array.Reverse(charArray);
                                        line = new string(charArray);
                                        if (IsOpenOrARPT(line))
                                        {
                                            issuedTickets.Add(line);
                                        }

                                        if (addMe != true)
                                        {
                                            breakMe = true;
                                        }

                                        if (line.EndsWith(remove))
                                        {
                                            breakMe = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (IsOpenOrARPT(line))
                                    {
                                        issuedTickets.Add(line);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // With two or more tickets, an empty string is put first, so the list holds one more
            // entry than there are tickets. A single ticket is returned alone.
            if (issuedTickets.Count > 1)
            {
                issuedTickets.Insert(0, string.Empty);
            }

            return issuedTickets;
        }

        /// <summary>
        /// Sends "*HTE" again on every call. IssueEMD calls this for each selected passenger when
        /// the booking has no form of payment of its own. The tokens are returned in reply order
        /// and may repeat.
        /// </summary>
        public static List<string> GetFopsFromTickets()
        {
            List<string> tfops = new List<string>();

            List<string> lines = SendTerminalCommand("*HTE");

            if (null != lines && lines.Count > 0)
            {
                foreach (var l in lines)
                {
                    var line = l;

                    // Takes the token right after "FOP:" on each "ISSUED: " line, e.g. "MS..." or
                    // "INV...". IssueEMD searches these tokens by prefix. The token ends at the
                    // next space or at the end of the line.
                    if (line.TrimStart().StartsWith("ISSUED: ", StringComparison.OrdinalIgnoreCase))
                    {
                        if (line.Contains("FOP:"))
                        {
                            var issueFopStartIndex = line.IndexOf("FOP:");
                            line = line.Substring(issueFopStartIndex + 4).TrimStart();
                            var nextSpace = line.IndexOf(" ");
                            line = nextSpace > -1 ? line.Substring(0, nextSpace) : line;

                            tfops.Add(line);
                        }
                    }
                }
            }

            return tfops;
        }

        /// <summary>
        /// Parses the same "*HTE" reply as GetTicketsFromPNR, with the same column and range rules,
        /// but pairs each open or airport-control ticket with a passenger name. Unlike that method,
        /// it does not put an empty entry first.
        /// </summary>
        public static List<TicketPassengerPair> GetTicketsAndNamesFromPNR()
        {
            List<TicketPassengerPair> issuedTicketsAndPaxNames = new List<TicketPassengerPair>();
            string paxName = string.Empty;
            List<string> lines = SendTerminalCommand("*HTE");

            if (null != lines && lines.Count > 0)
            {
                string line = lines[0];
                if (line.TrimStart().StartsWith("TKT: ", StringComparison.OrdinalIgnoreCase))
                {
                    if (line.Length > 20)
                    {
                        line = line.Substring(5, 3) + line.Substring(9, 4) + line.Substring(14, 6);

                        if (IsOpenOrARPT(line))
                        {
                            string paxNameLine = lines[0];
                            if (paxNameLine.Contains("NAME:"))
                            {
                                int i = paxNameLine.IndexOf("NAME:");
                                if (i > -1)
                                {
                                    // In the single-ticket shape, the name is the whole rest of
                                    // the first line after "NAME:", trimmed.
                                    paxName = paxNameLine.Substring(i + 5).Trim();

                                    issuedTicketsAndPaxNames.Add(new TicketPassengerPair(paxName, line));
                                }
                                else
                                {
                                    issuedTicketsAndPaxNames.Add(new TicketPassengerPair(string.Empty, line));
                                }
                            }
                            else
                            {
                                issuedTicketsAndPaxNames.Add(new TicketPassengerPair(string.Empty, line));
                            }
                        }
                    }
                }
                else if (lines.Count > 2)
                {
                    for (int i = 2; i < lines.Count; i++)
                    {
                        line = lines[i];
                        if (line.StartsWith(">*TE", StringComparison.OrdinalIgnoreCase))
                        {
                            line = line.Trim();
                            int pos = line.LastIndexOf(" ");

                            if (pos + 1 <= line.Length)
                            {
                                // The name is the last token before the ticket token. For example,
                                // ">*TE 1 SMITH/A 1234567890123" gives "SMITH/A" and ticket
                                // "1234567890123".
                                string paxnamestr = line.Substring(0, pos).Trim();
                                line = line.Substring(pos + 1); // remove line number etc.
                                pos = paxnamestr.LastIndexOf(" ");

                                if (pos + 1 <= paxnamestr.Length)
                                {
                                    paxnamestr = paxnamestr.Substring(pos + 1).Trim();
                                }

                                if (line.Contains('-'))
                                {
                                    string remove = line.Substring(line.IndexOf('-') + 1);
                                    line = line.Substring(0, line.IndexOf('-'));
                                    if (IsOpenOrARPT(line))
                                    {
                                        issuedTicketsAndPaxNames.Add(new TicketPassengerPair(paxnamestr, line));
                                    }

                                    // Uses the same range expansion as GetTicketsFromPNR, and
                                    // every generated number is paired with the same passenger
                                    // name.
                                    bool breakMe = false;
                                    while (!breakMe)
                                    {
                                        long ticketNo = Int64.Parse(line);
                                        ticketNo++;
                                        string ticktNum = ticketNo.ToString();
                                        string nextTicket = string.Empty;
                                        if (line.Length > ticktNum.Length)
                                        {
                                            ticktNum = ticktNum.PadLeft(line.Length, '0');
                                        }

                                        bool addMe = false;
                                        for (int index = line.Length - 1; index >= 0; index--)
                                        {
                                            if (line[index] != ticktNum[index])
                                            {
                                                addMe = true;
                                                nextTicket += ticktNum[index];
                                            }
                                            else
                                            {
                                                nextTicket += line[index];
                                            }
                                        }

                                        char[] charArray = nextTicket.ToCharArray();
                                        Array.Reverse(charArray);
                                        line = new string(charArray);
                                        if (IsOpenOrARPT(line))
                                        {
                                            issuedTicketsAndPaxNames.Add(new TicketPassengerPair(paxnamestr, line));
                                        }

                                        if (addMe != true)
                                        {
                                            breakMe = true;
                                        }

                                        if (line.EndsWith(remove))
                                        {
                                            breakMe = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (IsOpenOrARPT(line))
                                    {
                                        issuedTicketsAndPaxNames.Add(new TicketPassengerPair(paxnamestr, line));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return issuedTicketsAndPaxNames;
        }

        /// <summary>
        /// Issues the EMDs for the SVCs of the given segment
        /// </summary>
        /// <param name="segment">Selected segment</param>
        /// <param name="selectedItems">Selected passengers and tickets</param>
        /// <param name="IsEnterOSI">Whether OSI remarks are entered</param>
        /// <param name="IsRemoveSVCSegment">Whether the SVC segment is removed afterwards</param>
        /// <param name="IsEnterDIRemark">Whether DI and notepad remarks are entered</param>
        /// <param name="fop">Selected form of payment</param>
        /// <returns>
        /// Returns the success message, or an empty string when nothing was issued
        /// </returns>
        public static string IssueEMD(Gridbound segment, List<PassengerAndTicketPair> selectedItems, bool IsEnterOSI, bool IsRemoveSVCSegment, bool IsEnterDIRemark, string fop)
        {
            Logging.TraceLog.WriteLog("IssuingEMD Start", string.Empty, "IssueEMD()");
            bool isIssued = false;
            string commandToIssEMD = string.Empty;
            string result = string.Empty;
            // Clearing the pax-wise cache makes the query below rebuild it through ReadSVCs from a
            // fresh "*R" reply.
            issueGridSegmentsPaxWise = null;

            // For subcode "997", an extra commit runs before the check that can stop the issue.
            if (segment.RFISubCode.Equals("997"))
            {
                EnterNeedAndEnd();
            }

            // Nothing is issued unless the commit is accepted. If it is refused, result stays
            // empty and the method returns an empty string.
            if (EnterNeedAndEndBeforeEMDIssue())
            {
                // Matches the chosen grid row on segment number, flight, destination, carrier,
                // date and origin, ignoring case. Amount and RFI codes are not compared.
                var vSegs = from s in IssueGridSegmentsPaxWise
                            where s.SegmentNumber == segment.SegmentNumber && s.Flight.Equals(segment.Flight, StringComparison.OrdinalIgnoreCase) &&
                            s.Destination.Equals(segment.Destination, StringComparison.OrdinalIgnoreCase) && s.Carrier.Equals(segment.Carrier, StringComparison.OrdinalIgnoreCase) &&
                            s.Date.Equals(segment.Date, StringComparison.OrdinalIgnoreCase) && s.Origin.Equals(segment.Origin, StringComparison.OrdinalIgnoreCase)
                            select s;

                // Distinct uses Gridbound's own equality. The loop below also skips any row whose
                // compared fields all equal those of the row processed just before it.
                vSegs = vSegs.Distinct();

                Gridbound previousSvc = null;
                foreach (var svcSegment in vSegs)
                {
                    // ReadSVCs adds the same SVC once for each selected passenger, so equal rows
                    // arrive next to each other. Skipping a repeat of the previous row means each
                    // SVC is issued once, and the inner loop then covers every selected ticket.
                    // Equal rows that are not adjacent are still processed.
                    if (null != previousSvc)
                    {
                        if (previousSvc.Amount == svcSegment.Amount && previousSvc.Carrier == svcSegment.Carrier &&
                            previousSvc.Date == svcSegment.Date && previousSvc.Destination == svcSegment.Destination &&
                            previousSvc.Flight == svcSegment.Flight && previousSvc.Origin == svcSegment.Origin &&
                            previousSvc.RFICode == svcSegment.RFICode && previousSvc.RFISubCode == svcSegment.RFISubCode &&
                            previousSvc.SegmentNumber == svcSegment.SegmentNumber && previousSvc.Status == svcSegment.Status)
                        {
                            continue;
                        }
                        else
                        {
                            previousSvc = svcSegment;
                        }
                    }
                    else
                    {
                        previousSvc = svcSegment;
                    }

                    // Stored so that remark placeholders filled later in this iteration use this
                    // row's codes.
                    RFICodeEntered = svcSegment.RFICode;
                    RFISubCodeEntered = svcSegment.RFISubCode;

                    foreach (var selectedPaxItem in selectedItems)
                    {
                        if (RFISubCodeEntered.Equals("997"))
                        {
                            // For "997" the command names only the SVC segment. For example,
                            // segment "3" gives "EMDI/SM3", and the same command is sent for each
                            // selected item.
                            commandToIssEMD = "EMDI/SM" + svcSegment.SegmentNumber.Trim();
                        }
                        else
                        {
                            // Other subcodes add the passenger's ticket. For example, segment "3"
                            // and ticket "1234567890123" give "EMDI/SM3/IC1234567890123".
                            commandToIssEMD = "EMDI/SM" + svcSegment.SegmentNumber.Trim() + "/IC" + selectedPaxItem.TicketNumber;
                        }

                        // A payment suffix is added only when the booking has no form of payment
                        // of its own. Otherwise the command is sent without any "/F" part.
                        if (null == CurrentBooking.FormOfPayment)
                        {
                            List<string> TicketFops = GetFopsFromTickets();

                            if (null != fop)
                            {
                                // A payment name not listed here, or a null fop, adds nothing to
                                // the command.
                                switch (fop)
                                {
                                    case "Cash":
                                        commandToIssEMD += "/FS";
                                        break;
                                    case "Cheque":
                                        commandToIssEMD += "/FCK";
                                        break;
                                    case "CHECK":
                                        commandToIssEMD += "/FCK";
                                        break;
                                    case "NonRef":
                                        commandToIssEMD += "/FNONREF";
                                        break;
                                    case "Exchange":
                                        commandToIssEMD += "/FEX";
                                        break;
                                    case "Miscellaneous":
                                        // Adds "/F" followed by the first ticket payment token
                                        // that starts with "MS". If there is none, the command
                                        // ends with a bare "/F". The Invoice case does the same
                                        // with "INV".
                                        if (null != TicketFops)
                                        {
                                            commandToIssEMD += "/F";
                                            foreach (var f in TicketFops)
                                            {
                                                string fs = f;
                                                if (fs.StartsWith("MS"))
                                                {
                                                    commandToIssEMD += fs;
                                                    break;
                                                }
                                            }
                                        }

                                        break;
                                    case "Invoice":
                                        if (null != TicketFops)
                                        {
                                            commandToIssEMD += "/F";
                                            foreach (var f in TicketFops)
                                            {
                                                string fs = f;
                                                if (fs.StartsWith("INV"))
                                                {
                                                    commandToIssEMD += fs;
                                                    break;
                                                }
                                            }
                                        }

                                        break;
                                    case "CreditCard":
                                        // Only the first card in ccDetails is used, because the
                                        // loop breaks after one pass whatever the dialog returns.
                                        // If the list is empty, a bare "/F" is left. The card
                                        // number sent is the one read back from the dialog.
                                        if (null != ccDetails)
                                        {
                                            commandToIssEMD += "/F";

                                            foreach (var cc in ccDetails)
                                            {
                                                CCDetails ccDetail = new CCDetails();

                                                ccDetail.CardNumber = cc.CreditCardNumber;
                                                ccDetail.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                                                bool? res = ccDetail.ShowDialog();

                                                // The card suffix is added only when the dialog
                                                // returns true.
                                                if (res.HasValue && (res.HasValue && (bool)res))
                                                {
                                                    string ccCode = string.Empty;

                                                    // Issuers not listed get an empty code, and the card
                                                    // number follows "/F" directly.
                                                    switch (cc.Issuer)
                                                    {
                                                        case CreditCardIssuer.AirPlus:
                                                        ccCode = "TP";
                                                        break;
                                                        case CreditCardIssuer.AmericanExpress:
                                                        ccCode = "AX";
                                                        break;
                                                        case CreditCardIssuer.CarteBlanche:
                                                        ccCode = "CB";
                                                        break;
                                                        case CreditCardIssuer.DinersClub:
                                                        ccCode = "DC";
                                                        break;
                                                        case CreditCardIssuer.Discover:
                                                        ccCode = "DS";
                                                        break;
                                                        case CreditCardIssuer.Jcb:
                                                        ccCode = "JC";
                                                        break;
                                                        case CreditCardIssuer.MasterCard:
                                                        ccCode = "CA";
                                                        break;
                                                        case CreditCardIssuer.VisaCard:
                                                        ccCode = "VI";
                                                        break;
                                                        default:
                                                        ccCode = string.Empty;
                                                        break;
                                                    }

                                                    // The expiry month and the year minus 2000 are each
                                                    // padded to two digits. For example, MasterCard with
                                                    // month 3 and a year offset of 7 gives "/FCA" +
                                                    // number + "*D0307*A" + approval code.
                                                    commandToIssEMD += ccCode + ccDetail.CardNumber
                                                                     + "*D" + cc.CreditCardExpirationDate.Month.ToString().PadLeft(2, '0')
                                                                     + (cc.CreditCardExpirationDate.Year - 2000).ToString().PadLeft(2, '0')
                                                                     + "*A" + cc.CreditCardApprovalCode;
                                                }

                                                break;
                                            }
                                        }

                                        break;
                                }
                            }
                        }

                        List<string> response = SendTerminalCommand(commandToIssEMD);
                        // A reply of more than five lines is treated as an issue in progress.
                        // After a one-second pause "EMDL" is sent, and it is resent every second
                        // for as long as its first line starts with "PREVIOUS ENTRY IN PROGRESS".
                        if (response.Count > 5)
                        {
                            System.Threading.Thread.Sleep(1000);
                            response = SendTerminalCommand("EMDL");
                            result = response[0];

                            while (result.StartsWith("PREVIOUS ENTRY IN PROGRESS"))
                            {
                                System.Threading.Thread.Sleep(1000);
                                response = SendTerminalCommand("EMDL");
                                result = response[0];
                            }
                        }

                        // More than two lines counts as issued. The EMD number is stored on the
                        // grid row, where InsertOSI and the remark placeholders read it.
                        if (response.Count > 2)
                        {
                            // The EMD number is the text of the second line up to the first double
                            // space at or after column 10, or the whole line when there is none.
                            int emdNumberEnd = response[1].IndexOf("  ", 10);
                            svcSegment.EMDNumber = emdNumberEnd > -1 ? response[1].Substring(0, emdNumberEnd) : response[1].TrimEnd();

                            // The booking is redisplayed by its record locator after each issued
                            // EMD.
                            SendTerminalCommand("*" + CurrentRecordLocator);

                            isIssued = true;
                        }
                        else
                        {
                            // Two lines or fewer counts as a failure. The lines longer than one
                            // character are shown and the method returns at once, so OSI, remarks,
                            // segment removal, the final commit and the reloads are skipped. EMDs
                            // already issued earlier in this call stay issued.
                            StringBuilder sb = new StringBuilder();
                            foreach (string s in response)
                            {
                                result = s;
                                if (result.Length > 1)
                                {
                                    sb.AppendLine(result);
                                }
                            }

                            string msg = sb.ToString();
                            msg = msg.Trim();
                            if (msg.Length > 0)
                            {
                                MessageBox.Show(msg, "EMD-S Generator");
                            }

                            return string.Empty;
                        }
                    }

                    if (IsEnterOSI)
                    {
                        // For a group booking, the OSI count is the first air segment's seat
                        // count; otherwise it is the number of selected items.
                        int paxCount = IsGroupPNR() ? CurrentBooking.AirSegments[0].NumberOfSeats : selectedItems.Count;

                        InsertOSI(svcSegment, paxCount);
                    }

                    if (IsEnterDIRemark)
                    {
                        // Both DI and notepad remarks are entered when the flag is set; the two
                        // kinds cannot be chosen separately here.
                        EnterNotepadDIRemarks(true, true, svcSegment);
                    }

                    // Commits after each SVC row, so OSI and remarks are stored before the next
                    // row is issued.
                    EnterNeedAndEnd();
                }

                // Only the segment passed in is removed, once, after all rows have been processed.
                if (IsRemoveSVCSegment)
                {
                    RemoveSVCSegment(segment);
                }

                // Final commit, then a redisplay that clears the cached booking, then a request to
                // the external application to redisplay it too.
                EnterNeedAndEnd();
                ReloadPNR();
                ReloadCurrentPNR();

                // The success text is returned only if at least one EMD got a reply of more than
                // two lines. Otherwise the last host line read may be returned.
                if (isIssued)
                {
                    result = "EMD Issued Successfully";
                }
            }

            Logging.TraceLog.WriteLog("IssuingEMD End", string.Empty, result + " IssueEMD()");
            return result;
        }

        /// <summary>
        /// AddSVC in Elsavan
        /// </summary>
        /// <param name="segment">Selected segment</param>
        /// <param name="RFICode">Entered RFI Code</param>
        /// <param name="EMDRFISubCode">Entered RFI subcode</param>
        /// <param name="rfiSubCodeDescription">RFI subcode description</param>
        /// <param name="Amount">Entered Amount</param>
        /// <param name="selectedPeople">Selected passengers</param>
        /// <returns>
        /// Returns an empty string
        /// </returns>
        public static string AddSVC(Gridbound segment, string RFICode, string EMDRFISubCode, string rfiSubCodeDescription, string Amount, List<Person> selectedPeople)
        {
            Logging.TraceLog.WriteLog("Start Adding SVC", string.Empty, "AddSVC()");

            // The lists are created when missing so the placeholder can be added without an
            // earlier ReadSVCs.
            if (issueGridSegments == null)
            {
                issueGridSegments = new List<Gridbound>();
            }

            if (issueGridSegmentsPaxWise == null)
            {
                issueGridSegmentsPaxWise = new List<Gridbound>();
            }

            // A placeholder row with the entered amount and status "EK" but no segment number or
            // RFI codes. ReadSVCs replaces issueGridSegments with a new list, so the placeholder
            // lasts only until the first passenger's SVC is added.
            Gridbound placeholder = new Gridbound { Amount = Amount, Carrier = segment.Carrier, Date = segment.Date, Destination = segment.Destination, Flight = segment.Flight, Origin = segment.Origin, Status = "EK" };
            issueGridSegments.Add(placeholder);

            string command = string.Empty;
            string response = string.Empty;

            foreach (Person pax in selectedPeople)
            {
                // Drops the last character when the date contains a dot, for example "DDMMM."
                // becomes "DDMMM". The caller's segment object is changed in place, so it keeps
                // the trimmed date.
                if (segment.Date.Contains("."))
                {
                    segment.Date = segment.Date.Substring(0, segment.Date.Length - 1);
                }

                // Builds one SVC entry per passenger. For example, carrier "XX", origin "ABC",
                // passenger 2, code "D", subcode "992", description "FEE" and amount "50" give
                // "0SVCXXEK1ABCDDMMM-N2/D/992/FEE/50".
                command = "0SVC" + segment.Carrier + "EK" + "1" +
                    segment.Origin + segment.Date + "-" + "N" + pax.PassengerNumber.ToString() + "/"
                    + RFICode + "/" + EMDRFISubCode + "/" + rfiSubCodeDescription + "/" + Amount;

                Logging.TraceLog.WriteLog("Command for Add SVC " , string.Empty, command + " Command");

                // ShouldAddSVC returns false when the "*R" reply already has an SVC line for this
                // carrier, origin, date and "LAST/FIRST//" name. That passenger is then skipped.
                if (ShouldAddSVC(segment, pax))
                {
                    List<string> result = SendTerminalCommand(command);

                    if (result.Count > 0)
                    {
                        //// No need to catch the result
                    }

                    // GetSVCSegmentNumber reads "*R" again after the new SVC is added. The
                    // pax-wise cache is then cleared and ReadSVCs rebuilds both grids from the
                    // host.
                    string segmentNumber = GetSVCSegmentNumber(segment, pax);
                    issueGridSegments.ToList()[0].SegmentNumber = segmentNumber; //// Set the segment number when all the SVCs are success. This step would be required for OSI
                    issueGridSegmentsPaxWise = null;
                    ReadSVCs();
                }
                else
                {
                    Logging.TraceLog.WriteLog("ShouldAddSVC() ", string.Empty, "Else ShouldAddSVC()");
                    // Removes the placeholder by reference from whichever list issueGridSegments
                    // currently holds.
                    issueGridSegments.RemoveAll(g => object.ReferenceEquals(g, placeholder));
                }
            }

            RFICodeEntered = RFICode;
            RFISubCodeEntered = EMDRFISubCode;
            // Redisplays the booking and clears the cache so the next CurrentBooking read sees the
            // new SVCs.
            ReloadPNR();
            ReloadCurrentPNR();
            Logging.TraceLog.WriteLog("End Adding SVC", string.Empty, response + " AddSVC()");
            return response;
        }

        /// <summary>
        /// Determines whether PNR has air segments
        /// </summary>
        /// <returns>
        /// True when the PNR has at least one air segment.
        /// </returns>
        public static bool HasAirSegments()
        {
            // Uses the cached SVCGridSegments, so the answer reflects the air segments present
            // when that cache was first built.
            if (SVCGridSegments.Count() > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether PNR has Infat
        /// </summary>
        /// <returns>
        /// True when the PNR has an infant.
        /// </returns>
        public static bool HasInfantInPNR()
        {
            foreach (Person pax in CurrentBooking.Passengers)
            {
                // Returns true at the first passenger typed as infant.
                if (pax.PassengerType == Fenvato.TravelData.PassengerType.Infant)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// IsGroupPNR
        /// </summary>
        public static bool IsGroupPNR()
        {
            // The first air segment is read, so this throws when the booking has none. The result
            // depends only on whether any passenger has IsGroup set.
            int pnrSeats = CurrentBooking.AirSegments[0].NumberOfSeats;

            int passengers = (from p in CurrentBooking.Passengers
                              where p.PassengerType != Fenvato.TravelData.PassengerType.Infant
                              select p).Count();

            int groupPassengers = (from p in CurrentBooking.Passengers
                                   where p.IsGroup select p).Count();
          
            if (groupPassengers > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether PNR has names
        /// </summary>
        /// <returns>
        /// True when the PNR has at least one passenger.
        /// </returns>
        public static bool HasNamesInPNR()
        {
            // Counts every passenger in the current booking, including infants.
            if (CurrentBooking.Passengers.Count > 0)
            {
                return true;
            }

            return false;
        }

        #region Does The PNR have a FOP
        /// <summary>
        /// Determines whether a pnr has a FOP
        /// </summary>
        /// <returns>
        /// True when a form of payment was found in the PNR.
        /// </returns>
        public static bool DoesPnrHaveAFOP()
        {
            bool fopInPNR = false;

            // Reset on every call, so credit cards from an earlier booking are not carried over.
            ccDetails = new List<FormOfPayment>();

            List<String> fopText = new List<String>();

            if (null != CurrentBooking.FormOfPayment)
            {
                // Only these five booking-level payment types are added, as their enum names.
                if (CurrentBooking.FormOfPayment.TypeOfPayment == Fenvato.TravelData.TypeOfPayment.Cash |
                    CurrentBooking.FormOfPayment.TypeOfPayment == Fenvato.TravelData.TypeOfPayment.Cheque |
                    CurrentBooking.FormOfPayment.TypeOfPayment == Fenvato.TravelData.TypeOfPayment.CreditCard |
                    CurrentBooking.FormOfPayment.TypeOfPayment == Fenvato.TravelData.TypeOfPayment.Exchange |
                    CurrentBooking.FormOfPayment.TypeOfPayment == Fenvato.TravelData.TypeOfPayment.Miscellaneous)
                {
                    fopText.Add(CurrentBooking.FormOfPayment.TypeOfPayment.ToString());
                }
            }

            // Each filed-fare payment type name is added once. Every credit card or credit-on-file
            // payment object is collected for IssueEMD, without removing duplicates.
            if (null != CurrentBooking.FiledFares)
            {
                if (CurrentBooking.FiledFares.Count > 0)
                {
                    foreach (AirFiledFareQuote ff in CurrentBooking.FiledFares)
                    {
                        if (null != ff.FormOfPayments)
                        {
                            if (ff.FormOfPayments.Count > 0)
                            {
                                foreach (FormOfPayment fop in ff.FormOfPayments)
                                {
                                    if (!fopText.Contains((fop.TypeOfPayment).ToString()))
                                    {
                                        fopText.Add((fop.TypeOfPayment).ToString());
                                    }

                                    if (fop.TypeOfPayment == TypeOfPayment.CreditCard | fop.TypeOfPayment == Fenvato.TravelData.TypeOfPayment.CreditOnFile)
                                    {
                                        ccDetails.Add(fop);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // fops is rebuilt only when text was found. Each text is split on spaces and slashes,
            // and the parts are kept distinct, so an enum name such as "Cash" adds the single
            // token "Cash".
            if (fopText.Count > 0)
            {
                fops = new List<String>();
                foreach (String str in fopText)
                {
                    char[] delimiterChars = new char[] { ' ', '/' };
                    string[] dataDelimiters = str.Split(delimiterChars);
                    foreach (var p in dataDelimiters)
                    {
                        fops.Add(p);
                        fops = fops.Distinct().ToList();
                    }
                }

                fopInPNR = true;
            }

            return fopInPNR;
        }
        #endregion

        #region IsNumeric
        /// <summary>
        /// Checks whether a field contains numericvalue or not
        /// </summary>
        /// <param name="value">Field value</param>
        /// <returns>
        /// If its numeric it returns true else false
        /// </returns>
        public static bool IsNumeric(string value)
        {
            double test;
            // Accepts anything double.TryParse accepts under the current culture, such as " 12 "
            // or "1e3". The parsed value is discarded.
            return double.TryParse(value, out test);
        }
        #endregion

        #region IsAlpha
        /// <summary>
        /// Checks whether a field contains only letters, slashes and spaces
        /// </summary>
        /// <param name="value">Field value</param>
        /// <returns>
        /// If its an alpha it returns true else false
        /// </returns>
        public static bool IsAlpha(string value)
        {
            // The value fails as soon as any character is outside letters, slash and space. For
            // example, "SMITH/A" passes, "O'NEIL" fails, and an empty string passes.
            Regex objAlphaPattern = new Regex("[^a-zA-Z/ ]");
            return !objAlphaPattern.IsMatch(value);
        }
        #endregion
        #region IsAlphaNumeric
        /// <summary>
        /// Checks whether a field contains AlphaNumeric Value or not
        /// </summary>
        /// <param name="value">Field value</param>
        /// <returns>
        /// Always returns true
        /// </returns>
        public static bool IsAlphaNumeric(string value)
        {
            return true;
        }
        #endregion
        #region IsDate
        /// <summary>
        /// Checks whether a field is DateTime or not
        /// </summary>
        /// <param name="field">Field value</param>
        /// <returns>
        /// If its a date it returns true else false
        /// </returns>
        public static bool IsDate(string field)
        {
            string invalue = field;
            // An empty string returns true without any check.
            if (invalue.Length > 0)
            {
                invalue = invalue.ToUpper();
                // The pattern is not anchored, so it can match anywhere in the text, but the day
                // is always taken from the first two characters. A leading non-digit therefore
                // fails, and a day above 31, such as 45, is rejected whatever the month.
                string pattern = @"[0-9][0-9](JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)[0-9][0-9]";
                Regex objRegex = new Regex(pattern, RegexOptions.IgnorePatternWhitespace);
                if (objRegex.IsMatch(invalue) == false)
                {
                    return false;
                }
                else
                {
                    int dateDD;
                    if (IsNumeric((invalue.Substring(0, 2))))
                    {
                        dateDD = Convert.ToInt32(invalue.Substring(0, 2));
                        if (dateDD > 31)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
            }

            return true;
        }
        #endregion

        #region IsEmail
        /// <summary>
        /// Checks whether a field is an Email or not
        /// </summary>
        /// <param name="value">Field value</param>
        /// <returns>
        /// If its an email it returns true else false
        /// </returns>
        public static bool IsEmail(string value)
        {
            // The local part allows letters, digits, underscore, dash and dot. The domain is
            // dotted labels or a bracketed IPv4 prefix, ending in two to four letters or one to
            // three digits, with an optional closing bracket.
            string pattern =
                @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            Regex r = new Regex(pattern, RegexOptions.IgnorePatternWhitespace);
            return r.IsMatch(value);
        }
        #endregion
        #region SendTerminalCommandSession
        /// <summary>
        /// Sends command to the host
        /// </summary>
        /// <param name="command">Command</param>
        /// <returns>
        /// Returns the entire response received from the Host
        /// </returns>
        public static List<string> SendTerminalCommand(string command)
        {
            List<string> responseLines = new List<string>();

            List<string> cascade = new List<string>();
            if (terminalEmulation != null)
            {
                // The command is wrapped in FORMAT tags, and ResponseXML is read straight after
                // the entry so the reply matches it.
                terminalEmulation.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                string responseString = terminalEmulation.ResponseXML;
                responseLines = GetResponseLines(responseString);

                // When the flag is set, a second "MD" entry is sent and its lines are added after
                // the first reply's lines.
                if (askForOverlap)
                {
                    terminalEmulation.MakeEntry("<FORMAT>" + "MD" + "</FORMAT>");
                    responseString = terminalEmulation.ResponseXML;
                    cascade = GetResponseLines(responseString);
                    responseLines.AddRange(cascade);
                }
            }

            return responseLines;
        }

        public static List<NotepadEntry> GetNotepadEntries()
        {
            // Always returns null, so callers get a null list.
            List<NotepadEntry> npEntries = null;

            return npEntries;
        }

        public static List<RemarkEntry> GetDIEntries()
        {
            // Always returns null, so callers get a null list.
            List<RemarkEntry> diEntries = null;

            return diEntries;
        }
        #endregion
        #region ReadSVCs
        /// <summary>
        /// Read the SVCs from the PNR
        /// </summary>
        public static void ReadSVCs()
        {
            Logging.TraceLog.WriteLog("Start Reading SVC", string.Empty, "ReadSVCs()");
            // Both grids are replaced with new lists on every call, dropping earlier rows,
            // including AddSVC's placeholder.
            issueGridSegments = new List<Gridbound>();
            issueGridSegmentsPaxWise = new List<Gridbound>();

            // One working object is reused for every SVC line. Only its field values are copied
            // into new rows, so later lines do not change rows already added.
            Gridbound svcSegment = new Gridbound();
            string Carrier = string.Empty;
            string Date = string.Empty;
            string Origin = string.Empty;
            string amount = string.Empty;

            // One "*R" read plus its "MD" page supplies every joined SVC line.
            List<string> svcLines = SVCScreenLines;
            Hashtable temp = new Hashtable();
            foreach (string item in svcLines)
            {
                // Fixed columns: carrier at index 7 (2 characters), origin at 15 (3) and date at
                // 19 (5). A line shorter than 24 characters throws ArgumentOutOfRangeException.
                Carrier = item.Substring(7, 2);
                Origin = item.Substring(15, 3);
                Date = item.Substring(19, 5);

                // The carrier goes through GetCarrierNameToHost before it is matched against the
                // booking's segments, and through GetCarrierNameFromApplication before it is
                // stored in the row.
                Carrier = BSPHandler.GetCarrierNameToHost(Carrier);

                // Finds the first air segment whose carrier, "ddMMM" start date and origin match
                // the SVC line, ignoring case.
                AirSegment airSegment = CurrentBooking.AirSegments.ToList().Find(s => s.Carrier.Code.Equals(Carrier, StringComparison.OrdinalIgnoreCase) && s.StartDateTime.Date.ToString("ddMMM").Equals(Date, StringComparison.OrdinalIgnoreCase) && s.Origin.Code.Equals(Origin, StringComparison.OrdinalIgnoreCase));

                Carrier = BSPHandler.GetCarrierNameFromApplication(Carrier);

                svcSegment.Carrier = Carrier;
                svcSegment.Origin = Origin;

                svcSegment.Date = Date;

                // SVC lines with no matching air segment add no rows.
                if (null != airSegment)
                {
                    svcSegment.Destination = airSegment.Destination.Code;
                    svcSegment.Flight = airSegment.FlightNumber.ToString();
                    svcSegment.Status = "EK";

                    // The amount is the text between the last two slashes. RFICode is the text
                    // between the first dash and the first slash, and RFISubCode is the text
                    // between the first and second slashes.
                    amount = FindAmountFromSVC(item);
                    svcSegment.RFICode = FindRFICodeFromSVC(item, true);
                    svcSegment.RFISubCode = FindRFICodeFromSVC(item, false);
                    svcSegment.SegmentNumber = FindSegmentNumberFromSVCLine(item);

                    // One row per segment number (see FindSegmentNumberFromSVCLine).
                    if (!temp.ContainsKey(svcSegment.SegmentNumber))
                    {
                        temp.Add(svcSegment.SegmentNumber, null);
                    }
                    else
                    {
                        continue;
                    }

                    if (issueGridSegments != null && issueGridSegments.Count > 0)
                    {
                        // If a matching "997" row already exists, no new row is added.
                        // SingleOrDefault throws InvalidOperationException if more than one
                        // existing row matches.
                        Gridbound existing = issueGridSegments.SingleOrDefault(g => g.Flight == svcSegment.Flight && g.RFISubCode == "997" && g.Carrier == svcSegment.Carrier &&
                                g.Date == svcSegment.Date && g.Destination == svcSegment.Destination && g.Origin == svcSegment.Origin && g.Status == svcSegment.Status && g.RFICode == svcSegment.RFICode);
                        if (existing == null)
                        {
                            issueGridSegments.Add(new Gridbound { SegmentNumber = svcSegment.SegmentNumber, Amount = amount, Carrier = svcSegment.Carrier, Date = svcSegment.Date, Destination = svcSegment.Destination, Flight = svcSegment.Flight, Origin = svcSegment.Origin, Status = svcSegment.Status, RFICode = svcSegment.RFICode, RFISubCode = svcSegment.RFISubCode });
                        }
                    }
                    else
                    {
                        issueGridSegments.Add(new Gridbound { SegmentNumber = svcSegment.SegmentNumber, Amount = amount, Carrier = svcSegment.Carrier, Date = svcSegment.Date, Destination = svcSegment.Destination, Flight = svcSegment.Flight, Origin = svcSegment.Origin, Status = svcSegment.Status, RFICode = svcSegment.RFICode, RFISubCode = svcSegment.RFISubCode });
                    }

                    // Adds a row for each selected person who has an SVC line on this segment,
                    // since "0" means no line matched. Each check reads "*R" again. A null
                    // SelectedPeople throws NullReferenceException.
                    foreach (Person item1 in UIHelperApolo.SelectedPeople)
                    {
                        string segmentNumber = GetSVCSegmentNumber(svcSegment, item1);

                        if (segmentNumber != "0")
                        {
                            issueGridSegmentsPaxWise.Add(new Gridbound { SegmentNumber = svcSegment.SegmentNumber, Amount = amount, Carrier = svcSegment.Carrier, Date = svcSegment.Date, Destination = svcSegment.Destination, Flight = svcSegment.Flight, Origin = svcSegment.Origin, Status = svcSegment.Status, RFICode = svcSegment.RFICode, RFISubCode = svcSegment.RFISubCode });
                        }
                    }
                }
            }

            Logging.TraceLog.WriteLog("End Reading SVC", string.Empty, "ReadSVCs()");
        }
        #endregion

        public static void EnterNeedAndEnd()
        {
            ////ER - Commit The command
            SendTerminalCommand("R:EMDAPP");
            List<string> response = SendTerminalCommand("ER");
            if (null != response && response.Count > 0)
            {
                if (response.Count == 1 && response[0] == ">")
                {
                }
            }
        }

        public static bool EnterNeedAndEndBeforeEMDIssue()
        {
            bool faresVerified = false;
            ////R:EMDAPP - Append APP
            SendTerminalCommand("R:EMDAPP");
            // Indexing the first reply line throws if the host returns no lines.
            List<string> response = SendTerminalCommand("ER");

            // A "VERIFY ATFQ" reply leads to "T:R". If that reply contains ">$B-*" or is exactly "
            // *", "ER" is sent again.
            if (response[0].Contains("VERIFY ATFQ"))
            {
                response = SendTerminalCommand("T:R");
                if (response[0].Contains(">$B-*") || response[0].Equals(" *"))
                {
                    response = SendTerminalCommand("ER");
                }
            }

            if (response[0].Contains("DTE CONT"))
            {
                // On "DTE CONT" the user is asked whether to send one more "ER". Answering no
                // leaves that reply to be judged below.
                MessageBoxResult result = MessageBox.Show("DTE CONT, Do you want to proceed with one more 'ER'", "EMD-S Generator", MessageBoxButton.YesNo);

                if (result == MessageBoxResult.Yes)
                {
                    response = SendTerminalCommand("ER");
                }
            }

            //// ER - Commit The command
            if (null != response && response.Count > 0 && response.Count < 4)
            {
                // A short reply counts as accepted only if its first line contains "OK - " plus
                // the current locator. Otherwise every line not starting with ">" is shown. An
                // empty line in the reply throws IndexOutOfRangeException.
                if (!response[0].Contains("OK - " + CurrentRecordLocator))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var r in response)
                    {
                        if (r[0] != '>')
                        {
                            sb.AppendLine(r);
                        }
                    }

                    MessageBox.Show("You cannot proceed \n" + sb.ToString(), "EMD-S Generator");
                }
                else
                {
                    faresVerified = true;
                }
            }
            else if (null != response && response.Count > 4)
            {
                faresVerified = true;
            }

            return faresVerified;
        }

        /// <summary>
        /// It re-leads the current PNR
        /// </summary>
        public static void ReloadCurrentPNR()
        {
            // Looks for running processes by the name in code and starts the executable of the
            // first match again with "ENTRY=*R". Nothing happens when none is running.
            System.Diagnostics.Process[] pros = System.Diagnostics.Process.GetProcessesByName("Fenvato.Smartpoint");

            if (pros.Count() >= 1)
            {
                string pathToSPExe = pros[0].Modules[0].FileName;

                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = pathToSPExe;
                proc.StartInfo.Arguments = "ENTRY=*R";
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();
            }
        }

        /// <summary>
        /// It re-leads the current PNR
        /// </summary>
        public static void ReloadPNR()
        {
            // Reading CurrentBooking here retrieves the booking if nothing is cached, before the
            // cache is cleared for the next read.
            SendTerminalCommand("*" + CurrentBooking.RecordLocator);
            currentBooking = null;
        }

        public static List<EMDCarrierData> GetEMDData()
        {
            // The file sits in the folder from the XmlRFIFileLocation setting. SaveRFIData writes
            // to the same path.
            string xmlPath = Properties.Settings.Default.XmlRFIFileLocation + @"\CarriersAndRFIInfo.xml";
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                // With no resolver, external DTDs or entities in the file are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlPath);
            }
            catch (Exception e)
            {
                throw e;
            }

            string name = string.Empty;
            string code = string.Empty;
            string isValetParking = string.Empty;
            string isestrictDio = string.Empty;
            string isCustomerCare = string.Empty;

            List<EMDCarrierData> carriers = new List<EMDCarrierData>();
            try
            {
                // Reads Carrier elements under Carriers, each with Code, Name and EMDTypes/EMDType
                // children holding Code, SubCode and Name. A missing child gives an empty string.
                foreach (XmlNode carrier in xmlDoc.SelectNodes("/Carriers/Carrier"))
                {
                    EMDCarrierData data = new EMDCarrierData();
                    data.Code = GetChildNodeText(carrier, "Code");
                    data.Name = GetChildNodeText(carrier, "Name");

                    XmlNodeList nodes = carrier.SelectNodes("EMDTypes/EMDType");
                    if (nodes != null && nodes.Count > 0)
                    {
                        foreach (XmlNode node in nodes)
                        {
                            EMDType eType = new EMDType();
                            eType.Code = GetChildNodeText(node, "Code");
                            eType.SubCode = GetChildNodeText(node, "SubCode");
                            eType.Name = GetChildNodeText(node, "Name");
                            data.EMDTypes.Add(eType);
                        }
                    }

                    carriers.Add(data);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return carriers;
        }

        public static void SaveEMDData(List<EMDCarrierData> emdItems)
        {
            SaveRFIData(emdItems);
        }

        private static void SaveRFIData(List<EMDCarrierData> emdItems)
        {
            // Overwrites the file read by GetEMDData in the shape it expects. Text values are
            // escaped with SecurityElement.Escape. GetEMDData does not read the IsGroupDeposit
            // elements written here.
            string xmlPath = Properties.Settings.Default.XmlRFIFileLocation + @"\CarriersAndRFIInfo.xml";
            try
            {
                TextWriter tw = new StreamWriter(xmlPath);
                tw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                tw.WriteLine("<Carriers>");

                foreach (EMDCarrierData carrier in emdItems)
                {
                    // Null carriers are skipped. Any exception is shown in a message box rather
                    // than thrown.
                    if (null != carrier)
                    {
                        tw.WriteLine("<Carrier>");
                            tw.WriteLine("<Code>" + System.Security.SecurityElement.Escape(carrier.Code) + "</Code>");
                            tw.WriteLine("<Name>" + System.Security.SecurityElement.Escape(carrier.Name) + "</Name>");
                            tw.WriteLine("<IsGroupDeposit>" + System.Security.SecurityElement.Escape(carrier.Name) + "</IsGroupDeposit>");
                            tw.WriteLine("<EMDTypes>");
                            foreach (EMDType emdType in carrier.EMDTypes)
                            {
                                tw.WriteLine("<EMDType>");
                                    tw.WriteLine("<Code>" + System.Security.SecurityElement.Escape(emdType.Code) + "</Code>");
                                    tw.WriteLine("<SubCode>" + System.Security.SecurityElement.Escape(emdType.SubCode) + "</SubCode>");
                                    tw.WriteLine("<Name>" + System.Security.SecurityElement.Escape(emdType.Name) + "</Name>");
                                    tw.WriteLine("<IsGroupDeposit>" + System.Security.SecurityElement.Escape(carrier.Name) + "</IsGroupDeposit>");
                                tw.WriteLine("</EMDType>");
                            }
                            tw.WriteLine("</EMDTypes>");
                        tw.WriteLine("</Carrier>");
                    }
                }

                tw.WriteLine("</Carriers>");
                tw.Flush();
                tw.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "EMD-S Generator");
            }
        }

        /// <summary>
        /// Get the response lines from the xmlreceived from the host
        /// </summary>
        /// <param name="responseString">XML response received from the host</param>
        /// <returns>List of Lines</returns>
        private static List<string> GetResponseLines(string responseString)
        {
            List<string> retVal = new List<string>();

            XmlDocument xDoc = new XmlDocument();
            // Screen markers are turned into text before parsing. The end and start markers become
            // "&gt;", which the parser reads as ">". That is why lines begin with ">" (">*TE", the
            // filter in EnterNeedAndEndBeforeEMDIssue) and why dates may end in ".".
            responseString = responseString.Replace("<PILLOW/>", "@");
            responseString = responseString.Replace("<TABSTOP/>", ".");
            responseString = responseString.Replace("<EOM/>", "&gt;");
            responseString = responseString.Replace("<SOM/>", "&gt;");
            xDoc.XmlResolver = null;
            xDoc.LoadXml(responseString);

            // Each child of the root element becomes one line from its InnerText, so any nested
            // markup is flattened. Malformed XML makes LoadXml throw XmlException.
            XmlNodeList nodes = xDoc.DocumentElement.ChildNodes;
            foreach (XmlNode childNode in nodes)
            {
                retVal.Add(childNode.InnerText);
            }

            return retVal;
        }

        /// <summary>
        /// Checks Should I Add the SVC againt the PAX
        /// </summary>
        /// <param name="gridSegment">Grid Segment</param>
        /// <param name="pax">Passenger</param>
        private static bool ShouldAddSVC(Gridbound gridSegment, Person pax)
        {
            foreach (string svcLine in SVCScreenLines)
            {
                // Matches the carrier and origin with spaces on both sides, the date after a
                // space, and the name as "LAST/FIRST//". One matching SVC line is enough to skip
                // the passenger.
                if (svcLine.Contains(" " + gridSegment.Carrier + " ") && svcLine.Contains(" " + gridSegment.Origin + " ") && svcLine.Contains(" " + gridSegment.Date) && svcLine.Contains(pax.LastName + "/" + pax.FirstName + "//"))
                {
                    return false;
                }
            }

            return true;
        }

        private static string GetSVCSegmentNumber(Gridbound gridSegment, Person pax)
        {
            foreach (string svcLine in SVCScreenLines)
            {
                // Unlike ShouldAddSVC, the name does not need to be followed by "//". It returns
                // the single character at index 1, for example "3" for a line beginning " 3 SVC",
                // and "0" when no line matches.
                if (svcLine.Contains(" " + gridSegment.Carrier + " ") && svcLine.Contains(" " + gridSegment.Origin + " ") && svcLine.Contains(" " + gridSegment.Date) && svcLine.Contains(pax.LastName + "/" + pax.FirstName))
                {
                    return svcLine.Substring(1, 1);
                }
            }

            return "0";
        }

        /// <summary>
        /// InsertOSI
        /// </summary>
        /// <param name="svcSegment">GridSegment</param>
        /// <param name="paxCount">number of pax</param>
        private static void InsertOSI(Gridbound svcSegment, int paxCount)
        {
            // Reading IssueGridSegments may run ReadSVCs. Nothing is sent when there are no issue
            // rows. The carrier comes from the first issue row, not from svcSegment.
            if (UIHelperApolo.IssueGridSegments.Count() > 0)
            {
                if (svcSegment.RFISubCode.Equals("997"))
                {
                    // For "997", an extra line such as "@:3OSIXX*EMD PAID DDMMM 2Pax" is sent
                    // before the EMD number line.
                    SendTerminalCommand("@:3OSI" + UIHelperApolo.IssueGridSegments.ToList()[0].Carrier + "*" + "EMD PAID" + " " + svcSegment.Date + " " + paxCount.ToString() + "Pax");
                }

                // For example, carrier "XX" and EMD number N give "@:3OSIXX*EMD N".
                SendTerminalCommand("@:3OSI" + UIHelperApolo.IssueGridSegments.ToList()[0].Carrier + "*" + "EMD" + " " + svcSegment.EMDNumber);
            }
        }

        private static void RemoveSVCSegment(Gridbound segmentToRemove)
        {
            if (UIHelperApolo.IssueGridSegments.Count() > 0)
            {
                // For example, segment number "3" gives the entry "X3".
                SendTerminalCommand("X" + segmentToRemove.SegmentNumber);
            }
        }

        private static void EnterNotepadDIRemarks(bool EnterNotepadRemarks, bool EnterDIRemarks, Gridbound svcSegment)
        {
            List<string> RemarksToEnter;
            // DI templates are sent first with a "T-" prefix, then notepad templates with "@:5".
            // With no configured entries, each list holds one empty string, so a bare "T-" and
            // "@:5" are sent.
            if (EnterDIRemarks)
            {
                RemarksToEnter = new List<string>();
                foreach (var d in DIConfigs)
                {
                    string di = d;
                    RemarksToEnter.Add("T-" + di);
                }

                EnterRemarksWithPlaceHolders(RemarksToEnter, svcSegment);
            }

            if (EnterNotepadRemarks)
            {
                RemarksToEnter = new List<string>();
                foreach (var d in NPConfigs)
                {
                    string np = d;
                    RemarksToEnter.Add("@:5" + np);
                }

                EnterRemarksWithPlaceHolders(RemarksToEnter, svcSegment);
            }
        }

        private static void EnterRemarksWithPlaceHolders(List<string> Remarks, Gridbound svcSegment)
        {
            string np = string.Empty;

            foreach (var r in Remarks)
            {
                np = r;
                // Each placeholder is replaced from the grid row or the stored RFI codes. For
                // example, "@:5EMD %EMDNUMBER% %CARRIER%" with EMD N and carrier XX becomes
                // "@:5EMD N XX". A null field removes its placeholder, because String.Replace with
                // null deletes the match.
                np = np.Replace("%FLIGHTNUMBER%", svcSegment.Flight);
                np = np.Replace("%EMDNUMBER%", svcSegment.EMDNumber);
                np = np.Replace("%CARRIER%", svcSegment.Carrier);
                np = np.Replace("%AMOUNT%", svcSegment.Amount);
                np = np.Replace("%DATE%", svcSegment.Date);
                np = np.Replace("%DESTINATION%", svcSegment.Destination);
                np = np.Replace("%ORIGIN%", svcSegment.Origin);
                np = np.Replace("%RFICODE%", RFICodeEntered);
                np = np.Replace("%RFISUBCODE%", RFISubCodeEntered);

                SendTerminalCommand(np);
            }
        }

        private static bool IsOpenOrARPT(string TicketNumber)
        {
            // True when any "*TE/" reply line, after trimming leading spaces, starts with "OPEN"
            // or "ARPT", ignoring case.
            List<string> fqResult = SendTerminalCommand("*TE/" + TicketNumber);
            int ct = fqResult.Where(s => s.TrimStart().StartsWith("OPEN", StringComparison.OrdinalIgnoreCase) || s.TrimStart().StartsWith("ARPT", StringComparison.OrdinalIgnoreCase)).Count();
            return ct > 0;
        }

        public static void GetPlatingCarrierAndCarriers(string TicketNumber, ref List<PlatingCarrierCarrierAssociation> associatedCarriers)
        {
            string platingCarrier = string.Empty;
            // The caller's list is created when null, and results are added to it.
            if (null == associatedCarriers)
            {
                associatedCarriers = new List<PlatingCarrierCarrierAssociation>();
            }

            List<string> fqResult = SendTerminalCommand("*TE/" + TicketNumber);

            for (int i = 0; i < fqResult.Count; i++)
            {
                if (fqResult[i].Contains("PLATING CARRIER:"))
                {
                    int pos = fqResult[i].IndexOf("PLATING CARRIER:", StringComparison.OrdinalIgnoreCase);
                    // The plating carrier is the token that starts one character after "PLATING
                    // CARRIER:". A missing space after it makes Substring throw.
                    string tempLine = fqResult[i].Substring(pos + "PLATING CARRIER:".Length + 1).TrimStart();
                    int p = tempLine.IndexOf(" ");
                    platingCarrier = tempLine.Substring(0, p).Trim();
                }
                else if (fqResult[i].TrimStart().StartsWith("OPEN", StringComparison.OrdinalIgnoreCase) || fqResult[i].TrimStart().StartsWith("ARPT", StringComparison.OrdinalIgnoreCase))
                {
                    // Each OPEN or ARPT line gives the token after those four letters as the
                    // associated carrier. It is paired with the latest plating carrier seen above,
                    // which is empty if none has appeared yet. Contains uses that type's own
                    // equality.
                    string temp = fqResult[i].TrimStart();
                    temp = temp.Substring(4).TrimStart();
                    int pos = temp.IndexOf(" ");
                    PlatingCarrierCarrierAssociation p = new PlatingCarrierCarrierAssociation();
                    p.PlatingCarrier = platingCarrier;
                    p.AssociatedCarrier = temp.Substring(0, pos).Trim();
                    if (!associatedCarriers.Contains(p))
                        associatedCarriers.Add(p);
                }
            }
        }

        private static string FindSegmentNumberFromSVCLine(string line)
        {
            string segment = string.Empty;
            // Takes the first run of digits in the first four characters. For example, " 12
            // SVC..." gives "12". With no digit there, the character at index 1 is used.
            Match number = Regex.Match(line.Substring(0, Math.Min(4, line.Length)), @"\d+");
            segment = number.Success ? number.Value : line.Substring(1, 1);
            return segment;
        }

        private static string FindAmountFromSVC(string line)
        {
            string amount = string.Empty;

            int counter = 0;
            // Returns the text between the last slash and the slash before it. For example,
            // "A/B/C/D" gives "C". The search stops before index 0, so with no earlier slash after
            // index 0 the result is empty.
            int pos = line.LastIndexOf("/");
            if (pos > -1)
            {
                for (int index = pos - 1; index > 0; index--)
                {
                    if (line[index].Equals('/'))
                    {
                        counter = index;
                        break;
                    }
                }
            }

            if (counter > 0 && counter < pos)
            {
                counter += 1;
                amount = line.Substring(counter, pos - (counter));
            }

            return amount;
        }

        private static string FindRFICodeFromSVC(string line, bool isRFICode)
        {
            string rfiCode = string.Empty;
            string rficSubCode = string.Empty;
            string description = string.Empty;

            int descIndex = line.IndexOf("-");
            int rficSubCodeIndex = line.IndexOf("/");

            // Parts are taken only when the first dash comes before the first slash and sits past
            // index 3. For example, "xxxx-D/992/REST" gives "D" as the code and "992" as the text
            // between the first two slashes. When a part is not found, the method returns an empty
            // string.
            if (rficSubCodeIndex > -1 && descIndex > -1 && descIndex < rficSubCodeIndex && descIndex > 3)
            {
                rficSubCode = line.Substring(descIndex + 1, rficSubCodeIndex - descIndex - 1);

                if (line.Length > rficSubCodeIndex + 1)
                {
                    int rficNextSlashIndex = line.IndexOf("/", rficSubCodeIndex + 1);
                    if (rficNextSlashIndex > -1 && rficNextSlashIndex > rficSubCodeIndex)
                    {
                        description = line.Substring(rficSubCodeIndex + 1, rficNextSlashIndex - rficSubCodeIndex - 1);
                    }
                }
            }

            if (isRFICode)
            {
                rfiCode = rficSubCode;
            }
            else
            {
                rfiCode = description;
            }

            return rfiCode;
        }
        private static List<string> LoadRemarksFromConfig(string Type)
        {
            List<string> configs = new List<string>();

            // Reads the first column of the first table that DataSet infers from the file, keeping
            // values that start with the prefix, ignoring case, with the prefix removed. For
            // example, "DI.EMD %EMDNUMBER%" with "DI." gives "EMD %EMDNUMBER%". Errors on single
            // rows are ignored.
            string xmlpath = Properties.Settings.Default.XmlRFIFileLocation + @"\EMDConfiguration.xml";

            if (File.Exists(xmlpath))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(xmlpath);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        try
                        {
                            if (row[0].ToString().StartsWith(Type, StringComparison.OrdinalIgnoreCase))
                            {
                                configs.Add(row[0].ToString().Substring(Type.Length));
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // A missing file or no matching rows still gives one empty entry, so remark loops
            // always run at least once.
            if (configs.Count == 0)
            {
                configs.Add(string.Empty);
            }

            return configs;
        }

        private static InvoiceRemarksType GetInvoiceRemarkType(string categoryCode)
        {
            InvoiceRemarksType invoiceRemarksType;

            // Codes not listed map to DoYouOverride, the same as "DYO".
            switch (categoryCode)
            {
                case "DYO":
                    invoiceRemarksType = InvoiceRemarksType.DoYouOverride;
                    break;

                case "CR":
                    invoiceRemarksType = InvoiceRemarksType.FreeText;
                    break;

                case "AC":
                    invoiceRemarksType = InvoiceRemarksType.AgencyCorporate;
                    break;

                case "AR":
                    invoiceRemarksType = InvoiceRemarksType.AgencyRef;
                    break;

                case "FT":
                    invoiceRemarksType = InvoiceRemarksType.FareRules;
                    break;

                case "FS":
                    invoiceRemarksType = InvoiceRemarksType.FareStatement;
                    break;

                case "TK":
                    invoiceRemarksType = InvoiceRemarksType.TicketingArrangements;
                    break;

                case "X*":
                    invoiceRemarksType = InvoiceRemarksType.CancelAll;
                    break;

                default:
                    invoiceRemarksType = InvoiceRemarksType.DoYouOverride;
                    break;
            }

            return invoiceRemarksType;
        }

        public static string GetChildNodeText(XmlNode node, string childNodeName)
        {
            string retVal = "";
            if (node != null)
            {
                // The child name is used as an XPath relative to the node. A missing node or child
                // gives an empty string.
                XmlNode childNode = node.SelectSingleNode(childNodeName);
                if (childNode != null) retVal = childNode.InnerText;
            }

            return retVal;
        }

        /// <summary>
        /// Creates or updates the items in the xml file
        /// </summary>
        /// <param name="diEntriesItemList">DI items</param>
        /// <param name="npEntriesItemList">NP items</param>
        public static void UpdateRemarkEntries(List<RemarkEntry> diEntriesItemList, List<RemarkEntry> npEntriesItemList)
        {
            List<string> codes = new List<string>();

            string xmlpath = Properties.Settings.Default.XmlRFIFileLocation + @"\EMDConfiguration.xml";

            // Overwrites the file LoadRemarksFromConfig reads. Each Key is Name followed by Data,
            // so only entries whose Name begins with "DI." or "NP." are found there. Entries with
            // empty Data are not written.
            TextWriter tw = new StreamWriter(xmlpath);

            tw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            tw.WriteLine("<userKeys>");

            foreach (RemarkEntry entry in diEntriesItemList)
            {
                RemarkEntry r = entry;
                if (!string.IsNullOrEmpty(r.Data))
                {
                    tw.WriteLine("<Key>" + r.Name + r.Data + "</Key>");
                }
            }

            foreach (RemarkEntry entry in npEntriesItemList)
            {
                RemarkEntry r = entry;
                if (!string.IsNullOrEmpty(r.Data))
                {
                    tw.WriteLine("<Key>" + r.Name + r.Data + "</Key>");
                }
            }

            tw.WriteLine("</userKeys>");
            tw.Close();
        }

        public static string GetPassengerName(List<Person> selectedPeople)
        {
            StringBuilder passengerName = new StringBuilder();
            // Only people without a ticket code are listed, as "First Last" separated by commas
            // with the final comma removed. For example, "A B" and "C D" give "A B,C D". No such
            // people gives an empty string.
            foreach (var person in selectedPeople)
            {
                if (string.IsNullOrEmpty(person.TicketCode))
                {
                    passengerName.AppendFormat("{0} {1}{2}", person.FirstName, person.LastName, ",");
                }
            }

            int lastSeparator = passengerName.ToString().LastIndexOf(",");
            if (lastSeparator < 0)
            {
                return passengerName.ToString();
            }

            string pname = passengerName.Remove(lastSeparator, 1).ToString();
            return pname;
        }

        public static bool IsEticketRequired(string rfiSubCode, List<Person> selectedPeople)
        {
            // True when the subcode is not "997" and any selected person has no ticket code. This
            // matches IssueEMD, where every subcode except "997" puts the ticket number into the
            // command.
            if (!rfiSubCode.Equals("997", StringComparison.InvariantCultureIgnoreCase))
            {
                if (selectedPeople.Any(p => string.IsNullOrEmpty(p.TicketCode)))
                {
                    return true;
                }
            }

            return false;
        }

        private static List<string> GetEMDSupportedFOP()
        {
            // These names match cases in IssueEMD's payment switch, which also handles "CHECK",
            // "Exchange" and "Miscellaneous", values not offered here.
            return new List<string>() { "Cash", "Cheque", "CreditCard", "Invoice", "NonRef" };
        }
    }
}
