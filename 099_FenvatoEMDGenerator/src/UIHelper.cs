/*
 * Holds the static session state and helpers behind an EMD issuing window, and drives a terminal
 * emulator by sending text entries and parsing the XML it returns. The booking, ticket list, SVC
 * lines and the two issue grids are cached in static fields, filled lazily by their getters and
 * cleared at set points: ReloadPNR drops the booking, and IssueEMD and AddSVC drop the
 * per-passenger grid so it is rebuilt. A typical path runs AddSVC, which writes an SVC line and
 * then calls ReadSVCs to parse the SVC screen into grid rows, followed by IssueEMD, which sends
 * one EMDI entry per selected ticket and then adds OSI and remark entries, ends the transaction
 * and reloads the record. Every terminal exchange goes through SendTerminalCommand, and its
 * behaviour depends on the shared askForOverlap flag. Carrier and RFI data and the remark
 * templates are read from and written to XML files in the folder named by the XmlRFIFileLocation
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using Fenvato.TravelData.Factory;
using System.Configuration;
using Fenvato.TravelData;
using System.Diagnostics;
using Fenvato.EMDGenerator.Properties;
using Fenvato.Logging;
using System.IO;
using System.Xml;
using System.Data;
using System.Collections;

namespace Fenvato.EMDGenerator
{
    //Miscellaneous functions are kept in this class
    public static class UIHelper
    {
        #region Fields and Constants
        
        //Feilds used as a session variables
        public static bool askForOverlap = false;
        /// <summary>
        /// Card and miscellaneous-document forms of payment gathered by DoesPnrHaveAFOP; the
        /// CreditCard branch of IssueEMD reads only this list, so it holds nothing useful until
        /// DoesPnrHaveAFOP (or the FOPs getter) has run.
        /// </summary>
        private static List<Fenvato.TravelData.FormOfPayment> ccDetails = new List<TravelData.FormOfPayment>();
        /// <summary>
        /// One row per air segment of the booking, built on the first read of SVCGridSegments and
        /// then kept; ReloadPNR does not clear it.
        /// </summary>
        private static List<Gridbound> sVCGridSegments = null;
        /// <summary>
        /// Grid rows for SVC lines that carry a selected passenger's name, filled by ReadSVCs;
        /// setting this to null makes the next IssueGridSegmentsPaxWise read rebuild both grids
        /// from the terminal.
        /// </summary>
        private static List<Gridbound> issueGridSegmentsPaxWise = null; 
        /// <summary>
        /// One grid row per distinct SVC segment number that matches an air segment, filled by
        /// ReadSVCs; AddSVC also inserts a placeholder row here before the SVC exists on the
        /// screen.
        /// </summary>
        private static List<Gridbound> issueGridSegments = null;
        private static string currentRecordLocator = string.Empty;
        /// <summary>
        /// Set by IssueEMD for each segment it issues and by AddSVC, then substituted for %RFICODE%
        /// and %RFISUBCODE% in the DI and NP remark templates.
        /// </summary>
        public static string RFICodeEntered { get; set; }
        public static string RFISubCodeEntered { get; set; }
        /// <summary>
        /// Cached booking returned by CurrentBooking; ReloadPNR sets it back to null so the next
        /// read fetches the record again.
        /// </summary>
        private static TravelData.BookingFile currentBooking = null;
        /// <summary>
        /// Created once by the Factory getter; every booking, session and fare call goes through
        /// it.
        /// </summary>
        private static CommunicationFactory factory = null;
        /// <summary>
        /// Ticket numbers cached by the Tickets getter; once filled, they are not reloaded by any
        /// code in this class.
        /// </summary>
        private static List<string> tickets = null;
        private static List<TicketPassengerPair> ticketsAndPaxNames = null;
        /// <summary>
        /// Written only by DoesPnrHaveAFOP and only when at least one form of payment was found, so
        /// it keeps the earlier value otherwise.
        /// </summary>
        private static List<string> fops = null;
        private static List<string> sVCScreenLines = new List<string>();
        /// <summary>
        /// Passengers chosen in the UI; ReadSVCs iterates this list, so it must be set before any
        /// issue grid is built.
        /// </summary>
        private static List<Person> selectedPeople;
        /// <summary>
        /// Single emulator instance created with the class and shared by every SendTerminalCommand
        /// call.
        /// </summary>
        private static DravaLin.TerminalEmulation terminalEmulation = new DravaLin.TerminalEmulation();
        /// <summary>
        /// Computed once when the class is first used, so a later change in screen resolution is
        /// not picked up; width and height are 150 and 100 units smaller than the primary screen.
        /// </summary>
        private static double screenWidth = SystemParameters.PrimaryScreenWidth - 150.0;
        private static double screenHeight = SystemParameters.PrimaryScreenHeight - 100.0;
        /// <summary>
        /// SVC screen lines shared between AddSVC and ReadSVCs: AddSVC refreshes it after each
        /// write, and ReadSVCs reads the terminal only when it is still null.
        /// </summary>
        public static List<string> tempSVCScreenLines = null;
        
        #endregion

        #region Properties
        /// <summary>
        /// Gets the screen width.
        /// </summary>
        /// <value>The screen width.</value>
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
        /// <value>The screen height.</value>
        public static double ScreenHeight
        {
            get
            {
                return screenHeight;
            }
        }
        /// <summary>
        /// Gets the Window left.
        /// </summary>
        /// <value>The window left.</value>
        public static double WindowLeft
        {
            get
            {
                // Centers the window horizontally: on a 1920-wide screen the width is 1770 and
                // this returns (1920 - 1770) / 2 = 75.
                return (SystemParameters.PrimaryScreenWidth - screenWidth) / 2;
            }
        }

        /// <summary>
        /// Gets the window top.
        /// </summary>
        /// <value>The window top.</value> 
        public static double WindowTop
        {
            get
            {
                // Centers vertically the same way: on a 1080-high screen the height is 980 and
                // this returns (1080 - 980) / 2 = 50.
                return (SystemParameters.PrimaryScreenHeight - ScreenHeight) / 2;
            }
        }

        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        public static CommunicationFactory Factory
        {
            get
            {
                // Created lazily with the source ID from configuration; later reads return the
                // same factory.
                if (factory == null)
                {
                    factory = new ElsavanDesktopFactory(SourceID);
                }
                return factory;
            }
        }

        /// <summary>
        /// Gets the source ID.
        /// </summary>
        /// <value>The source ID.</value>
        public static string SourceID
        {
            get
            {
                // A missing ElsavanSourceID key yields null here and the ToString call throws a
                // NullReferenceException.
                return ConfigurationManager.AppSettings["ElsavanSourceID"].ToString();
            }
        }

        /// <summary>
        /// Gets or sets the selected people.
        /// </summary>
        /// <value>The selected people.</value>
        public static List<Person> SelectedPeople
        {
            get { return selectedPeople; }
            set { selectedPeople = value; }
        }

        /// <summary>
        /// Gets or sets the current record locator.
        /// </summary>
        /// <value>The current record locator.</value>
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
        /// Gets the current booking.
        /// </summary>
        /// <value>The current booking.</value>
        public static TravelData.BookingFile CurrentBooking
        {
            get
            {
                // Fetched from the desktop only when nothing is cached, so repeated reads cost no
                // terminal traffic until ReloadPNR clears the cache.
                if (currentBooking == null)
                {
                    //Retrieve the current PNR from the Elsavan Desktop
                    currentBooking = ((ElsavanFactory)Factory as ElsavanDesktopFactory).RetrieveCurrentBookingFile();
                }
                // Refreshes CurrentRecordLocator on every read, but only when the booking has a
                // locator, so an empty locator keeps the previous value.
                if (!string.IsNullOrEmpty(currentBooking.RecordLocator))
                {
                    CurrentRecordLocator = currentBooking.RecordLocator;
                }
                return currentBooking;
            }
        }

        /// <summary>
        /// Gets the DI configs.
        /// </summary>
        /// <value>The DI configs.</value>
        public static List<string> DIConfigs
        {
            get
            {
                return LoadRemarksFromConfig("DI.");
            }
        }

        /// <summary>
        /// Gets the NP configs.
        /// </summary>
        /// <value>The NP configs.</value>
        public static List<string> NPConfigs
        {
            get
            {
                return LoadRemarksFromConfig("NP.");
            }
        }

        /// <summary>
        /// Determines whether [is user signed on].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is user signed on]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsUserSignedOn
        {
            get
            {
                try
                {
                    // The session information is requested only as a probe: any exception is taken
                    // to mean no user is signed on.
                    SessionInformation sessionInformation = ((ElsavanFactory)Factory as ElsavanDesktopFactory).GetSessionInformation();
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

        #region Fare Rules Data

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="SegmentNumber">The segement no.</param>
        /// <returns></returns>
        public static List<string> FareRules(int SegmentNumber)
        {
            // Passes the segment number through to the desktop factory and copies the rules into a
            // list.
            return ((ElsavanFactory)Factory as ElsavanDesktopFactory).FareQuoteRules(SegmentNumber).ToList();
        }

        #endregion

        #region SVC Data

        /// <summary>
        /// Gets the SVC screen lines.
        /// </summary>
        /// <value>The SVC screen lines.</value>
        public static List<string> SVCScreenLines
        {
            get
            {
                // Raising the flag makes SendTerminalCommand follow the *R entry with MD and
                // append that output, so the SVC lines on the next page are also seen; it is
                // lowered straight after so other entries are not affected.
                askForOverlap = true;

                List<string> SVCScreenResponse = SendTerminalCommand("*R");
                askForOverlap = false;
                List<string> SVCScreenSplitLines = new List<string>();
                string SVCLine = string.Empty;
                bool SVCPresent = false;
                // Drops the bare ")>" marker lines before the join pass.
                SVCScreenResponse.RemoveAll(x => x.ToString() == ")>");
                foreach (string line in SVCScreenResponse)
                {
                    // An SVC line wraps onto the following line: the next non-SVC line is appended
                    // with its leading blanks trimmed, and only the joined result is kept. For
                    // example "1. SVC ...FEE" followed by "     /50.00" gives "1. SVC
                    // ...FEE/50.00". An SVC line that is the last line of the response has no
                    // partner and is not added.
                    if (line.Contains("SVC "))
                    {
                        SVCLine = line;
                        SVCPresent = true;
                    }
                    else
                    {
                        if (SVCPresent)
                        {
                            SVCLine += line.TrimStart();
                            SVCScreenSplitLines.Add(SVCLine);
                            SVCPresent = false;
                            SVCLine = string.Empty;
                        }
                    }
                }
                // Stores the parsed lines in the field and returns the same list; each read sends
                // *R and MD again.
                return sVCScreenLines = SVCScreenSplitLines;
            }
        }

        #endregion

        #region EMD Data

        /// <summary>
        /// Gets the SVC grid segments.
        /// </summary>
        /// <value>The SVC grid segments.</value>
        public static IEnumerable<Gridbound> SVCGridSegments
        {
            get
            {
                //This way when we return the value more calculation is performed
                if (sVCGridSegments == null)
                {
                    // Filled once, from the air segments of the booking as it stood at that
                    // moment.
                    sVCGridSegments = new List<Gridbound>();
                    foreach (AirSegment item in CurrentBooking.AirSegments)
                    {
                        // Date and OriginalDate both use day plus upper-case month, so 5 March
                        // becomes "05MAR"; Flight is the flight number as text.
                        sVCGridSegments.Add(new Gridbound() { Carrier = item.Carrier.Code, Flight = item.FlightNumber.ToString(), Date = item.StartDateTime.ToString("ddMMM").ToUpper(), Origin = item.Origin.Code, Destination = item.Destination.Code, OriginalDate = item.StartDateTime.ToString("ddMMM").ToUpper() });
                    }
                }
                return sVCGridSegments.AsEnumerable();
            }
        }


        public static IEnumerable<Gridbound> IssueGridSegments
        {
            get
            {
                // ReadSVCs rebuilds both grids together, so reading either property while its
                // field is null refreshes the other one as well.
                if (issueGridSegments == null)
                {
                    ReadSVCs();
                }

                return issueGridSegments;
            }
        }

        public static IEnumerable<Gridbound> IssueGridSegmentsPaxWise
        {
            get
            {
                // IssueEMD nulls this field first, so its lookup here always reads a fresh SVC
                // screen.
                if (issueGridSegmentsPaxWise == null)
                {
                    ReadSVCs();
                }

                return issueGridSegmentsPaxWise;
            }
        }

        /// <summary>
        /// Gets the RFI codes.
        /// </summary>
        /// <value>The RFI codes.</value>
        public static IEnumerable<string> RFICodes
        {
            get
            {
                // you would normally query a database here
                return new List<string> { "D" };
            }
        }

        /// <summary>
        /// Gets the RFI sub codes.
        /// </summary>
        /// <value>The RFI sub codes.</value>
        public static IEnumerable<string> EMDRFISubCodes
        {
            get
            {
                List<string> rfiSubCodesToReturn = new List<string>();
                // The codes are built in the same order as the descriptions in
                // EMDRFISubCodeDescriptions, so entry i of one list matches entry i of the other.
                rfiSubCodesToReturn.Add("992");

                foreach (Gridbound item in SVCGridSegments)
                {
                    // Two further codes are offered when any booked segment has this carrier; the
                    // break stops them from being added twice.
                    if (item.Carrier == "AY")
                    {
                        rfiSubCodesToReturn.Add("115");
                        rfiSubCodesToReturn.Add("225");
                        break;
                    }
                }
                // you would normally query a database here
                return rfiSubCodesToReturn;
            }
        }

        public static List<string> EMDRFISubCodeDescriptions
        {
            get
            {
                // Kept in step with EMDRFISubCodes: one description per code, in the same order
                // and under the same carrier test.
                List<string> rfiSubCodeDescription = new List<string>();

                rfiSubCodeDescription.Add("Ticket Amendment Fee");

                foreach (Gridbound item in SVCGridSegments)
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
        /// Gets the tickets.
        /// </summary>
        /// <value>The tickets.</value>
        public static IEnumerable<string> Tickets
        {
            get
            {
                // Cached after the first call; GetTicketsFromPNR costs one *HTE entry plus one *TE
                // entry per candidate ticket.
                if (tickets == null)
                {
                    tickets = GetTicketsFromPNR();
                }
                return tickets;
            }
        }

        public static List<TicketPassengerPair> TicketsAndPaxNames
        {
            get
            {
                // Cached the same way as Tickets, but built by the separate
                // GetTicketsAndNamesFromPNR pass.
                if (ticketsAndPaxNames == null)
                {
                    ticketsAndPaxNames = GetTicketsAndNamesFromPNR();
                }
                return ticketsAndPaxNames;
            }
        }

        #endregion

        /// <summary>
        /// Gets the FOP codes.
        /// </summary>
        /// <value>The FOP codes.</value>
        public static IEnumerable<string> EMDSupportedFOP
        {
            get
            {
                // Returns a new fixed list on every read.
                return GetEMDSupportedFOP();
            }
        }

        /// <summary>
        /// Gets the FOP codes.
        /// </summary>
        /// <value>The FOP codes.</value>
        public static List<string> FOPs
        {
            get
            {
                // DoesPnrHaveAFOP fills the fops field as a side effect; when the booking has no
                // form of payment the field stays null and so does the result.
                if (fops == null)
                {
                    DoesPnrHaveAFOP();
                }
                return fops;
            }
            set { }

        }

        #endregion
        /// <summary>
        /// Gets the tickets from PNR.
        /// </summary>
        /// <returns></returns>
        public static List<string> GetTicketsFromPNR()
        {
            // Reads the *HTE history, keeps only tickets whose coupon status is OPEN or ARPT
            // (checked one by one with IsOpenOrARPT), and expands ticket ranges into single
            // numbers.
            List<string> tickets = new List<string>();

            //*HTE will give us the ticket number in the case where the PNR is a 1 passenger PNR or a 1 passenger group PNR
            List<string> response = SendTerminalCommand("*HTE");

            // A null or empty response returns an empty list.
            if (response != null && response.Count > 0)
            {
                string line = response[0];
                if (line.TrimStart().StartsWith("TKT: ", StringComparison.OrdinalIgnoreCase))
                {
                    //this means there is only 1 ticket in the PNR
                    if (line.Length > 20)
                    {
                        //chech if the ticket is a range of tickets, then loop through and extract the PNR as per the range

                        string[] strArray = null;
                        long ticketFrom = 0;
                        long ticketTo = 0;

                        // A dash within the first 21 characters marks a range in the single-ticket
                        // header.
                        if (line.Substring(0, 21).Contains("-"))
                        {
                            //this means the ticket'..........3664193324 - 6........'
                            line = line.Substring(0, line.IndexOf("NAME:")).Trim();
                            strArray = line.Split('-');
                            // Example: a header of "TKT: 123 4567 890123-25" gives ticketFrom
                            // 1234567890123; ticketTo replaces the last digits of the first
                            // number with the text after the dash, giving
                            // 1234567890125.
                            string rangeStart = strArray[0].Substring(5, 3) + strArray[0].Substring(9, 4) + strArray[0].Substring(14, 6);
                            string rangeEnd = strArray[1].Trim();
                            ticketFrom = Convert.ToInt64(rangeStart);
                            ticketTo = Convert.ToInt64(rangeStart.Substring(0, rangeStart.Length - rangeEnd.Length) + rangeEnd);
                            //we will append the first three digits of the min ticket to the ticket returned from second number in the concatinated ticket string

                            while (ticketFrom <= ticketTo)
                            {
                                // The "0000000000000" format pads back the leading zeros that the
                                // long conversion drops, so every number keeps 13 digits.
                                line = ticketFrom.ToString("0000000000000");
                                // Each number in the range costs its own *TE entry.
                                if (IsOpenOrARPT(line))
                                {
                                    tickets.Add(line);
                                }
                                ticketFrom++;
                            }
                        }
                        else
                        {
                            //get the ticket from the line
                            line = line.Substring(5, 3) + line.Substring(9, 4) + line.Substring(14, 6);

                            if (IsOpenOrARPT(line))
                            {
                                tickets.Add(line);
                            }
                        }
                    }
                }
                else
                {
                    // The first two lines are headers; ticket lines are read from index 2 onwards.
                    if (response.Count > 2)
                    {
                        //then this means that there are multiple tickets for the PNR
                        for (int i = 2; i < response.Count; i++)
                        {
                            string ticket = response[i];
                            //the second line is the one we need to pull the tickets from

                            //we only need to get the lines that are of the format ">*TE           PENDING -            0995530238002"
                            //the line we need to get ticket from

                            if (ticket.StartsWith(">*TE", StringComparison.OrdinalIgnoreCase))
                            {
                                ticket = ticket.Trim();
                                int ind;

                                // The ticket number is the last space-separated token of the
                                // trimmed line.
                                ind = ticket.LastIndexOf(" ");
                                if (ind + 1 <= ticket.Length)
                                {
                                    ticket = ticket.Substring(ind + 1);
                                }

                                //this means there is a range in the ticket number
                                if (ticket.Contains('-'))
                                {
                                    // In a range such as "0995530238002-04" the text after the
                                    // dash ("04") is the tail of the last ticket, and the part
                                    // before it is the first ticket.
                                    string endChars = ticket.Substring(ticket.IndexOf('-') + 1);
                                    ticket = ticket.Substring(0, ticket.IndexOf('-'));
                                    if (IsOpenOrARPT(ticket))
                                    {
                                        tickets.Add(ticket);
                                    }
                                    bool found = false;
                                    while (!found)
                                    {
                                        // Steps to the next ticket number and pads it back to the
                                        // original length, so "0995530238002" becomes
                                        // "0995530238003" rather than losing its leading zero.
                                        long ticketNumber = long.Parse(ticket);
                                        ticketNumber++;
                                        string strNew = ticketNumber.ToString();
                                        string strResult = string.Empty;
                                        if (ticket.Length > strNew.Length)
                                        {
                                            strNew = strNew.PadLeft(ticket.Length, '0');
                                        }
                                        bool moreChars = false;
                                        // Builds the new number digit by digit from the right,
                                        // taking the new digit wherever it differs; the reversed
                                        // result equals the padded incremented number.
                                        for (int j = ticket.Length - 1; j >= 0; j--)
                                        {
                                            if (ticket[j] != strNew[j])
                                            {
                                                moreChars = true;
                                                strResult = strResult + strNew[j];
                                            }
                                            else
                                            {
                                                strResult = strResult + ticket[j];
                                            }
                                        }
                                        char[] charArray = strResult.ToCharArray();
                                        Array.Reverse(charArray);
                                        ticket = new string(charArray);
                                        if (IsOpenOrARPT(ticket))
                                        {
                                            tickets.Add(ticket);
                                        }
                                        // Any increment changes at least one digit, so in practice
                                        // the loop ends through the EndsWith test: for
                                        // "0995530238002-04" it adds ...002, ...003 and ...004,
                                        // then stops.
                                        if (!moreChars)
                                        {
                                            found = true;
                                        }
                                        // The status check runs before this test, so the last
                                        // ticket of the range is included when it is OPEN or ARPT.
                                        if (ticket.EndsWith(endChars))
                                        {
                                            found = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // A plain ticket line adds its single number.
                                    if (IsOpenOrARPT(ticket))
                                    {
                                        tickets.Add(ticket);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // With two or more tickets, a blank entry is put first; a single ticket or an empty
            // list is returned without one.
            if (tickets.Count > 1)
            {
                tickets.Insert(0, string.Empty);
            }

            return tickets;
        }

        /// <summary>
        /// Sends *HTE again and collects one form-of-payment token from each "ISSUED: " line that
        /// contains "FOP:"; lines without it are ignored.
        /// </summary>
        public static List<string> GetFopsFromTickets()
        {
            List<string> fops = new List<string>();

            //*HTE will give us the ticket number in the case where the PNR is a 1 passenger PNR or a 1 passenger group PNR
            List<string> response = SendTerminalCommand("*HTE");

            if (response != null && response.Count > 0)
            {
                foreach (string text in response)
                {
                    string line = text;
                    // Any response line can qualify, not just the first, so a multi-ticket history
                    // gives several tokens in response order.
                    if (line.TrimStart().StartsWith("ISSUED: ", StringComparison.OrdinalIgnoreCase))
                    {
                        if (line.Contains("FOP:"))
                        {
                            int nIndex = line.IndexOf("FOP:");

                            // The form of payment is the token after "FOP:" up to the next space,
                            // or to the end of the line when no space follows.
                            line = line.Substring(nIndex + 4).TrimStart();

                            int nSpaceIndex = line.IndexOf(" ");

                            if (nSpaceIndex > -1)
                            {
                                line = line.Substring(0, nSpaceIndex);
                            }

                            fops.Add(line);
                        }
                    }
                }
            }
            return fops;
        }

        /// <summary>
        /// Gets the tickets and names from PNR.
        /// </summary>
        /// <returns></returns>
        public static List<TicketPassengerPair> GetTicketsAndNamesFromPNR()
        {
            // Follows the same *HTE parsing as GetTicketsFromPNR, but pairs each OPEN or ARPT
            // ticket with a passenger name; single-ticket range headers are not expanded here.
            List<TicketPassengerPair> ticketPaxPair = new List<TicketPassengerPair>();

            //*HTE will give us the ticket number in the case where the PNR is a 1 passenger PNR or a 1 passenger group PNR
            List<string> response = SendTerminalCommand("*HTE");

            if (response != null && response.Count > 0)
            {
                string line = response[0];
                if (line.TrimStart().StartsWith("TKT: ", StringComparison.OrdinalIgnoreCase))
                {
                    //this means there is only 1 ticket in the PNR
                    if (line.Length > 20)
                    {
                        //get the ticket from the line
                        line = line.Substring(5, 3) + line.Substring(9, 4) + line.Substring(14, 6);

                        if (IsOpenOrARPT(line))
                        {
                            // The name is everything after "NAME:" on the header line, trimmed;
                            // without that label an empty name is paired with the ticket.
                            string tempText0 = response[0];
                            if (tempText0.Contains("NAME:"))
                            {
                                int nameIndex = tempText0.IndexOf("NAME:");
                                if (-1 < nameIndex)
                                {
                                    string name = tempText0.Substring(nameIndex + 5).Trim();
                                    ticketPaxPair.Add(new TicketPassengerPair(name, line));
                                }
                                else
                                {
                                    ticketPaxPair.Add(new TicketPassengerPair(string.Empty, line));
                                }
                            }
                            else
                            {
                                ticketPaxPair.Add(new TicketPassengerPair(string.Empty, line));
                            }
                        }
                    }
                }
                else
                {
                    // Ticket lines start at index 2, as in GetTicketsFromPNR.
                    if (response.Count > 2)
                    {
                        //then this means that there are multiple tickets for the PNR
                        for (int i = 2; i < response.Count; i++)
                        {
                            string ticket = response[i];
                            //the second line is the one we need to pull the tickets from

                            //we only need to get the lines that are of the format ">*TE           PENDING -            0995530238002"

                            if (ticket.StartsWith(">*TE", StringComparison.OrdinalIgnoreCase))
                            {
                                ticket = ticket.Trim();
                                string pax = string.Empty;
                                int searchindex;
                                // Splits the trimmed line at its last space: the tail is the
                                // ticket and the head, trimmed, is cut down to its own last token
                                // below, which becomes the passenger text.
                                searchindex = ticket.LastIndexOf(" ");
                                if (searchindex + 1 <= ticket.Length)
                                {
                                    pax = ticket.Substring(0, searchindex).Trim();
                                    ticket = ticket.Substring(searchindex + 1);
                                }

                                searchindex = pax.LastIndexOf(" ");
                                if (searchindex + 1 <= pax.Length)
                                {
                                    pax = pax.Substring(searchindex + 1).Trim();
                                }

                                //this means there is a range in the ticket number
                                if (ticket.Contains('-'))
                                {
                                    // Range expansion works as in GetTicketsFromPNR, and every
                                    // ticket from the range is paired with the same passenger
                                    // text.
                                    string endChars = ticket.Substring(ticket.IndexOf('-') + 1);
                                    ticket = ticket.Substring(0, ticket.IndexOf('-'));
                                    if (IsOpenOrARPT(ticket))
                                    {
                                        ticketPaxPair.Add(new TicketPassengerPair(pax, ticket));
                                    }
                                    bool found = false;
                                    while (!found)
                                    {
                                        long ticketNumber = long.Parse(ticket);
                                        ticketNumber++;
                                        string strNew = ticketNumber.ToString();
                                        string strResult = string.Empty;
                                        if (ticket.Length > strNew.Length)
                                        {
                                            strNew = strNew.PadLeft(ticket.Length, '0');
                                        }
                                        bool moreChars = false;
                                        for (int j = ticket.Length - 1; j >= 0; j--)
                                        {
                                            if (ticket[j] != strNew[j])
                                            {
                                                moreChars = true;
                                                strResult = strResult + strNew[j];
                                            }
                                            else
                                            {
                                                strResult = strResult + ticket[j];
                                            }
                                        }
                                        char[] charArray = strResult.ToCharArray();
                                        Array.Reverse(charArray);
                                        ticket = new string(charArray);
                                        if (IsOpenOrARPT(ticket))
                                        {
                                            ticketPaxPair.Add(new TicketPassengerPair(pax, ticket));
                                        }
                                        if (!moreChars)
                                        {
                                            found = true;
                                        }
                                        if (ticket.EndsWith(endChars))
                                        {
                                            found = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (IsOpenOrARPT(ticket))
                                    {
                                        ticketPaxPair.Add(new TicketPassengerPair(pax, ticket));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ticketPaxPair;
        }

        /// <summary>
        /// Issues the EMD.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="selectedItems">The selected items.</param>
        /// <param name="IsEnterOSI">if set to <c>true</c> [is enter OSI].</param>
        /// <param name="IsRemoveSVCSegment">if set to <c>true</c> [is remove SVC segment].</param>
        /// <param name="IsEnterDIRemark">if set to <c>true</c> [is enter DI remark].</param>
        /// <param name="fop">The FOP.</param>
        /// <param name="emailNo">The e-mail address.</param>
        /// <returns></returns>
        public static string IssueEMD(Gridbound segment, List<PassengerAndTicketPair> selectedItems, bool IsEnterOSI, bool IsRemoveSVCSegment, bool IsEnterDIRemark, string fop, string emailNo)
        {
            // Issues EMDs for one chosen SVC grid row: it ends the transaction, finds the matching
            // per-passenger rows, sends an EMDI entry per selected ticket with the form-of-payment
            // suffix when needed, then adds OSI and remarks, removes the SVC if asked and reloads.
            // It returns "EMD Issued Successfully" after at least one successful entry; an empty
            // string means nothing was issued, the pre-issue end failed, or an entry failed.
            TraceLog.WriteLog("IssuingEMD Start", "", "IssueEMD()");

            bool issued = false;
            string ret = string.Empty;
            // Forces IssueGridSegmentsPaxWise below to call ReadSVCs and read the current SVC
            // screen.
            issueGridSegmentsPaxWise = null;
            
            // GroupDepositRFISubCode is a comma-separated list; nIndex > -1 means the row's sub
            // code is in it, which selects the group-deposit path (an extra end now, no ticket in
            // the EMDI entry, and the TCP line in InsertOSI).
            string[] strArray = System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"].Split(',');
            int nIndex = Array.FindIndex(strArray, x => x.Equals(segment.RFISubCode, StringComparison.InvariantCultureIgnoreCase));
            if (nIndex > -1)
            {
                EnterNeedAndEnd();
            }

            // Issuing goes ahead only if the end entry succeeds; otherwise the method logs and
            // returns an empty string.
            if (EnterNeedAndEndBeforeEMDIssue())
            {
                // Matches rows on segment number, flight, destination, carrier, date and origin,
                // ignoring case; the segment number stays in the test so a second SVC on the same
                // flight is not picked up.
                IEnumerable<Gridbound> matchingSegments = IssueGridSegmentsPaxWise.Where(s =>
                    s.SegmentNumber == segment.SegmentNumber && s.Flight.Equals(segment.Flight, StringComparison.OrdinalIgnoreCase) && s.Destination.Equals(segment.Destination, StringComparison.OrdinalIgnoreCase) &&
                    s.Carrier.Equals(segment.Carrier, StringComparison.OrdinalIgnoreCase) && s.Date.Equals(segment.Date, StringComparison.OrdinalIgnoreCase) && s.Origin.Equals(segment.Origin, StringComparison.OrdinalIgnoreCase)).Distinct();

                Gridbound theSegment = null;

                // A row whose listed fields all equal those of the last processed row is skipped,
                // so repeated passenger rows for the same SVC give one round of EMDI entries;
                // theSegment is only the row last processed, not a list of all processed rows.
                foreach (Gridbound item in matchingSegments)
                {
                    if (null != theSegment)
                    {
                        if (theSegment.Amount == item.Amount && theSegment.Carrier == item.Carrier &&
                            theSegment.Date == item.Date && theSegment.Destination == item.Destination &&
                            theSegment.Flight == item.Flight && theSegment.Origin == item.Origin &&
                            theSegment.RFICode == item.RFICode && theSegment.RFISubCode == item.RFISubCode &&
                            theSegment.SegmentNumber == item.SegmentNumber && theSegment.Status == item.Status)
                        {
                            continue;
                        }
                        theSegment = item;
                    }
                    else
                    {
                        theSegment = item;
                    }

                    // Stored in the shared properties so EnterRemarksWithPlaceHolders can fill
                    // %RFICODE% and %RFISUBCODE% for this row.
                    RFICodeEntered = item.RFICode;
                    RFISubCodeEntered = item.RFISubCode;


                    foreach (PassengerAndTicketPair ticket in selectedItems)
                    {
                        string command;
                        // For segment "3" and ticket 1234567890123 the entry is
                        // "EMDI/SM3/IC1234567890123"; when an e-mail value is given it also gets
                        // "/PE", the value and "-R". Group-deposit rows send only "EMDI/SM3".
                        if (nIndex > -1)
                        {
                            command = "EMDI/SM" + item.SegmentNumber.Trim();
                        }
                        else
                        {
                            if (emailNo == "")
                            {
                                command = "EMDI/SM" + item.SegmentNumber.Trim() + "/IC" + ticket.TicketNumber;
                            }
                            else
                            {
                                command = "EMDI/SM" + item.SegmentNumber.Trim() + "/IC" + ticket.TicketNumber + "/PE" + emailNo + "-R";
                            }
                        }

                        // A form-of-payment suffix is added only when the booking itself has no
                        // form of payment; otherwise the EMDI entry is sent without one.
                        if (null == CurrentBooking.FormOfPayment)
                        {
                            // Read fresh from *HTE for each ticket; only the Miscellaneous and
                            // Invoice cases use it.
                            List<string> fops = GetFopsFromTickets();

                            switch (fop)
                            {
                                case "Cash":
                                    command = command + "/FS";
                                    break;
                                case "Cheque":
                                    command = command + "/FCK";
                                    break;
                                case "CHECK":
                                    command = command + "/FCK";
                                    break;
                                case "NonRef":
                                    command = command + "/FNONREF"; //inorder to add nonref code in command adding /F should be placed before that.
                                    break;
                                case "Exchange":
                                    command = command + "/FEX"; //inorder to add Ex code in command adding /F should be placed before that.
                                    break;
                                case "Miscellaneous":
                                    // Adds "/F" followed by the first issued FOP token that starts
                                    // with "MS"; when no token matches, a bare "/F" is left.
                                    if (null != fops)
                                    {
                                        command = command + "/F";
                                        foreach (string item1 in fops)
                                        {
                                            if (item1.StartsWith("MS"))
                                            {
                                                command = command + item1;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                case "Invoice":
                                    // Same as Miscellaneous but with the first token that starts
                                    // with "INV".
                                    if (null != fops)
                                    {
                                        command = command + "/F";
                                        foreach (string item1 in fops)
                                        {
                                            if (item1.StartsWith("INV"))
                                            {
                                                command = command + item1;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                case "CreditCard":
                                    // ccDetails comes from DoesPnrHaveAFOP; when it is empty, only
                                    // "/F" is appended.
                                    if (null != ccDetails)
                                    {
                                        command = command + "/F";
                                        foreach (TravelData.FormOfPayment fopCC in ccDetails)
                                        {
                                            CCDetails objCCDetails = new CCDetails();
                                            objCCDetails.CardNumber = fopCC.CreditCardNumber;
                                            objCCDetails.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                            // The user confirms or edits the card number in a
                                            // modal dialog; cancelling leaves just "/F" on the
                                            // entry.
                                            bool? dialogResult = objCCDetails.ShowDialog();
                                            if (dialogResult.HasValue && dialogResult.HasValue && dialogResult.Value == true)
                                            {
                                                string Carrier = string.Empty;
                                                // Maps the issuer to the two-letter code put in
                                                // front of the card number; an issuer not listed
                                                // gives an empty code.
                                                switch (fopCC.Issuer)
                                                {
                                                    case CreditCardIssuer.AmericanExpress:
                                                        Carrier = "AX";
                                                        break;

                                                    case CreditCardIssuer.CarteBlanche:
                                                        Carrier = "CB";
                                                        break;

                                                    case CreditCardIssuer.DinersClub:
                                                        Carrier = "DC";
                                                        break;

                                                    case CreditCardIssuer.Discover:
                                                        Carrier = "DS";
                                                        break;

                                                    case CreditCardIssuer.Jcb:
                                                        Carrier = "JC";
                                                        break;

                                                    case CreditCardIssuer.MasterCard:
                                                        Carrier = "CA";
                                                        break;

                                                    case CreditCardIssuer.AirPlus:
                                                        Carrier = "TP";
                                                        break;

                                                    case CreditCardIssuer.VisaCard:
                                                        Carrier = "VI";
                                                        break;

                                                    default:
                                                        Carrier = "";
                                                        break;
                                                }

                                                // Expiry as two-digit month then two-digit year:
                                                // December 2025 gives "12" + "25" = "1225", and the
                                                // entry gets code, card number, "*D1225*A" and the
                                                // approval code.
                                                string expMMdd = fopCC.CreditCardExpirationDate.Month.ToString().PadLeft(2, '0') + (fopCC.CreditCardExpirationDate.Year - 2000).ToString().PadLeft(2, '0');
                                                command = command + Carrier + objCCDetails.CardNumber + "*D" + expMMdd + "*A" + fopCC.CreditCardApprovalCode;
                                            }
                                            // Only the first card in ccDetails is offered,
                                            // whatever the dialog result.
                                            break;
                                        }
                                    }
                                    break;
                            }
                        }
                        // More than two response lines count as success; anything shorter is an
                        // error.
                        List<string> response = SendTerminalCommand(command);

                        // A successful issue returns more than two lines; the EMD number is the
                        // second line up to the first double space after position 10, or the
                        // whole line when there is none.
                        if (response.Count > 2)
                        {
                            int emdNumberEnd = response[1].IndexOf("  ", 10);
                            item.EMDNumber = emdNumberEnd > -1 ? response[1].Substring(0, emdNumberEnd) : response[1].TrimEnd();
                            // Redisplays the record by its locator after each successful issue.
                            SendTerminalCommand("*" + CurrentRecordLocator);
                            issued = true;
                        }
                        else
                        {
                            // On failure every line longer than one character is shown, and the
                            // method returns at once, skipping OSI, remarks, SVC removal, the ends
                            // and the reloads for this and all later rows and tickets.
                            StringBuilder sb = new StringBuilder();
                            foreach (string responseLine in response)
                            {
                                if (responseLine.Length > 1)
                                {
                                    sb.AppendLine(responseLine);
                                }
                            }
                            string error = sb.ToString();
                            error = error.Trim();

                            if (error.Length > 0)
                            {
                                MessageBox.Show(error, "EMD-S Generator");
                            }

                            return string.Empty;
                        }
                    }
                    // A group booking reports the seat count of its first air segment; otherwise
                    // one passenger per selected ticket is counted.
                    if (IsEnterOSI)
                    {
                        int paxCount = IsGroupPNR() ? CurrentBooking.AirSegments[0].NumberOfSeats : selectedItems.Count;
                        InsertOSI(item, paxCount);
                    }

                    if (IsEnterDIRemark)
                    {
                        EnterNotepadDIRemarks(true, true, item);
                    }
                    // Each issued row is closed with its own end entry before the next row is
                    // processed.
                    EnterNeedAndEnd();
                }
                // The SVC segment is cancelled by the number of the row passed in, once after all
                // matching rows are done.
                if (IsRemoveSVCSegment)
                {
                    RemoveSVCSegment(segment);
                }
                // The final end is followed by ReloadPNR, which clears the cached booking, and by
                // a redisplay in the desktop process.
                EnterNeedAndEnd();
                ReloadPNR();
                ReloadCurrentPNR();
                // issued is set only after a successful EMDI response, so this text means at least
                // one EMD went through.
                if (issued)
                {
                    ret = "EMD Issued Successfully";
                }
            }
            TraceLog.WriteLog("IssuingEMD End", "", ret + " IssueEMD()");
            return ret;
        }

        /// <summary>
        /// Adds the SVC.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="RFICode">The RFI code.</param>
        /// <param name="EMDRFISubCode">The RFI sub code.</param>
        /// <param name="Amount">The amount.</param>
        public static string AddSVC(Gridbound segment, string RFICode, string EMDRFISubCode, string rfiSubCodeDescription, string Amount, List<Person> selectedPeople)
        {
            // Writes one SVC line per selected passenger who does not already have a matching one,
            // then reparses the SVC screen so the issue grids show the new segment numbers, and
            // finally reloads the booking.
            TraceLog.WriteLog("Start Adding SVC", "", "AddSVC()");

            if (issueGridSegments == null)
            {
                issueGridSegments = new List<Gridbound>();
            }

            if (issueGridSegmentsPaxWise == null)
            {
                issueGridSegmentsPaxWise = new List<Gridbound>();
            }

            // The placeholder lets the grid show the new row before its SVC exists; it is removed
            // when an existing SVC makes the write unnecessary.
            Gridbound placeholderSegment = new Gridbound { Amount = Amount, Carrier = segment.Carrier, PlatingCarrier = segment.PlatingCarrier, Date = segment.Date, Destination = segment.Destination, Flight = segment.Flight, Origin = segment.Origin, Status = "EK", OriginalDate = segment.Date };
            issueGridSegments.Add(placeholderSegment);

            string svcScreenData = string.Empty;
            string ret = string.Empty;
            string command;

            //get the tickets for the PNR
            if (Tickets.Count() < 1 && segment.PlatingCarrier == null)
            {
                //there are no tickets so just add the SVC with the marketing Carrier as the plating Carrier
                segment.PlatingCarrier = segment.Carrier;
            }

            // The ticket check above calls the Tickets getter, so the first AddSVC in a session
            // also runs the *HTE ticket scan.
            foreach (Person pax in selectedPeople)
            {
                // svcSegment is the same object as segment, so the new date below also changes
                // segment and is used in this entry and in every later pass of the loop.
                if (EMDRFISubCode.Equals("992") && segment.Carrier == ConfigurationManager.AppSettings["ConfiguredAirlines"])
                {
                    Gridbound svcSegment = segment;
                    // The date becomes the day after the latest air segment: if the last flight is
                    // on 04MAR, the SVC is dated 05MAR.
                    DateTime maxDate = CurrentBooking.AirSegments.Max(z => z.StartDateTime.Date);
                    maxDate = maxDate.AddDays(1);
                    svcSegment.Date = maxDate.ToString("ddMMM").ToUpper();
                }
                // For plating carrier XX, origin LHR, date 05MAR, passenger 2, RFI code D, sub
                // code 992, description "Ticket Amendment Fee" and amount 50.00 this gives
                // "0SVCXXEK1LHR05MAR-N2/D/992/Ticket Amendment Fee/50.00".
                command = "0SVC" + segment.PlatingCarrier + "EK1" + segment.Origin + segment.Date + "-N" + pax.PassengerNumber.ToString() + "/" + RFICode + "/" + EMDRFISubCode + "/" + rfiSubCodeDescription + "/" + Amount;
                TraceLog.WriteLog("Command for Add SVC ", "", command + " Command");
                // ShouldAddSVC reads the SVC screen again (*R and MD) for every passenger before
                // deciding.
                if (ShouldAddSVC(segment, pax))
                {
                    SendTerminalCommand(command);

                    // The refreshed lines are kept in tempSVCScreenLines so ReadSVCs below parses
                    // them instead of asking the terminal once more.
                    tempSVCScreenLines = SVCScreenLines;
                    string SVCNumber = GetSVCSegmentNumber(segment, pax, tempSVCScreenLines);
                    // The number of the new SVC line is written to the first grid row; "0" is
                    // written when no line matches the segment and passenger.
                    issueGridSegments.ToList()[0].SegmentNumber = SVCNumber;
                    // Nulling the per-passenger grid makes ReadSVCs rebuild both grids from the
                    // fresh lines.
                    issueGridSegmentsPaxWise = null;
                    ReadSVCs();
                }
                else
                {
                    TraceLog.WriteLog("ShouldAddSVC() ", "", "Else ShouldAddSVC()");
                    //remove the placeholder added to the issueGridSegments as it is already contained in the PNR
                    issueGridSegments.Remove(placeholderSegment);
                }
            }

            // The codes just used are stored for later remark placeholders.
            RFICodeEntered = RFICode;
            RFISubCodeEntered = EMDRFISubCode;

            // ReloadPNR clears the cached booking; ReloadCurrentPNR asks the desktop process to
            // redisplay it. ret is never assigned, so the method returns an empty string.
            ReloadPNR();
            ReloadCurrentPNR();

            TraceLog.WriteLog("End Adding SVC", "", svcScreenData + " AddSVC()");

            return ret;
        }

        #region QuestionAsking Methods

        /// <summary>
        /// Determines whether this instance has air segments.
        /// </summary>
        public static bool HasAirSegments()
        {
            // Counts the cached SVCGridSegments rows, which reflect the booking as first read.
            if (SVCGridSegments.Count() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the PNR has an infant.
        /// </summary>
        public static bool HasInfantInPNR()
        {
            // True as soon as one passenger is an infant; an empty passenger list gives false.
            foreach (Person passenger in CurrentBooking.Passengers)
            {
                if (passenger.PassengerType == PassengerType.Infant)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is group PNR].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is group PNR]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsGroupPNR()
        {
            int groupsegcount = CurrentBooking.AirSegments[0].NumberOfSeats;
            int groupCount = (from p in CurrentBooking.Passengers where !(p.PassengerType == PassengerType.Infant) select p).Count();
            // The result depends only on whether any passenger has IsGroup set; the two counts
            // above do not affect it.
            int isGP = (from p in CurrentBooking.Passengers where p.IsGroup == true select p).Count();
            if (isGP > 0) return true;
            else return false;
        }

        /// <summary>
        /// Determines whether this instance [can ask for names].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance [can ask for names]; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasNamesInPNR()
        {
            // True when the booking has at least one passenger.
            if (CurrentBooking.Passengers.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether pnr has A FOP.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if pnr has A FOP; otherwise, <c>false</c>.
        /// </returns>
        public static bool DoesPnrHaveAFOP()
        {
            // Collects payment type names from the booking's own form of payment and from every
            // filed fare, stores them, split and without repeats, in the fops field, and returns
            // whether any were found.
            bool fopExists = false;

            // Reset on every call, so IssueEMD's credit-card branch sees only the cards of the
            // latest check.
            ccDetails = new List<TravelData.FormOfPayment>();

            List<string> fopExistsList = new List<string>();

            if (null != CurrentBooking.FormOfPayment)
            {
                // The booking-level payment is counted only for these five types.
                if (CurrentBooking.FormOfPayment.TypeOfPayment == TypeOfPayment.Cash || CurrentBooking.FormOfPayment.TypeOfPayment == TypeOfPayment.Cheque || CurrentBooking.FormOfPayment.TypeOfPayment == TypeOfPayment.CreditCard || CurrentBooking.FormOfPayment.TypeOfPayment == TypeOfPayment.Exchange || CurrentBooking.FormOfPayment.TypeOfPayment == TypeOfPayment.Ticket)
                {
                    fopExistsList.Add(CurrentBooking.FormOfPayment.TypeOfPayment.ToString());
                }
            }

            if (null != CurrentBooking.FiledFares)
            {
                if (CurrentBooking.FiledFares.Count > 0)
                {
                    foreach (AirFiledFareQuote item in CurrentBooking.FiledFares)
                    {
                        ReadOnlyCollection<TravelData.FormOfPayment> fops = item.FormOfPayments;
                        if (null != fops)
                        {
                            if (fops.Count > 0)
                            {
                                foreach (TravelData.FormOfPayment fop in fops)
                                {
                                    if (!fopExistsList.Contains(fop.TypeOfPayment.ToString()))
                                    {
                                        fopExistsList.Add(fop.TypeOfPayment.ToString());
                                    }
                                    // Card and miscellaneous-document payments from filed fares
                                    // are kept whole, for IssueEMD's credit-card dialog.
                                    if (fop.TypeOfPayment == TypeOfPayment.CreditCard || fop.TypeOfPayment == TypeOfPayment.MiscellaneousDocument)
                                    {
                                        ccDetails.Add(fop);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The field is replaced only when something was found; with nothing found, fops keeps
            // its earlier value.
            if (fopExistsList.Count > 0)
            {
                fops = new List<string>();

                foreach (string fopStr in fopExistsList)
                {
                    char[] delimiterSeperator = { ' ', '/' };

                    // Each type name is split on spaces and slashes, and each part is added once;
                    // Distinct after every add keeps the list free of repeats.
                    string[] strArray = fopStr.Split(delimiterSeperator);

                    foreach (string item in strArray)
                    {
                        fops.Add(item);
                        fops = fops.Distinct().ToList();
                    }
                }

                fopExists = true;
            }

            return fopExists;
        }
        #endregion
        #region Regular Expressions

        /// <summary>
        /// Determines whether the specified field is numeric.
        /// </summary>
        /// <param name="value">The field.</param>
        /// <returns>
        /// 	<c>true</c> if the specified field is numeric; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNumeric(string value)
        {
            double d = 0.0;
            // Uses the current culture's number rules, so "1,5" may or may not parse depending on
            // the machine settings.
            return double.TryParse(value, out d);
        }

        /// <summary>
        /// Determines whether the specified field is Alpha.
        /// </summary>
        /// <param name="value">The field.</param>
        /// <returns>
        /// 	<c>true</c> if the specified field is Alpha; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAlpha(string value)
        {
            // True when the text holds only letters, slashes and spaces; an empty string is true.
            System.Text.RegularExpressions.Regex AlphaCharNumericRegex = new System.Text.RegularExpressions.Regex("[^a-zA-Z/ ]");
            return !AlphaCharNumericRegex.IsMatch(value);
        }

        /// <summary>
        /// Determines whether the specified field is Alphanumeric.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified field is Alphanumeric; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAlphaNumeric(string value)
        {
            return true;
        }

        /// <summary>
        /// Determines whether the specified field is Date.
        /// </summary>
        /// <param name="field">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified field is Date; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDate(string field)
        {
            string value = field;
            // An empty string counts as a valid date.
            if (value.Length > 0)
            {
                value = value.ToUpper();
                int day;

                // The pattern is not anchored, so it matches anywhere in the text: "31DEC24" and
                // "X31DEC24" both pass the regex, but the day test below reads only the first two
                // characters, so the second fails.
                string pattern = "[0-9][0-9](JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)[0-9][0-9]";

                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern,
                    System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);

                if (!r.IsMatch(value))
                {
                    return false;
                }

                if (IsNumeric(value.Substring(0, 2)))
                {
                    day = Convert.ToInt32(value.Substring(0, 2));
                    // Only days above 31 are rejected; "30FEB24" passes because month lengths are
                    // not checked.
                    if (day > 31)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether the specified value is email.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value is email; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEmail(string value)
        {
            // Validate email address
            string strEmailRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

            // Accepts names made of letters, digits, underscores, dashes and dots, and a domain or
            // bracketed IP form ending in 2–4 letters or 1–3 digits.
            System.Text.RegularExpressions.Regex emailRegEx = new System.Text.RegularExpressions.Regex(strEmailRegex,
                System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);

            return emailRegEx.IsMatch(value);
        }

        #endregion
        #region Terminal Entries

        /// <summary>
        /// Sends the terminal command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static List<string> SendTerminalCommand(string command)
        {
            // Every terminal exchange in this class comes through here; an empty list is returned
            // when there is no emulator.
            List<string> responseArray = new List<string>();
            List<string> pillowResponseArray = new List<string>();
            if (terminalEmulation != null)
            {

                // The command is wrapped in a FORMAT element before it is sent, and the reply is
                // read from ResponseXML right after.
                terminalEmulation.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                string responseString = terminalEmulation.ResponseXML;

                responseArray = GetResponseLines(responseString);

                // While askForOverlap is set, an MD entry follows and its lines are appended, so
                // callers see two pages as one list.
                if (askForOverlap)
                {
                    terminalEmulation.MakeEntry("<FORMAT>MD</FORMAT>");
                    responseString = terminalEmulation.ResponseXML;
                    pillowResponseArray = GetResponseLines(responseString);

                    responseArray.AddRange(pillowResponseArray);
                }
            }

            return responseArray;
        }

        #endregion
        #region Transaction Folder Methods

        /// <summary>
        /// Creates the directory.
        /// </summary>
        /// <param name="dirInfo">The dir info.</param>
        public static void CreateDirectory(this DirectoryInfo dirInfo)
        {
            //create parent directory
            if (dirInfo.Parent != null && !dirInfo.Exists)
                CreateDirectory(dirInfo.Parent);
            //create directory
            if (!dirInfo.Exists)
                dirInfo.Create();
        }

        #endregion
        #region Remarks

        /// <summary>
        /// Gets the notepad entries.
        /// </summary>
        /// <returns></returns>
        public static List<NotepadEntry> GetNotepadEntries()
        {
            List<NotepadEntry> notepadEntries = null;
            return notepadEntries;
        }

        /// <summary>
        /// Gets the DI entries.
        /// </summary>
        /// <returns></returns>
        public static List<RemarkEntry> GetDIEntries()
        {
            List<RemarkEntry> remarkEntries = null;
            return remarkEntries;
        }

        #endregion

        /// <summary>
        /// Reads the SVCs.
        /// </summary>
        public static void ReadSVCs()
        {
            // Rebuilds both issue grids from the SVC screen: each SVC line is mapped to a booked
            // air segment by carrier, date and origin, one row is kept per segment number, and a
            // per-passenger row is added for each selected person named on a matching line.
            try
            {
                TraceLog.WriteLog("Start Reading SVC", "", "ReadSVCs()");

                // Both grids start empty, so rows added earlier (such as AddSVC's placeholder) are
                // dropped here.
                issueGridSegments = new List<Gridbound>();
                issueGridSegmentsPaxWise = new List<Gridbound>();

                // One Gridbound is reused for every line; rows added to the grids are fresh copies
                // of its fields.
                Gridbound segment = new Gridbound();
                string Carrier = string.Empty;
                string PlatingCarrier = string.Empty;
                string Date = string.Empty;
                string Origin = string.Empty;
                string amount = string.Empty;
                string svcSegment = string.Empty;

                Hashtable svcSegmentKeys = new Hashtable();

                // Uses the lines AddSVC saved when present; otherwise the terminal is read and the
                // result kept for later calls.
                tempSVCScreenLines = tempSVCScreenLines == null ? SVCScreenLines : tempSVCScreenLines;
                //look through the SVC screen and see what entries we have on the screen that are eligible as far as tickets
                foreach (string svcLine in tempSVCScreenLines)
                {
                    // Fixed columns: characters 8–9 give the plating carrier, 16–18 the origin and
                    // 20–24 the date, so each SVC line must be at least 25 characters long.
                    PlatingCarrier = svcLine.Substring(8, 2);
                    Origin = svcLine.Substring(16, 3);
                    Date = svcLine.Substring(20, 5);

                    // Associations read from tickets map a plating carrier and origin to the
                    // carrier that actually flies; with no association for this origin, the
                    // plating carrier is used.
                    List<PlatingCarrierCarrierAssociation> associatedCarriers = MainWindow.platingCarrierRelations;
                    //where the PC has an agency carrier
                    if (associatedCarriers.Count() > 0)
                    {
                        if (associatedCarriers.Find(x => x.PlatingCarrier == PlatingCarrier) != null)
                        {
                            // When the plating carrier is listed but not for this origin, the
                            // plating carrier itself is used.
                            PlatingCarrierCarrierAssociation association = associatedCarriers.Find(x => x.PlatingCarrier == PlatingCarrier && x.Origin == Origin);
                            Carrier = association != null ? association.AssociatedCarrier : PlatingCarrier;
                        }
                        else
                            Carrier = PlatingCarrier;
                    }
                    else
                    {
                        Carrier = PlatingCarrier;
                    }

                    //this means we have an air segment that is part of the PNR
                    AirSegment pnrSegment = CurrentBooking.AirSegments.ToList().Find(s => s.Carrier.Code.Equals(Carrier, StringComparison.OrdinalIgnoreCase) && s.StartDateTime.Date.ToString("ddMMM").Equals(Date, StringComparison.OrdinalIgnoreCase) && s.Origin.Code.Equals(Origin, StringComparison.OrdinalIgnoreCase));
                    //this means the carrier in the PNR is EY but the SVC carrier is something else so we treat the SVC segment as valid
                    //but with the second carrier
                    if (Carrier == ConfigurationManager.AppSettings["ConfiguredAirlines"])
                    {
                        // For the configured airline a segment with the same carrier and origin is
                        // accepted even when the date differs.
                        if (pnrSegment == null)
                            pnrSegment = CurrentBooking.AirSegments.ToList().Find(s => s.Carrier.Code.Equals(Carrier, StringComparison.OrdinalIgnoreCase) && s.Origin.Code.Equals(Origin, StringComparison.OrdinalIgnoreCase));
                    }

                    segment.Carrier = Carrier;
                    segment.PlatingCarrier = PlatingCarrier;
                    segment.Origin = Origin;
                    segment.Date = Date;
                    // SVC lines that match no air segment produce no grid rows at all.
                    if (pnrSegment != null)
                    {
                        segment.Destination = pnrSegment.Destination.Code;
                        segment.Flight = pnrSegment.FlightNumber.ToString();
                        segment.Status = "EK";
                        amount = FindAmountFromSVC(svcLine);
                        segment.RFICode = FindRFICodeFromSVC(svcLine, true);
                        segment.RFISubCode = FindRFICodeFromSVC(svcLine, false);
                        segment.SegmentNumber = FindSegmentNumberFromSVCLine(svcLine);
                        segment.OriginalDate = pnrSegment.StartDateTime.Date.ToString("ddMMM").ToUpper();

                        // Only the first line for each segment number is used; later lines with
                        // the same number are skipped.
                        if (!svcSegmentKeys.ContainsKey(segment.SegmentNumber))
                        {
                            svcSegmentKeys.Add(segment.SegmentNumber, null);
                        }
                        else
                        {
                            continue;
                        }

                        if (issueGridSegments != null && issueGridSegments.Count > 0)
                        {
                            // A new row is left out when an existing row on the same flight,
                            // carrier, plating carrier, date, route, status and RFI code already
                            // has a group-deposit sub code.
                            string[] stringArray = System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"].ToUpper().Split(',');
                            // SingleOrDefault throws InvalidOperationException when more than one
                            // existing row matches.
                            Gridbound duplicateGridSegment = issueGridSegments.SingleOrDefault(g => g.Flight == segment.Flight && stringArray.Contains(g.RFISubCode.ToUpper())  && g.Carrier == segment.Carrier && g.PlatingCarrier == segment.PlatingCarrier && g.Date == segment.Date && g.Destination == segment.Destination && g.Origin == segment.Origin && g.Status == segment.Status && g.RFICode == segment.RFICode);
                            if (duplicateGridSegment == null)
                            {
                                issueGridSegments.Add(new Gridbound { SegmentNumber = segment.SegmentNumber, Amount = amount, Carrier = segment.Carrier, PlatingCarrier = segment.PlatingCarrier, Date = segment.Date, Destination = segment.Destination, Flight = segment.Flight, Origin = segment.Origin, Status = segment.Status, RFICode = segment.RFICode, RFISubCode = segment.RFISubCode, OriginalDate = segment.OriginalDate });
                            }
                        }
                        else
                        {
                            issueGridSegments.Add(new Gridbound { SegmentNumber = segment.SegmentNumber, Amount = amount, Carrier = segment.Carrier, PlatingCarrier = segment.PlatingCarrier, Date = segment.Date, Destination = segment.Destination, Flight = segment.Flight, Origin = segment.Origin, Status = segment.Status, RFICode = segment.RFICode, RFISubCode = segment.RFISubCode, OriginalDate = segment.OriginalDate });
                        }


                        // SelectedPeople must be set before this runs; a person gets a row only
                        // when GetSVCSegmentNumber finds a line naming them.
                        foreach (Person pax in SelectedPeople)
                        {
                            svcSegment = GetSVCSegmentNumber(segment, pax, tempSVCScreenLines);

                            if (svcSegment != "0")
                            {
                                issueGridSegmentsPaxWise.Add(new Gridbound { SegmentNumber = segment.SegmentNumber, Amount = amount, Carrier = segment.Carrier, PlatingCarrier = segment.PlatingCarrier, Date = segment.Date, Destination = segment.Destination, Flight = segment.Flight, Origin = segment.Origin, Status = segment.Status, RFICode = segment.RFICode, RFISubCode = segment.RFISubCode, OriginalDate = segment.OriginalDate });
                            }
                        }
                    }
                }

                TraceLog.WriteLog("End Reading SVC", "", "ReadSVCs()");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Enters the need and end.
        /// </summary>
        public static void EnterNeedAndEnd()
        {
            // Sends the received-from entry and then the end entry, ignoring both replies.
            SendTerminalCommand("R.EMDAPP");
            SendTerminalCommand("ER");
        }

        /// <summary>
        /// Enters the need and end.
        /// </summary>
        public static bool EnterNeedAndEndBeforeEMDIssue()
        {
            // Same two entries as EnterNeedAndEnd, but the end reply decides whether issuing may
            // go on.
            bool goodEnd = false;

            SendTerminalCommand("R.EMDAPP");
            List<string> response = SendTerminalCommand("ER");
            // One to three lines pass only when the reply is exactly one ">" line; any other short
            // reply is shown to the user without its ">" lines.
            if (response != null && response.Count > 0 && response.Count < 4)
            {
                if (response.Count != 1 || response[0] != ">")
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string responseLine in response)
                    {
                        if (responseLine[0] != '>')
                        {
                            sb.AppendLine(responseLine);
                        }
                    }

                    MessageBox.Show("You cannot proceed \n" + sb.ToString(), "EMD-S Generator");
                }
                else
                {
                    goodEnd = true;
                }
            }
            else if (response != null && response.Count > 4)
            {
                // More than four lines count as a good end; exactly four lines, no lines or no
                // reply return false without a message.
                goodEnd = true;
            }

            return goodEnd;
        }

        /// <summary>
        /// Reloads the PNR on current screen.
        /// </summary>
        public static void ReloadCurrentPNR()
        {
            #region Logic to close Ready To Issue window

            // Looks for a running process by this name; with none, nothing is done.
            Process[] procs = Process.GetProcessesByName("Fenvato.Smartpoint");

            if (procs.Count() >= 1)
            {
                // Starts the executable of the first process found, passing an entry argument so
                // the record is redisplayed there.
                string path = procs[0].Modules[0].FileName;
                Process pnrReset = new Process();
                pnrReset.StartInfo.FileName = path;
                pnrReset.StartInfo.Arguments = "ENTRY=*R";
                pnrReset.StartInfo.CreateNoWindow = true;
                pnrReset.Start();
            }

            #endregion

        }

        /// <summary>
        /// Reloads the PNR.
        /// </summary>
        public static void ReloadPNR()
        {
            // Reading CurrentBooking here may itself fetch the booking if the cache is already
            // empty.
            SendTerminalCommand("*" + CurrentBooking.RecordLocator);
            // Clearing the cache makes the next CurrentBooking read fetch the record again.
            currentBooking = null;
        }

        public static List<EMDCarrierData> GetEMDData()
        {
            //Read from XML file here
            string xmlPath = Settings.Default.XmlRFIFileLocation + "\\" + "CarriersAndRFIInfo.xml";
            // Reads CarriersAndRFIInfo.xml from the configured folder; load errors are thrown
            // again to the caller.
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.XmlResolver = null; //Not using custom resolution of XML external entities
                xmlDoc.Load(xmlPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            string code = string.Empty;
            string name = string.Empty;
            string emdtypeCode = string.Empty;
            string emdtypeName = string.Empty;
            string emdSubCode = string.Empty;

            List<EMDCarrierData> list = new List<EMDCarrierData>();
            try
            {
                // Expects Carriers/Carrier elements with Code, Name and an optional
                // EMDTypes/EMDType list holding Code, SubCode and Name; missing children become
                // empty strings.
                foreach (XmlNode carrierNode in xmlDoc.SelectNodes("/Carriers/Carrier"))
                {
                    EMDCarrierData itemData = new EMDCarrierData();

                    itemData.Code = GetChildNodeText(carrierNode, "Code");
                    itemData.Name = GetChildNodeText(carrierNode, "Name");

                    XmlNodeList emdTypeNodes = carrierNode.SelectNodes("EMDTypes/EMDType");
                    if (emdTypeNodes != null && emdTypeNodes.Count > 0)
                    {
                        foreach (XmlNode emdTypeNode in emdTypeNodes)
                        {
                            EMDType emdType = new EMDType();
                            emdType.Code = GetChildNodeText(emdTypeNode, "Code");
                            emdType.SubCode = GetChildNodeText(emdTypeNode, "SubCode");
                            emdType.Name = GetChildNodeText(emdTypeNode, "Name");
                            itemData.EMDTypes.Add(emdType);
                        }
                    }

                    list.Add(itemData);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return list;
        }

        public static void SaveEMDData(List<EMDCarrierData> emdItems)
        {
            // Writing is handed to SaveRFIData, which reports errors in a message box instead of
            // throwing.
            SaveRFIData(emdItems);
        }

        #region Private Methods

        private static void SaveRFIData(List<EMDCarrierData> emdItems)
        {
            // Overwrites CarriersAndRFIInfo.xml in the same folder that GetEMDData reads.
            string path = Settings.Default.XmlRFIFileLocation + "\\CarriersAndRFIInfo.xml";
            try
            {
                // Write to a file here
                TextWriter tw = new StreamWriter(path);
                // The XML is written line by line as text, so the layout must stay in step with
                // what GetEMDData selects.
                tw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                tw.WriteLine("<Carriers>");
                foreach (EMDCarrierData item in emdItems)
                {
                    if (null != item)
                    {
                        tw.WriteLine("<Carrier>");
                        // Each value is escaped with SecurityElement.Escape so characters such as
                        // & and < do not break the file.
                        tw.WriteLine("<Code>" + System.Security.SecurityElement.Escape(item.Code) + "</Code>");
                        tw.WriteLine("<Name>" + System.Security.SecurityElement.Escape(item.Name) + "</Name>");
                        tw.WriteLine("<IsGroupDeposit>" + System.Security.SecurityElement.Escape(item.Name) + "</IsGroupDeposit>");
                        tw.WriteLine("<EMDTypes>");
                        foreach (EMDType emdType in item.EMDTypes)
                        {
                            tw.WriteLine("<EMDType>");
                            tw.WriteLine("<Code>" + System.Security.SecurityElement.Escape(emdType.Code) + "</Code>");
                            tw.WriteLine("<SubCode>" + System.Security.SecurityElement.Escape(emdType.SubCode) + "</SubCode>");
                            tw.WriteLine("<Name>" + System.Security.SecurityElement.Escape(emdType.Name) + "</Name>");
                            tw.WriteLine("<IsGroupDeposit>" + System.Security.SecurityElement.Escape(item.Name) + "</IsGroupDeposit>");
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
            catch (Exception ex)
            {
                // Any write error is shown to the user and the method returns normally.
                MessageBox.Show(ex.Message, "EMD-S Generator");
            }
        }

        /// <summary>
        /// Turns the emulator's XML reply into one string per child node of the root element.
        /// </summary>
        private static List<string> GetResponseLines(string responseString)
        {
            List<string> returnList = new List<string>();
            XmlDocument xmlDoc = new XmlDocument();
            //Replace non XMLable characters
            responseString = responseString.Replace("<PILLOW/>", "@");
            responseString = responseString.Replace("<TABSTOP/>", ".");
            // EOM and SOM markers become escaped ">" characters, which appear as ">" in the node
            // text.
            responseString = responseString.Replace("<EOM/>", "&gt;");
            responseString = responseString.Replace("<SOM/>", "&gt;");
            xmlDoc.XmlResolver = null; //Not using custom resolution of XML external entities
            xmlDoc.LoadXml(responseString);
            // InnerText keeps only the text of each child, so any nested markup inside a line is
            // dropped.
            XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
            foreach (XmlNode node in nodes)
            {
                returnList.Add(node.InnerText);
            }
            return returnList;
        }

        private static bool ShouldAddSVC(Gridbound gridSegment, Person pax)
        {
            //Cycle through all SVCs in SVC screen and if all values match then return true
            foreach (string tempString in SVCScreenLines)
            {
                // A line counts as the same SVC when it holds the plating carrier and origin as
                // separate words, the original date, and "LAST/FIRST//" for the passenger; one
                // match makes the method return false.
                if (tempString.Contains(" " + gridSegment.PlatingCarrier + " ") &&
                    tempString.Contains(" " + gridSegment.Origin + " ") &&
                    tempString.Contains(" " + gridSegment.OriginalDate) &&
                    tempString.Contains(pax.LastName + "/" + pax.FirstName + "//"))
                {
                    return false;
                }
            }
            return true;
        }

        private static string GetSVCSegmentNumber(Gridbound gridSegment, Person pax, List<string> tempSVCScreenLines)
        {
            foreach (string tempString in tempSVCScreenLines)
            {
                if ((tempString.Contains(" " + gridSegment.PlatingCarrier + " ")) && (tempString.Contains(" " + gridSegment.Origin + " ")) && (tempString.Contains(" " + gridSegment.Date)) && (tempString.Contains(pax.LastName + "/" + pax.FirstName)))
                {
                    // Returns the text before the first dot of the line, such as "3" from "3. SVC
                    // ..."; leading blanks are kept here, unlike FindSegmentNumberFromSVCLine,
                    // which trims.
                    return tempString.Substring(0, tempString.IndexOf("."));
                }
            }
            // "0" is returned when no line matches; ReadSVCs treats it as "no SVC for this
            // passenger".
            return "0";
        }

        private static void InsertOSI(Gridbound svcSegment, int paxCount)
        {
            // The carrier for both OSI lines comes from the first issue grid row, not from
            // svcSegment.
            if (IssueGridSegments.Count() > 0)
            {
                string[] strArray = System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"].Split(',');
                int nIndex = Array.FindIndex(strArray, x => x.Equals(svcSegment.RFISubCode, StringComparison.InvariantCultureIgnoreCase));
                if (nIndex > -1)
                {
                    // Group-deposit rows also get a paid line with the SVC date and the passenger
                    // count after TCP, e.g. "TCP12" for twelve.
                    SendTerminalCommand("SI." + IssueGridSegments.ToList()[0].Carrier + "*EMD PAID " + svcSegment.Date + " TCP" + paxCount.ToString());
                }
                SendTerminalCommand("SI." + IssueGridSegments.ToList()[0].Carrier + "*EMD " + svcSegment.EMDNumber);
            }
        }

        private static void RemoveSVCSegment(Gridbound segmentToRemove)
        {
            if (IssueGridSegments.Count() > 0)
            {
                // The SVC is cancelled by its segment number only when the issue grid has rows.
                SendTerminalCommand("X" + segmentToRemove.SegmentNumber);
            }
        }

        private static void EnterNotepadDIRemarks(bool EnterNotepadRemarks, bool EnterDIRemarks, Gridbound svcSegment)
        {
            string command;

            // DI remarks are sent before NP remarks, each template prefixed with its type.
            if (EnterDIRemarks)
            {
                List<string> allCommands = new List<string>();
                // When no DI templates are configured, DIConfigs holds one empty string, so a bare
                // "DI." entry is sent.
                foreach (string diConfig in DIConfigs)
                {
                    command = diConfig;
                    allCommands.Add("DI." + command);
                }
                EnterRemarksWithPlaceHolders(allCommands, svcSegment);
            }

            if (EnterNotepadRemarks)
            {
                List<string> allCommands = new List<string>();
                foreach (string npConfig in NPConfigs)
                {
                    command = npConfig;
                    allCommands.Add("NP." + command);
                }
                EnterRemarksWithPlaceHolders(allCommands, svcSegment);
            }
        }

        private static void EnterRemarksWithPlaceHolders(List<string> Remarks, Gridbound svcSegment)
        {
            string Response = string.Empty;
            foreach (string Remark in Remarks)
            {
                // Placeholders are replaced from the grid row and the stored RFI codes, so "EMD
                // %EMDNUMBER% FLT %FLIGHTNUMBER%" with EMD number E and flight 123 becomes "EMD E
                // FLT 123".
                Response = Remark;
                Response = Response.Replace("%FLIGHTNUMBER%", svcSegment.Flight);
                Response = Response.Replace("%EMDNUMBER%", svcSegment.EMDNumber);
                Response = Response.Replace("%CARRIER%", svcSegment.Carrier);
                Response = Response.Replace("%AMOUNT%", svcSegment.Amount);
                Response = Response.Replace("%DATE%", svcSegment.Date);
                Response = Response.Replace("%DESTINATION%", svcSegment.Destination);
                Response = Response.Replace("%ORIGIN%", svcSegment.Origin);
                // The RFI codes come from the shared properties, which IssueEMD sets just before
                // calling this.
                Response = Response.Replace("%RFICODE%", RFICodeEntered);
                Response = Response.Replace("%RFISUBCODE%", RFISubCodeEntered);
                SendTerminalCommand(Response);
            }
        }

        private static bool IsOpenOrARPT(string TicketNumber)
        {
            // One *TE entry per ticket; the ticket counts as usable when any reply line, after
            // leading blanks, starts with OPEN or ARPT.
            List<string> response = SendTerminalCommand("*TE/" + TicketNumber);
            int cnt = response.Where(s => s.TrimStart().StartsWith("OPEN", StringComparison.OrdinalIgnoreCase) || s.TrimStart().StartsWith("ARPT", StringComparison.OrdinalIgnoreCase)).Count();
            return cnt > 0;
        }

        public static void GetPlatingCarrierAndCarriers(string TicketNumber, ref List<PlatingCarrierCarrierAssociation> associatedCarriers)
        {            
            string PlatingCarrier = string.Empty;
            // A null list is replaced by a new one, which the caller receives through the ref
            // parameter.
            if (null == associatedCarriers)
            {
                associatedCarriers = new List<PlatingCarrierCarrierAssociation>();
            }
            // The plating-carrier line must come before the coupon lines, because each coupon is
            // tagged with the plating carrier last read.
            List<string> response = SendTerminalCommand("*TE/" + TicketNumber);
            for (int i = 0; i < response.Count; i++)
            {
                if (response[i].Contains("PLATING CARRIER:"))
                {
                    int platingCarrierIndex = response[i].IndexOf("PLATING CARRIER:", StringComparison.OrdinalIgnoreCase);
                    // Skips the label and one more character, then leading blanks; the plating
                    // carrier is the text up to the next space.
                    string platingCarrierString = response[i].Substring(platingCarrierIndex + "PLATING CARRIER:".Length + 1).TrimStart();
                    int platingCarrierFirstSpaceIndex = platingCarrierString.IndexOf(" ");
                    PlatingCarrier = platingCarrierString.Substring(0, platingCarrierFirstSpaceIndex).Trim();
                }
                else if (response[i].TrimStart().StartsWith("OPEN", StringComparison.OrdinalIgnoreCase) || response[i].TrimStart().StartsWith("ARPT", StringComparison.OrdinalIgnoreCase))
                {
                    // The carrier is the first word after the four-letter OPEN or ARPT status.
                    String carrier = response[i].TrimStart().Substring(4).TrimStart();
                    int carrierFirstSpaceIndex = carrier.IndexOf(" ");
                    PlatingCarrierCarrierAssociation item = new PlatingCarrierCarrierAssociation();
                    item.PlatingCarrier = PlatingCarrier;
                    item.AssociatedCarrier = carrier.Substring(0, carrierFirstSpaceIndex).Trim();
                    // The origin is the three characters starting 18 positions after the carrier's
                    // position in the coupon text.
                    item.Origin = carrier.Substring(carrier.IndexOf(item.AssociatedCarrier) + 18, 3);
                    // An item is added only when the list does not already Contain an equal one,
                    // as judged by the type's own equality.
                    if (!associatedCarriers.Contains(item))
                        associatedCarriers.Add(item);
                }
            }
        }

        private static string FindSegmentNumberFromSVCLine(string line)
        {
            string segmentNumber = string.Empty;
            // The segment number is the trimmed text before the first dot, or empty when the line
            // has no dot.
            int segIndex = line.IndexOf(".");
            if (-1 < segIndex)
            {
                segmentNumber = line.Substring(0, segIndex).Trim();
            }
            return segmentNumber;
        }

        private static string FindAmountFromSVC(string line)
        {
            string amount = string.Empty;
            int firstIndex = 0;
            // The amount is the text between the last slash and the slash before it: for
            // "X/Y/25.00/Z" it is "25.00".
            int currencyIndex = line.LastIndexOf("/");
            if (-1 < currencyIndex)
            {
                // The search stops before index 0, so a slash at the very start is not used, and
                // the amount is empty.
                for (int i = currencyIndex - 1; i > 0; i--)
                {
                    if (line[i].Equals('/'))
                    {
                        firstIndex = i;
                        break;
                    }
                }
            }

            // With fewer than two slashes firstIndex stays 0 and an empty string is returned.
            if (0 < firstIndex && firstIndex < currencyIndex)
            {
                firstIndex++;
                amount = line.Substring(firstIndex, currencyIndex - firstIndex);
            }
            return amount;
        }

        private static string FindRFICodeFromSVC(string line, bool isRFICode)
        {
            string methodResult = string.Empty;

            string RFICode = string.Empty;
            string RFISubCode = string.Empty;
            // The RFI code sits between the first dash and the first slash, and the sub code
            // between the first and second slashes.
            int departmentDelimiterIndex = line.IndexOf("-");
            int serviceDelimiterIndex = line.IndexOf("/");

            // The dash must come after position 3 and before the first slash; otherwise both codes
            // stay empty. For "abcd-D/ABC/rest" the code is "D" and the sub code "ABC".
            if (serviceDelimiterIndex > departmentDelimiterIndex && departmentDelimiterIndex > 3)
            {
                RFICode = line.Substring(departmentDelimiterIndex + 1, serviceDelimiterIndex - departmentDelimiterIndex - 1);
                if (line.Length > serviceDelimiterIndex + 1)
                {
                    // Without a second slash the sub code stays empty while the RFI code is still
                    // returned.
                    int serviceDelimiterIndex1 = line.IndexOf("/", serviceDelimiterIndex + 1);
                    if (-1 < serviceDelimiterIndex1 && serviceDelimiterIndex1 > serviceDelimiterIndex)
                    {
                        RFISubCode = line.Substring(serviceDelimiterIndex + 1, serviceDelimiterIndex1 - serviceDelimiterIndex - 1);
                    }
                }
            }
            if (isRFICode)
            {
                methodResult = RFICode;
            }
            else
            {
                methodResult = RFISubCode;
            }
            return methodResult;
        }

        private static List<string> LoadRemarksFromConfig(string Type)
        {
            // Reads the first column of the first table of EMDConfiguration.xml and keeps the rows
            // that start with the given prefix, without it.
            List<string> remarkList = new List<string>();

            string FilePath = Settings.Default.XmlRFIFileLocation + "\\" + "EMDConfiguration.xml";
            if (File.Exists(FilePath))
            {
                DataSet ds = new DataSet();
                // DataSet.ReadXml infers the tables from the file, so the userKeys/Key layout
                // written by UpdateRemarkEntries yields a table whose first column holds each
                // key's text.
                ds.ReadXml(FilePath);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow remark in ds.Tables[0].Rows)
                    {
                        try
                        {
                            // The prefix test ignores case, so "di.TEXT" is read as a DI remark
                            // "TEXT"; a row that cannot be read is skipped.
                            if (remark[0].ToString().StartsWith(Type, StringComparison.OrdinalIgnoreCase))
                            {
                                remarkList.Add(remark[0].ToString().Substring(Type.Length));
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // An empty result is replaced by a single empty string, so callers always get at least
            // one entry.
            if (remarkList.Count == 0)
            {
                remarkList.Add(string.Empty);
            }

            return remarkList;
        }

        private static InvoiceRemarksType GetInvoiceRemarkType(string categoryCode)
        {
            InvoiceRemarksType type;
            switch (categoryCode)
            {
                case "DYO":
                    type = InvoiceRemarksType.Booking;
                    break;
                case "AC":
                    type = InvoiceRemarksType.Accounting;
                    break;
                case "AR":
                    type = InvoiceRemarksType.Auction;
                    break;
                case "CR":
                    type = InvoiceRemarksType.Client;
                    break;
                case "FS":
                    type = InvoiceRemarksType.FareAndService;
                    break;
                case "FT":
                    type = InvoiceRemarksType.FareNegotiation;
                    break;
                case "TK":
                    type = InvoiceRemarksType.Ticket;
                    break;
                case "X*":
                    type = InvoiceRemarksType.XstarPlus;
                    break;
                default:
                    type = InvoiceRemarksType.Booking;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Gets the child node text.
        /// </summary>
        /// <param name="node">The dept node.</param>
        /// <param name="childNodeName">Name of the child node.</param>
        /// <returns></returns>
        public static string GetChildNodeText(XmlNode node, string childNodeName)
        {
            string nodeText = "";
            // Returns the inner text of the first matching child, or an empty string when the node
            // or child is missing.
            if (node != null)
            {
                XmlNode curNode = node.SelectSingleNode(childNodeName);
                if (curNode != null)
                    nodeText = curNode.InnerText;
            }
            return nodeText;
        }

        public static void UpdateRemarkEntries(List<RemarkEntry> diEntriesItemList, List<RemarkEntry> npEntriesItemList)
        {
            List<string> selectedConfigs = new List<string>();

            string FilePath = Settings.Default.XmlRFIFileLocation + "\\" + "EMDConfiguration.xml";
            // Overwrites EMDConfiguration.xml with a userKeys list: DI entries first, then NP
            // entries.
            TextWriter tw = new StreamWriter(FilePath);

            tw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            tw.WriteLine("<userKeys>");

            foreach (RemarkEntry entry in diEntriesItemList)
            {
                RemarkEntry remarkEntry = entry;
                if (!string.IsNullOrEmpty(remarkEntry.Data))
                {
                    // Each key is Name followed by Data; LoadRemarksFromConfig later selects keys
                    // by their leading prefix, so the Name part decides whether a key is read back
                    // as a DI or an NP remark. Entries with empty Data are not written.
                    tw.WriteLine("<Key>" + remarkEntry.Name + remarkEntry.Data + "</Key>");
                }
            }

            foreach (RemarkEntry entry in npEntriesItemList)
            {
                RemarkEntry remarkEntry = entry;
                if (!string.IsNullOrEmpty(remarkEntry.Data))
                {
                    tw.WriteLine("<Key>" + remarkEntry.Name + remarkEntry.Data + "</Key>");
                }
            }

            tw.WriteLine("</userKeys>");
            tw.Close();
        }

        /// <summary>
        /// Gets the name of the passenger.
        /// </summary>
        /// <returns></returns>
        public static string GetPassengerName(List<Person> selectedPeople)
        {
            StringBuilder psgrNameString = new StringBuilder();
            // Lists only passengers without a ticket code, as "First Last" joined by commas: two
            // such people give "A B,C D".
            foreach (Person pax in selectedPeople)
            {
                if (string.IsNullOrEmpty(pax.TicketCode))
                {
                    psgrNameString.AppendFormat("{0} {1}{2}", pax.FirstName, pax.LastName, ",");
                }
            }
            // The trailing comma is removed; an empty result stays empty.
            int lastCommaIndex = psgrNameString.ToString().LastIndexOf(",");
            if (lastCommaIndex > -1)
            {
                psgrNameString.Remove(lastCommaIndex, 1);
            }
            string PsgrNameString = psgrNameString.ToString();
            return PsgrNameString;
        }

        public static bool IsEticketRequired(string rfiSubCode, List<Person> selectedPeople)
        {
            // A ticket is required only for sub codes outside the group-deposit list, and only
            // when at least one selected passenger has no ticket code.
            string[] strArray = System.Configuration.ConfigurationManager.AppSettings["GroupDepositRFISubCode"].Split(',');
            int nIndex = Array.FindIndex(strArray, x => x.Equals(rfiSubCode, StringComparison.InvariantCultureIgnoreCase));
            if (nIndex <= -1)
            {
                if(selectedPeople.Any(p => string.IsNullOrEmpty(p.TicketCode)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the EMD supported FOP.
        /// </summary>
        /// <returns></returns>
        private static List<string> GetEMDSupportedFOP()
        {
            // These names match case labels in IssueEMD's form-of-payment switch.
            List<string> fopList = new List<string>();

            fopList.Add("Cash");
            fopList.Add("Cheque");
            fopList.Add("CreditCard");
            fopList.Add("Invoice");
            fopList.Add("NonRef");

            return fopList;
        }


        /// <summary>
        /// Checks the number of issued EMDs with *EMDL 
        /// </summary> 
        public static bool IsAllEMDIssues(int CountofEMD)
        {
            // A first line with the no-data message gives false; otherwise the result is true only
            // when the count of issued EMD lines equals the given number exactly.
            List<string> response = SendTerminalCommand("EMDL");

            // if no issues - return false
            if (response[0].Contains("ERB-NO EMDL DATA FOUND"))
                return false;
            else
            {
                int isNumeric;
                // Lines whose first non-blank character is a digit are counted as issued EMDs; a
                // blank line is not counted.
                var CountofIssues = from eachLine in response
                                    let second_char = eachLine.TrimStart().Length > 0 ? eachLine.TrimStart().Substring(0, 1) : string.Empty
                                    where int.TryParse(second_char, out isNumeric)
                                    select eachLine;

                // if count matched return true else false
                if (CountofEMD == CountofIssues.Count())
                    return true;
                else
                    return false;
            }

        }
        #endregion
    }
}
