/*
 * Talks to the Elsavan host in structured XML and converts the replies into booking, session and
 * fare objects. Almost every method follows the same cycle: it builds an XmlNode request, either
 * with a helper class or with AddNode calls under a root whose version comes from one of the
 * constants above, and sends it. The request goes through the abstract SendXmlRequest that a
 * derived factory supplies, or through the inherited SendSessionedXmlRequest. The reply is then
 * read with XPath or a helper parser. The ApolloMode flag is passed into the booking build and
 * parse helpers. The work-area members share one regular expression, so the command they recognise
 * and the command they produce stay in step.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Factory.Elsavan;

#endregion Using Directives

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// base class for all Elsavan GDS factories. should be derived from for Elsavan agency <see cref="ElsavanAgencyFactory"></see>,
    /// and for OPEN/JAW mode <see cref="ElsavanFactory"></see>
    /// </summary>
    public abstract partial class ElsavanFactory : SessionedCommunicationFactory, ITransaction, IBookingFactory, IItineraryFaresSearch
    {
        #region Constants

        /// <summary>
        /// version for the pr_sessioninformation structured data transaction for change password command
        /// </summary>
        protected const string SessionChangePasswordVersion = "1_0";

        /// <summary>
        /// version for the pr_sessioninformation structured data transaction for Session login command
        /// </summary>
        protected const string SessionSignOnVersion = "1_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.GeneralHelper.ParseAgencyInfoDisplayResponse"/> function in Fenvato.TravelData.Factory.Elsavan.GeneralHelper.cs
        /// </summary>
        private const string AgencyInfoDisplayVersion = "15";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.AirAvailabilityHelper.ParseCarDescriptionResponse"/> function in Fenvato.TravelData.Factory.Elsavan.AirAvailabilityHelper.cs
        /// </summary>
        private const string CarDescriptionVersion = "5_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.AirAvailabilityHelper.ParseCarIndexResponse"/> function in Fenvato.TravelData.Factory.Elsavan.AirAvailabilityHelper.cs
        /// </summary>
        private const string CarIndexVersion = "7_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.AirAvailabilityHelper.ParseCarRulesResponse"/> function in Fenvato.TravelData.Factory.Elsavan.AirAvailabilityHelper.cs
        /// </summary>
        private const string CarRulesVersion = "12";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.AirAvailabilityHelper.CreateCarStandardAvailabilityRequest"/> function in Fenvato.TravelData.Factory.Elsavan.AirAvailabilityHelper.cs
        /// </summary>
        private const string CarStandardAvailabilityVersion = "11";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.GeneralHelper.ParseClientFileRetrieveResponse"/> function in Fenvato.TravelData.Factory.Elsavan.GeneralHelper.cs
        /// </summary>
        private const string ClientFileVersion = "1_1";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.CreateFareSwitchStandardRequest"/> function in Fenvato.TravelData.Factory.Elsavan.FaresHelper.cs
        /// </summary>
        private const string FareQuoteFlightSpecificIntVersion = "17";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.CreateFareSwitchStandardRequest"/> function in Fenvato.TravelData.Factory.Elsavan.FaresHelper.cs
        /// </summary>
        private const string FareQuoteStandardIntVersion = "12";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.CreateFareQuoteDollarSaverIntRequest"/> function in Fenvato.TravelData.Factory.Elsavan.FaresHelper.cs
        /// </summary>
        private const string FareQuoteDollarSaverIntVersion = "15";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.CreateCurrencyConvertRequest"/> function in Fenvato.TravelData.Factory.Elsavan.FaresHelper.cs
        /// </summary>
        private const string FareQuoteMultipleDisplayVersion = "27";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.ParseFareManipulationDisplay"/> function in Fenvato.TravelData.Factory.Elsavan.FaresHelper.cs
        /// </summary>
        internal const string FareManipulationDisplayVersion = "32";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.CreateFareQuoteSuperBestBuyRequest"/> function in Fenvato.TravelData.Factory.Elsavan.FaresHelper.cs
        /// </summary>
        private const string FareQuoteSuperBestBuyVersion = "40";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.ParseFareScheduleDisplay"/> function in Fenvato.TravelData.Factory.Elsavan.FaresHelper.cs
        /// </summary>
        internal const string FareScheduleDisplayVersion = "6";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FlightInfoHelper.CreateFlightService"/> function in Fenvato.TravelData.Factory.Elsavan.FlightInfoHelper.cs
        /// </summary>
        private const string FlightServiceVersion = "6_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.HotelHelper.ParseHotelAvailResponse"/> function in Fenvato.TravelData.Factory.Elsavan.HotelHelper.cs
        /// </summary>
        private const string HotelAvailabilityVersion = "18";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.HotelHelper.ParseHotelAvailResponse"/> function in Fenvato.TravelData.Factory.Elsavan.HotelHelper.cs
        /// </summary>
        private const string HotelCompleteAvailabilityVersion = "13";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.HotelHelper.CreateHotelDescriptionRequest"/> function in Fenvato.TravelData.Factory.Elsavan.HotelHelper.cs
        /// </summary>
        private const string HotelDescriptionVersion = "7";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.HotelHelper.CreateHotelAdvertiserDescriptionRequest"/> function in Fenvato.TravelData.Factory.Elsavan.HotelHelper.cs
        /// </summary>
        private const string HotelAdvertiserDescriptionVersion = "2";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.HotelHelper.CreateHotelIndexRequest"/> function in Fenvato.TravelData.Factory.Elsavan.HotelHelper.cs
        /// </summary>
        private const string HotelIndexVersion = "15";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.HotelHelper.CreateHotelReferencePointRequest"/> function in Fenvato.TravelData.Factory.Elsavan.HotelHelper.cs
        /// </summary>
        private const string HotelReferencePointVersion = "5_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.HotelHelper.CreateHotelRulesRequest"/> function in Fenvato.TravelData.Factory.Elsavan.HotelHelper.cs
        /// </summary>
        private const string HotelRulesVersion = "12";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.SellFromRecommendationHelper.CreateSegmentStatusAddRequest"/> function in Fenvato.TravelData.Factory.Elsavan.SellFromRecommendationHelper.cs
        /// </summary>
        private const string AirChangeSegmentStatusVersion = "3";

        /// <summary>
        /// <see cref="Factory.Elsavan.BookingFileCreationHelper.CreateBookingRequest"/> function in Fenvato.TravelData.Factory.Elsavan.BookingFileRetrievalHelper.cs
        /// </summary>
        private const string PNRBFManagementVersion = "59";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.AirAvailabilityHelper.ParseSeatMap"/> function in Fenvato.TravelData.Factory.Elsavan.AirAvailabilityHelper.cs
        /// </summary>
        private const string SeatMapVersion = "5_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.GeneralHelper.ParseQueueProcessingResponse"/> function in Fenvato.TravelData.Factory.Elsavan.GeneralHelper.cs
        /// </summary>
        private const string QueueProcessingVersion = "15";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.GeneralHelper.ParseSessionInfoResponse"/> function in Fenvato.TravelData.Factory.Elsavan.GeneralHelper.cs
        /// </summary>
        private const string SesssionWorkAreaInfoVersion = "1_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.GeneralHelper.ParseTravelScreenResponse"/> function in Fenvato.TravelData.Factory.Elsavan.GeneralHelper.cs
        /// </summary>
        private const string TravelscreenVersion = "6";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.AirAvailabilityHelper.ParseSeatMapInfo"/> function in Fenvato.TravelData.Factory.Elsavan.AirAvailabilityHelper.cs
        /// </summary>
        private const string SeatMapInfoVersion = "7";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.AirAvailabilityHelper.ParseAirAvailResponse"/> function in Fenvato.TravelData.Factory.Elsavan.AirAvailabilityHelper.cs
        /// </summary>
        private const string AirAvailabilityVersion = "20";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.FaresHelper.ParseFBFareZoneInfo"/> function in Fenvato.TravelData.Factory.Elsavan.FareZoneHelper.cs
        /// </summary>
        private const string FlightInfoVersion = "6_0";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.TicketingHelper.CreateTicketRevalidateRequest"/> function in Fenvato.TravelData.Factory.Elsavan.TicketingHelper.cs
        /// </summary>
        private const string TicketRevalidateVersion = "2";

        /// <summary>
        /// Version for <see cref="Factory.Elsavan.TicketingHelper.CreateETicketRetrievalRequest"/> function in Fenvato.TravelData.Factory.Elsavan.TicketingHelper.cs
        /// </summary>
        private const string ETicketRetrievalVersion = "17";

        /// <summary>
        /// <see cref="Factory.Elsavan.TicketingHelper.CreateTicketRetrieveRequest"/> function in Fenvato.TravelData.Factory.Elsavan.TicketingHelper.cs
        /// </summary>
        private const string TicketInfoDisplayVersion = "19";

        /// <summary>
        /// text that is displayed when a transaction cannot be found for a session dependent transaction
        /// </summary>
        private const string TypeNotFoundForTransaction = "Type not found for transaction";

        /// <summary>
        /// regexp to check if an entry is a work area change command, e.g. "SE"
        /// </summary>
        private const string WorkAreaCommandRegex = "^(S(?<area>A|B|C|D|E))$";

        #endregion Constants

        #region Variables

        /// <summary>
        /// Transaction request being created.
        /// </summary>
        private XmlNode transactionRequest;

        /// <summary>
        /// Primary segment array of the transaction request being created.
        /// </summary>
        private XmlNode primaryItemArrayNode;

        /// <summary>
        /// Secondary segment array of the transaction request being created.
        /// </summary>
        private XmlNode secondaryItemArrayNode;

        #endregion Variables

        /// <summary>
        /// Sends a structured data request to the host and returns its response.
        /// </summary>
        /// <param name="request">Request to send.</param>
        /// <returns>Host response.</returns>
        protected abstract XmlNode SendXmlRequest(XmlNode request);

        #region Properties

        /// <summary>
        /// Should be set to true for the
        /// 3 letter Sabre pccs and will cause segments to be re booked
        /// instead of "sold" when trying to do stuff like seat changes.
        /// </summary>
        public bool ApolloMode { get; set; }

        /// <summary>
        /// Used when an "unlikely" exception is obtained while signing
        /// out of a queue. Since system responses are not generally returned
        /// from a sign out request, even when exceptions occur, this value captures
        /// the response so that it can later be logged.
        /// </summary>
        public XmlNode QueueSignOutResponse { get; set; }

        /// <summary>
        /// Helper property for finding fares with remarks.
        /// </summary>
        internal Func<XmlNode, Airfare, object> FareQuoteExternalHelper { get; set; }

        /// <summary>
        /// Gives derived factories the dictionary held in _dependencyDataCustomProperties. Because
        /// the dictionary is returned by reference, entries added or removed through this property
        /// change the same dictionary.
        /// </summary>
        protected IDictionary<string, object> DependencyDataCustomProperties
        {
            // There is no setter, so callers can change entries but cannot replace the dictionary
            // itself.
            get { return this._dependencyDataCustomProperties; }
        }

        #endregion Properties

        /// <summary>
        /// Sends the request through the derived factory's SendXmlRequest. The "as" cast means that
        /// a navigable which is not an XmlNode reaches SendXmlRequest as null rather than causing
        /// an exception here.
        /// </summary>
        public override IXPathNavigable SendNativeXmlRequest(IXPathNavigable request)
        {
            // The XmlNode reply is returned as IXPathNavigable, which XmlNode implements, so no
            // conversion is needed.
            XmlNode response = this.SendXmlRequest(request as XmlNode);
            return response;
        }

        /// <summary>
        /// Routes the request through SendNativeXmlRequest, and so through SendXmlRequest. The
        /// sessionToken argument is not passed any further.
        /// </summary>
        public override IXPathNavigable SendNativeXmlRequestOnSession(IXPathNavigable request, string sessionToken)
        {
            return SendNativeXmlRequest(request);
        }

        /// <summary>
        /// Send SessionSignon command.
        /// </summary>
        /// <param name="userName">Elsavan textmode username.</param>
        /// <param name="password">Elsavan textmode password.</param>
        /// <returns>Security message text of the host response.</returns>
        public string SignOn(string userName, string password)
        {
            // The SessionSignOn root uses SessionSignOnVersion. Its SessionMods/SignOn element
            // carries the credentials as UserID and Pwd children.
            XmlNode request = GeneralHelper.CreateRootNode("SessionSignOn", SessionSignOnVersion);
            XmlNode sessionMods = request.AddNode("SessionMods");
            XmlNode signOn = sessionMods.AddNode("SignOn");
            signOn.AddNode("UserID", userName);
            signOn.AddNode("Pwd", password);

            // This sign-on goes through the plain SendXmlRequest, not the sessioned path, because
            // it is the call that opens the host session.
            XmlNode response = this.SendXmlRequest(request);

            // The "//" path finds a SecurityMessage/Text at any depth in the reply, and the text
            // found there is returned. Success is not judged here; the caller must interpret the
            // text.
            return response.ToString("//SecurityMessage/Text");
        }

        /// <summary>
        /// Send SessionSignon command with EmulatePCC.
        /// </summary>
        /// <param name="userName">Elsavan textmode username.</param>
        /// <param name="password">Elsavan textmode password.</param>
        /// <param name="pcc">Elsavan textmode PCC.</param>
        /// <param name="dutyCode">dutyCode to use.</param>
        /// <param name="hostResponse">Host Response text.</param>
        /// <returns>true is success, false if failed.</returns>
        public bool SignOnAndEmulate(string userName, string password, string pcc, string dutyCode, out string hostResponse)
        {
            // Builds the same SessionSignOn request as SignOn, but also reports success or
            // failure, and can add a PCC emulation block.
            XmlNode request = GeneralHelper.CreateRootNode("SessionSignOn", SessionSignOnVersion);
            // hostResponse starts empty so that the out parameter is always assigned, even when
            // the reply has no message text.
            hostResponse = string.Empty;
            bool success = false;

            XmlNode sessionMods = request.AddNode("SessionMods");
            XmlNode signOn = sessionMods.AddNode("SignOn");
            signOn.AddNode("UserID", userName);
            signOn.AddNode("Pwd", password);

            // The EmulatePCC block goes into a second, sibling SessionMods element, and only when
            // a PCC is given. With an empty or null pcc the request is a plain sign-on and
            // dutyCode is ignored.
            if (!string.IsNullOrEmpty(pcc))
            {
                XmlNode sessionMods1 = request.AddNode("SessionMods");
                XmlNode emulatePCC = sessionMods1.AddNode("EmulatePCC");
                emulatePCC.AddNode("PCC", pcc);
                emulatePCC.AddNode("Duty", dutyCode);
            }

            // The reply is parsed below with relative paths, so SessionInfo must be a direct child
            // of the node that SendXmlRequest returns.
            XmlNode response = SendXmlRequest(request);

            // These paths are relative to the reply node, unlike the "//" search in SignOn. A
            // SessionInfo element nested deeper would not be found.
            XmlNodeList responseNodes = response.SelectNodes("SessionInfo/SecurityMessage/Text");

            if (responseNodes != null)
            {
                // Every Text line is followed by a newline, so two messages "A" and "B" give
                // "A\nB\n", including a trailing newline.
                foreach (XmlNode node in responseNodes)
                {
                    hostResponse += node.InnerText + Environment.NewLine;
                }
            }

            // The Num elements decide success. Their count selects which rule applies.
            XmlNodeList numNodes = response.SelectNodes("SessionInfo/SecurityMessage/Num");

            if (numNodes != null)
            {
                // With zero Num elements, or three or more, no case matches and success stays
                // false.
                switch (numNodes.Count)
                {
                    case 1:
                        // With a single Num, the sign-on succeeds only when that value is exactly
                        // "0"; the comparison is ordinal and exact, so "00" fails.
                        if (numNodes[0].InnerText.Equals("0"))
                        {
                            success = true;
                        }

                        break;
                    case 2:
                        // With two Num elements, the first must be "0" and the second must equal
                        // the string held in FareQuoteMultipleDisplayVersion. Changing that
                        // constant therefore also changes which two-message replies count as
                        // success.
                        if (numNodes[0].InnerText.Equals("0") && numNodes[1].InnerText.Equals(FareQuoteMultipleDisplayVersion))
                        {
                            success = true;
                        }

                        break;
                }
            }

            return success;
        }

        public override double GetCurrencyExchangeRate(Currency fromCurrency, Currency toCurrency)
        {
            // The exchange-rate request is built with FareQuoteMultipleDisplayVersion as its
            // structure version, so both currencies are priced through that transaction.
            XmlNode request = FaresHelper.CreateCurrencyExchangeRateRequest(fromCurrency, toCurrency, FareQuoteMultipleDisplayVersion);
            XmlNode response = this.SendXmlRequest(request);

            // FaresHelper turns the reply into a double, which is returned unchanged.
            var exchangeRate = FaresHelper.ParseCurrencyExchangeRate(response);

            return exchangeRate;
        }

        /// <summary>
        /// Returns the PCC of the active work area
        /// </summary>
        /// <returns></returns>
        public override string GetCurrentPcc()
        {
            // Sends the SessionWorkAreaInfo request with an empty AreaInfoReq element, the same
            // request that GetSessionInformation sends.
            XmlNode request = GeneralHelper.CreateRootNode("SessionWorkAreaInfo", SesssionWorkAreaInfoVersion);
            XmlNode structureMods = request.AddNode("SessionMods");
            structureMods.AddNode("AreaInfoReq");

            XmlNode response = this.SendXmlRequest(request);

            // Only the active work area of the parsed session information is used. With no active
            // area the method returns an empty string, not null.
            var area = GeneralHelper.ParseSessionInfoResponse(response).ActiveArea;
            if (area == null) return string.Empty;

            var pcc = area.AgentPcc;
            // Falls back to the sign-on city when the area has no agent PCC. For example, an
            // AgentPcc of "" and a SignOnCity of "ABC" give "ABC". When both are empty, the result
            // is whatever SignOnCity holds.
            if (string.IsNullOrEmpty(pcc)) pcc = area.SignOnCity;

            return pcc;
        }

        /// <summary>
        /// Returns the assumed cities, private fares PCCs and time setting of the agent's HMCT
        /// profile screen.
        /// </summary>
        public override HomeCityInformation GetHomeCityInformation()
        {
            // The object is created here and then filled in place by ReadHmctScreen from the raw
            // HMCT terminal text, so its values depend entirely on that screen parser.
            HomeCityInformation homeCityInformation = new HomeCityInformation();
            // Goes through the terminal-command path rather than an XML transaction; the screen
            // text is parsed directly.
            HomeCityInformation.ReadHmctScreen(this.SendTerminalCommand("HMCT"), homeCityInformation);
            return homeCityInformation;
        }

        /// <summary>
        /// Returns the local city of the host's @LT screen, or null when it gives none.
        /// </summary>
        public override IataLocation GetLocalCity()
        {
            // The raw text of the @LT terminal entry is handed to the screen reader, which
            // determines the returned location.
            return HomeCityInformation.ReadLocalTimeScreen(this.SendTerminalCommand("@LT"));
        }

        /// <summary>
        /// Returns the session information for a sign on
        /// </summary>
        /// <returns></returns>
        public override SessionInformation GetSessionInformation()
        {
            // Builds the same work-area request as GetCurrentPcc, but returns the whole parsed
            // SessionInformation rather than a single PCC.
            XmlNode request = GeneralHelper.CreateRootNode("SessionWorkAreaInfo", SesssionWorkAreaInfoVersion);
            XmlNode structureMods = request.AddNode("SessionMods");
            structureMods.AddNode("AreaInfoReq");

            XmlNode response = this.SendXmlRequest(request);
            return GeneralHelper.ParseSessionInfoResponse(response);
        }

        /// <summary>
        /// Returns the local date and time for a location
        /// </summary>
        /// <returns></returns>
        public override DateTime GetLocalDateTime(IataLocation location)
        {
            // A null location is rejected before any request is built.
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            var request = GeneralHelper.CreateLocalDateTimeRequest(location);
            // The helper returns a document, and only its root element is sent, because
            // SendXmlRequest expects the request's top node.
            XmlNode response = this.SendXmlRequest(request.DocumentElement);

            return GeneralHelper.ParseLocalDateTimeResponse(response);
        }

        public override ChangeWorkAreaResponse ChangeWorkArea(string areaCode, string dutyCode)
        {
            // The helper builds the work-area change with SessionSignOnVersion. The request goes
            // through the sessioned path, because the change applies to the current session.
            XmlNode request = GeneralHelper.CreateChangeWorkAreaRequest(areaCode, dutyCode, SessionSignOnVersion);
            XmlNode response = SendSessionedXmlRequest(request);

            var changeWorkAreaResponse = new ChangeWorkAreaResponse();
            // The informational text and the error text are both read with "//" searches, so each
            // may come from anywhere in the reply.
            changeWorkAreaResponse.InformationalText = response.ToString("//SecurityMessage/Text");
            changeWorkAreaResponse.ErrorText = response.ToString("//HostApplicationError/Text");
            // SessionInformation is parsed only when there is no host application error text. On
            // error it is left unset, and callers must check ErrorText first.
            if (string.IsNullOrEmpty(changeWorkAreaResponse.ErrorText))
            {
                changeWorkAreaResponse.SessionInformation = GeneralHelper.ParseSessionInfoResponse(response);
            }

            return changeWorkAreaResponse;
        }

        public override bool IsWorkAreaChange(string terminalEntry)
        {
            // Checks the entry against WorkAreaCommandRegex, ignoring case. "SE" and "sb" match.
            // "SF", "SEA" and " SE" do not, because the pattern is anchored and allows only the
            // letters A to E. A null entry makes Regex.Match throw ArgumentNullException.
            var regexp = new System.Text.RegularExpressions.Regex(WorkAreaCommandRegex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            var match = regexp.Match(terminalEntry);

            // Only the match result is returned; the area letter is extracted separately by
            // GetAreaFromFormat.
            return match.Success;
        }

        public override string GetAreaFromFormat(string format)
        {
            // Uses the same anchored, case-insensitive pattern as IsWorkAreaChange, so the two
            // methods accept exactly the same entries.
            var regexp = new System.Text.RegularExpressions.Regex(WorkAreaCommandRegex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            var match = regexp.Match(format);

            // Returns the area letter in the input's own case, so "sc" gives "c". When the format
            // does not match, the unmatched group's Value is an empty string, not null.
            return match.Groups["area"].Value;
        }

        public override string GetChangeWorkAreaCommand(string workArea)
        {
            // Simply puts an "S" in front, with no check. "C" becomes "SC", which IsWorkAreaChange
            // accepts and GetAreaFromFormat turns back into "C". A value such as "F" produces
            // "SF", which that pattern rejects.
            var result = "S" + workArea;
            return result;
        }

        public static IEnumerable<KeyValuePair<string, string>> GetStructuredDataVersions()
        {
            // Collects display names and version strings for reporting. Each key must be unique,
            // because Dictionary.Add throws ArgumentException on a duplicate name.
            var versions = new Dictionary<string, string>();
            versions.Add("Session Change Password Version", SessionChangePasswordVersion);
            versions.Add("Session Sign On Version", SessionSignOnVersion);
            versions.Add("Agency Info Display Version", AgencyInfoDisplayVersion);
            versions.Add("Car Description Version", CarDescriptionVersion);
            versions.Add("Car Index Version", CarIndexVersion);
            versions.Add("Car Rules Version", CarRulesVersion);
            versions.Add("Car Standard Availability Version", CarStandardAvailabilityVersion);
            versions.Add("Client File Version", ClientFileVersion);
            versions.Add("Fare Quote Flight Specific Int Version", FareQuoteFlightSpecificIntVersion);
            versions.Add("Fare Quote Multiple Display Version", FareQuoteMultipleDisplayVersion);
            versions.Add("Fare Manipulation Display Version", FareManipulationDisplayVersion);
            versions.Add("Fare Quote Super Best Buy Version", FareQuoteSuperBestBuyVersion);
            versions.Add("Fare Schedule Display version", FareScheduleDisplayVersion);
            versions.Add("Flight Service Version", FlightServiceVersion);
            versions.Add("Hotel Availability Version", HotelAvailabilityVersion);
            versions.Add("Hotel Complete Availability Version", HotelCompleteAvailabilityVersion);
            versions.Add("Hotel Description Version", HotelDescriptionVersion);
            versions.Add("Hotel Advertiser Description Version", HotelAdvertiserDescriptionVersion);
            versions.Add("Hotel Index Version", HotelIndexVersion);
            versions.Add("Hotel Reference Point Version", HotelReferencePointVersion);
            versions.Add("Hotel Rules Version", HotelRulesVersion);
            versions.Add("PNRBFManagement Version", PNRBFManagementVersion);
            versions.Add("Seat Map Version", SeatMapVersion);
            versions.Add("Queue Processing Version", QueueProcessingVersion);
            versions.Add("Sesssion WorkArea Info Version", SesssionWorkAreaInfoVersion);
            versions.Add("Travel Screen Version", TravelscreenVersion);
            versions.Add("Seat Map Info Version", SeatMapInfoVersion);
            versions.Add("Air Availability Version", AirAvailabilityVersion);
            versions.Add("Flight Info Version", FlightInfoVersion);
            versions.Add("Fare Quote Standard Int Version", FareQuoteStandardIntVersion);
            versions.Add("Fare Quote Dollar Saver Int Version", FareQuoteDollarSaverIntVersion);
            versions.Add("Ticket Revalidate Version", TicketRevalidateVersion);
            versions.Add("ETicket Retrieval Version", ETicketRetrievalVersion);
            versions.Add("Ticket Info Display", TicketInfoDisplayVersion);

            // The result is a lazy OrderBy over the key, using the default string comparer, so the
            // list comes out alphabetically by display name rather than in the order it was built.
            var orderedVersions = versions.OrderBy(p => p.Key);
            return orderedVersions;
        }

        #region Bookings

        /// <summary>
        /// The interface overload ends the booking file, sends no end-transact e-mail, does not
        /// restrict to PTCs, and uses the class's PNRBFManagementVersion.
        /// </summary>
        public override BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile)
        {
            return this.CreateBookingFile(newBookingFile, receivedFrom, retrieveBookingFile, endBookingFile: true, endTransactEmailAction: EndTransactEmailAction.None, ptcsOnly: false, pnrManagementVersion: PNRBFManagementVersion);
        }

        /// <summary>
        /// Still callable, with a compiler warning. The caller's version string replaces
        /// PNRBFManagementVersion for both creation and the optional retrieval.
        /// </summary>
        [Obsolete("No longer needed. To be removed in future version", false)]
        public BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile, string pnrManagementVersion)
        {
            return this.CreateBookingFile(newBookingFile, receivedFrom, retrieveBookingFile, endBookingFile: true, endTransactEmailAction: EndTransactEmailAction.None, ptcsOnly: false, pnrManagementVersion: pnrManagementVersion);
        }

        /// <summary>
        /// Marked obsolete with error set to true, so any caller outside an obsolete context fails
        /// to compile. The method only forwards to the full overload.
        /// </summary>
        [Obsolete("No longer needed. To be removed in future version", true)]
        public BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile, bool endBookingFile, string pnrManagementVersion)
        {
            return this.CreateBookingFile(newBookingFile, receivedFrom, retrieveBookingFile, endBookingFile, endTransactEmailAction: EndTransactEmailAction.None, ptcsOnly: false, pnrManagementVersion: pnrManagementVersion);
        }

        /// <summary>
        /// The only non-obsolete overload that exposes ptcsOnly and endBookingFile. It always uses
        /// the class's PNRBFManagementVersion and no end-transact e-mail action.
        /// </summary>
        public BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile, bool endBookingFile, bool ptcsOnly)
        {
            return this.CreateBookingFile(newBookingFile, receivedFrom, retrieveBookingFile, endBookingFile, endTransactEmailAction: EndTransactEmailAction.None, ptcsOnly: ptcsOnly, pnrManagementVersion: PNRBFManagementVersion);
        }

        /// <summary>
        /// Obsolete as an error, like the overload above. It passes every argument, including the
        /// version, straight through.
        /// </summary>
        [Obsolete("No longer needed. To be removed in future version", true)]
        public BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile, bool endBookingFile, bool ptcsOnly, string pnrManagementVersion)
        {
            return this.CreateBookingFile(newBookingFile, receivedFrom, retrieveBookingFile, endBookingFile, EndTransactEmailAction.None, ptcsOnly, pnrManagementVersion);
        }

        /// <summary>
        /// The full overload that every other CreateBookingFile variant forwards to; marking it
        /// obsolete only produces warnings.
        /// </summary>
        [Obsolete("No longer needed. To be removed in future version", false)]

        public BookingFileResponse CreateBookingFile(
                    NewBookingFile newBookingFile,
                    string receivedFrom,
                    bool retrieveBookingFile,
                    bool endBookingFile,
                    EndTransactEmailAction endTransactEmailAction,
                    bool ptcsOnly,
                    string pnrManagementVersion)
        {
            // A null booking file is rejected, and so is a receivedFrom that is null, empty or
            // whitespace only, before any request is built.
            if (newBookingFile == null)
            {
                throw new ArgumentNullException("newBookingFile");
            }

            if (string.IsNullOrWhiteSpace(receivedFrom))
            {
                throw new ArgumentNullException("receivedFrom");
            }

            // Parameters are validated only when the file is not being ended. With endBookingFile
            // set to true, ValidateParameters is never called.
            if (!endBookingFile)
            {
                newBookingFile.ValidateParameters();
            }

            // The root node carries whatever version string the caller passed, which is not
            // necessarily PNRBFManagementVersion.
            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", pnrManagementVersion);

            // The helper's return value replaces request, so the node it returns, not the bare
            // root, is the one that is sent.
            request = BookingFileCreationHelper.CreateBookingRequest(newBookingFile, receivedFrom, request, endBookingFile, endTransactEmailAction, ptcsOnly, this.ApolloMode);

            // Sent on the session, because selling and ending a booking file act on the session's
            // current record.
            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();

            // Parses air sells first, matching against the requested air segments, and then hotel,
            // car, fare filing and end-of-file results from the same reply, all into one
            // BookingFileResponse.
            BookingFileCreationHelper.ParseAirSegmentSellResponse(response, newBookingFile.AirSegments, bookingResponse);
            BookingFileCreationHelper.ParseHotelSegmentSellResponse(response, bookingResponse);
            BookingFileCreationHelper.ParseCarSegmentSellResponse(response, bookingResponse);
            BookingFileCreationHelper.ParseFareFiling(response, bookingResponse);
            // The end-of-transaction parser is given the terminal SOM character and a literal
            // separator character, which it uses when reading the host's text.
            BookingFileCreationHelper.ParseBookingEndResponse(
                        response,
                        bookingResponse,
                        TerminalSomCharacter,
                        "·",
                        false);

            // Retrieves the file only when asked and when the end-of-file parse produced a record
            // locator. It reuses the creation version, with an empty file address and
            // Gds.UnknownOrMultiple.
            if (retrieveBookingFile && !string.IsNullOrEmpty(bookingResponse.RecordLocator))
            {
                bookingResponse.BookingFile = this.RetrieveBookingFile(bookingResponse.RecordLocator, pnrManagementVersion);
            }

            return bookingResponse;
        }

        /// <summary>
        /// Retrieves by locator with no file-address override and an unspecified GDS, using the
        /// class's PNRBFManagementVersion.
        /// </summary>
        public override BookingFile RetrieveBookingFile(string recordLocator)
        {
            return this.RetrieveBookingFile(recordLocator, string.Empty, Gds.UnknownOrMultiple);
        }

        [Obsolete("No longer needed. To be removed in future version", true)]
        public BookingFile RetrieveBookingFile(string recordLocator, string pnrManagementVersion)
        {
            // Obsolete as an error. It forwards with an empty file address, an unspecified GDS and
            // the caller's version.
            return this.RetrieveBookingFile(recordLocator, string.Empty, Gds.UnknownOrMultiple, pnrManagementVersion);
        }

        /// <summary>
        /// Retrieves a booking file
        /// </summary>
        /// <param name="recordLocator">Existing PNR number</param>
        /// <param name="fileAddress">Option file address override.</param>
        /// <returns>BookingFile</returns>
        public BookingFile RetrieveBookingFile(string recordLocator, string fileAddress, Gds gds)
        {
            // Unlike the RetrieveCurrentBookingFile methods, retrieval by locator goes through the
            // plain SendXmlRequest rather than SendSessionedXmlRequest.
            XmlNode request = BookingFileRetrievalHelper.CreateBookingFileRetrievalRequest(recordLocator, fileAddress, gds, PNRBFManagementVersion);
            XmlNode response = this.SendXmlRequest(request);
            // ApolloMode is passed to the parser, so the same reply can produce different segment
            // data depending on that flag.
            return BookingFileRetrievalHelper.ParseBookingFileResponse(response, this.ApolloMode);
        }

        [Obsolete("No longer needed. To be removed in future version", true)]
        public BookingFile RetrieveBookingFile(string recordLocator, string fileAddress, Gds gds, string pnrManagementVersion)
        {
            // The same as the three-argument RetrieveBookingFile above, except that the version
            // string comes from the caller.
            XmlNode request = BookingFileRetrievalHelper.CreateBookingFileRetrievalRequest(recordLocator, fileAddress, gds, pnrManagementVersion);
            XmlNode response = this.SendXmlRequest(request);
            return BookingFileRetrievalHelper.ParseBookingFileResponse(response, this.ApolloMode);
        }

        /// <summary>
        /// Retrieve current booking file.
        /// </summary>
        /// <returns>BookingFile Booking file object.</returns>
        [Obsolete("Version number in the method should not be used.", false)]
        public BookingFile RetrieveCurrentBookingFile(string pnrBFManagementVersion)
        {
            // Sends an empty locator and an empty file address on the session with the caller's
            // version; the returned file comes from the session's context.
            XmlNode request = BookingFileRetrievalHelper.CreateBookingFileRetrievalRequest(string.Empty, string.Empty, Gds.UnknownOrMultiple, pnrBFManagementVersion);
            XmlNode response = this.SendSessionedXmlRequest(request);
            return BookingFileRetrievalHelper.ParseBookingFileResponse(response, this.ApolloMode);
        }

        public override BookingFile RetrieveCurrentBookingFile()
        {
            // Builds the same request as the obsolete overload, but always uses
            // PNRBFManagementVersion.
            XmlNode request = BookingFileRetrievalHelper.CreateBookingFileRetrievalRequest(string.Empty, string.Empty, Gds.UnknownOrMultiple, PNRBFManagementVersion);
            XmlNode response = this.SendSessionedXmlRequest(request);
            return BookingFileRetrievalHelper.ParseBookingFileResponse(response, this.ApolloMode);
        }

        /// <summary>
        /// Retrieve current booking file.
        /// </summary>
        /// <returns>BookingFile Booking file object.</returns>
        public override BookingFile RetrieveCurrentBookingFile(System.Collections.ObjectModel.Collection<int> filedFareQuoteNumbers)
        {
            // A null or empty list of fare numbers falls back to the plain current-file retrieval,
            // so the result never carries redisplayed fares in that case.
            if (filedFareQuoteNumbers == null || filedFareQuoteNumbers.Count == 0)
            {
                return this.RetrieveCurrentBookingFile();
            }

            const string rootNodeName = "PNRBFManagement";
            // Builds the request by hand instead of through BookingFileRetrievalHelper, because
            // fare redisplay blocks have to be added after the retrieve modifier.
            XmlNode request = GeneralHelper.CreateRootNode(rootNodeName, PNRBFManagementVersion);

            const string pnrManagementModsNodeName = "PNRBFRetrieveMods";

            XmlNode pnrManagementModsNode = request.AddNode(pnrManagementModsNodeName);

            const string currentPNRNode = "CurrentPNR";

            // The empty CurrentPNR element under PNRBFRetrieveMods selects the session's current
            // record rather than a record locator.
            pnrManagementModsNode.AddNode(currentPNRNode);

            // Adds one FareRedisplayMods block per number, in list order. For [1, 3], two blocks
            // are produced, each with Action "D" and a single FareNum of 1 or 3. A duplicate
            // number produces a duplicate block.
            foreach (int fareNum in filedFareQuoteNumbers)
            {
                XmlNode fareRedisplayMods = request.AddNode("FareRedisplayMods");
                XmlNode displatyAction = fareRedisplayMods.AddNode("DisplayAction");
                displatyAction.AddNode("Action", "D");
                XmlNode fareNumInfo = fareRedisplayMods.AddNode("FareNumInfo");
                XmlNode fareNumAry = fareNumInfo.AddNode("FareNumAry");
                fareNumAry.AddNode("FareNum", fareNum);
            }

            // The reply is parsed with the same parser as the other retrieve methods, so stored
            // fares appear only if the host returns them.
            XmlNode response = this.SendSessionedXmlRequest(request);
            return BookingFileRetrievalHelper.ParseBookingFileResponse(response, this.ApolloMode);
        }

        public override BookingFileResponse BookingFileReminderAdd(BookingFileReminder reminder)
        {
            if (reminder == null)
            {
                throw new ArgumentNullException("reminder");
            }

            // Reminder and remark edits all follow this order: add a secondary node, append the
            // one change to it, close it with AppendEndPrimarySecondaryNode with false, send on
            // the session, then parse only the secondary part of the reply.
            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement",
                                        PNRBFManagementVersion);
            XmlNode secondary = BookingFileCreationHelper.AddSecondaryNode(request);
            BookingFileCreationHelper.AppendBookingFileReminder(reminder, secondary);
            // The closing element must be added after the change, because it ends the secondary
            // block that the change was written into.
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondary, false);

            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();
            // Only the secondary-field results are read, so the returned response carries no
            // booking file.
            BookingFileCreationHelper.ParseSecondaryResponse(response, bookingResponse);
            return bookingResponse;
        }

        /// <summary>
        /// The same flow as adding a reminder, except that DeleteBookingFileReminder writes the
        /// change. A null reminder is rejected first.
        /// </summary>
        public override BookingFileResponse BookingFileReminderDelete(BookingFileReminder reminder)
        {
            if (reminder == null)
            {
                throw new ArgumentNullException("reminder");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement",
                                        PNRBFManagementVersion);
            XmlNode secondary = BookingFileCreationHelper.AddSecondaryNode(request);
            // Writes the deletion of the given reminder into the secondary block.
            BookingFileCreationHelper.DeleteBookingFileReminder(reminder, secondary);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondary, false);

            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(response, bookingResponse);
            return bookingResponse;
        }

        /// <summary>
        /// The same flow as adding a reminder, except that ModifyBookingFileReminder writes the
        /// change into the secondary block.
        /// </summary>
        public override BookingFileResponse BookingFileReminderModify(BookingFileReminder reminder)
        {
            if (reminder == null)
            {
                throw new ArgumentNullException("reminder");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement",
                                        PNRBFManagementVersion);
            XmlNode secondary = BookingFileCreationHelper.AddSecondaryNode(request);
            BookingFileCreationHelper.ModifyBookingFileReminder(reminder, secondary);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondary, false);

            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(response, bookingResponse);
            return bookingResponse;
        }

        /// <summary>
        /// A remark is tied to one segment, so both the remark and the segment must be non-null
        /// before the secondary block is built.
        /// </summary>
        public override BookingFileResponse AssociatedRemarkAdd(BookingFileRemark associatedRemark, Segment segment)
        {
            if (associatedRemark == null)
            {
                throw new ArgumentNullException("associatedRemark");
            }

            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement",
                                        PNRBFManagementVersion);
            XmlNode secondary = BookingFileCreationHelper.AddSecondaryNode(request);
            // The segment is passed with the remark so that the helper can link the remark to that
            // segment.
            BookingFileCreationHelper.AppendAssociatedRemark(associatedRemark, segment, secondary);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondary, false);

            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(response, bookingResponse);
            return bookingResponse;
        }

        /// <summary>
        /// Mirrors AssociatedRemarkAdd, with DeleteAssociatedRemark writing the change. Both
        /// arguments are still required.
        /// </summary>
        public override BookingFileResponse AssociatedRemarkDelete(BookingFileRemark associatedRemark, Segment segment)
        {
            if (associatedRemark == null)
            {
                throw new ArgumentNullException("associatedRemark");
            }

            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement",
                                        PNRBFManagementVersion);
            XmlNode secondary = BookingFileCreationHelper.AddSecondaryNode(request);
            BookingFileCreationHelper.DeleteAssociatedRemark(associatedRemark, segment, secondary);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondary, false);

            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(response, bookingResponse);
            return bookingResponse;
        }

        /// <summary>
        /// Mirrors AssociatedRemarkAdd, with ModifyAssociatedRemark writing the change into the
        /// secondary block.
        /// </summary>
        public override BookingFileResponse AssociatedRemarkModify(BookingFileRemark associatedRemark, Segment segment)
        {
            if (associatedRemark == null)
            {
                throw new ArgumentNullException("associatedRemark");
            }

            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement",
                                        PNRBFManagementVersion);
            XmlNode secondary = BookingFileCreationHelper.AddSecondaryNode(request);
            BookingFileCreationHelper.ModifyAssociatedRemark(associatedRemark, segment, secondary);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondary, false);

            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(response, bookingResponse);
            return bookingResponse;
        }

        /// <summary>
        /// Sell air segments.
        /// </summary>
        /// <param name="segments">List of air segments to sell.</param>
        /// <param name="numberOfSeats">Number of seats to sell.</param>
        /// <param name="segmentPosition">Sell position, if null will sell to end of the itinerary.</param>
        /// <param name="segmentsToCancel">List of segment positions to cancel before selling new segments.</param>
        /// <returns></returns>
        public override BookingFileResponse BookAirSegments(System.Collections.ObjectModel.Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, System.Collections.ObjectModel.Collection<int> segmentsToCancel)
        {
            // Segments and the cancel list must not be null, although the cancel list may be
            // empty. At least one seat is required, so 0 or a negative number throws.
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            if (numberOfSeats < 1)
            {
                throw new ArgumentOutOfRangeException("numberOfSeats");
            }

            if (segmentsToCancel == null)
            {
                throw new ArgumentNullException("segmentsToCancel");
            }

            // build request.
            const string rootNodeName = "PNRBFManagement";

            // The request is built in this order: the optional insert position, then the
            // cancellations, then the segments to sell.
            XmlNode request = GeneralHelper.CreateRootNode(rootNodeName,
                                        PNRBFManagementVersion);

            // Without a position, no InsertSegAfterMods element is written, and the sell goes to
            // the end of the itinerary. With a position of 2, the new segments are inserted after
            // segment 2.
            if (segmentPosition.HasValue)
            {
                const string segMapModsNode = "InsertSegAfterMods";

                XmlNode segMapMods = request.AddNode(segMapModsNode);

                const string segNumNode = "SegNum";

                segMapMods.AddNode(segNumNode, segmentPosition.Value);
            }

            // The cancel block is written only when there is something to cancel, so an empty list
            // adds no SegCancelMods element.
            if (segmentsToCancel.Count > 0)
            {
                const string segCancelModsNode = "SegCancelMods";
                XmlNode segCancelMods = request.AddNode(segCancelModsNode);
                const string cancelSegAryNode = "CancelSegAry";
                XmlNode cancelSegAryXmlNode = segCancelMods.AddNode(cancelSegAryNode);

                foreach (int segmentToCancel in segmentsToCancel)
                {
                    const string cancelSegNodeName = "CancelSeg";
                    XmlNode cancelSeg = cancelSegAryXmlNode.AddNode(cancelSegNodeName);

                    const string tokNode = "Tok";
                    const string segNumNode = "SegNum";
                    // Each number is written twice, as Tok and as SegNum, in at least two digits
                    // using the invariant culture. 3 becomes "03", 12 stays "12", and 123 becomes
                    // "123".
                    cancelSeg.AddNode(tokNode, segmentToCancel.ToString("00", NumberFormatInfo.InvariantInfo));
                    cancelSeg.AddNode(segNumNode, segmentToCancel.ToString("00", NumberFormatInfo.InvariantInfo));
                }
            }

            // The segments to sell are appended after the position and cancel blocks. ApolloMode
            // decides how the helper writes them.
            BookingFileCreationHelper.AppendAirSegmentsRequest(segments, numberOfSeats, request, this.ApolloMode);

            XmlNode response = this.SendSessionedXmlRequest(request);
            BookingFileResponse bookingResponse = new BookingFileResponse();
            // The sell results are parsed against the requested segments, which fills in each
            // requested segment's SellResponse.
            BookingFileCreationHelper.ParseAirSegmentSellResponse(response, segments, bookingResponse);

            // Update SellReponse objects on current booking file.
            bookingResponse.BookingFile = this.RetrieveCurrentBookingFile();

            // Each segment in the re-read file is paired with the first requested segment that has
            // the same carrier code, flight number and start time.
            foreach (AirSegment confirmedSegment in bookingResponse.BookingFile.AirSegments)
            {
                foreach (AirSegment requestedSegment in segments)
                {
                    if (confirmedSegment.Carrier.Code == requestedSegment.Carrier.Code &&
                                confirmedSegment.FlightNumber == requestedSegment.FlightNumber &&
                                confirmedSegment.StartDateTime == requestedSegment.StartDateTime)
                    {
                        // Copies the sell result onto the confirmed segment and the file's segment
                        // number back onto the request. The inner break stops at the first match,
                        // but a requested segment can still be matched by several confirmed
                        // segments. Segments with no match keep their existing values.
                        confirmedSegment.SellResponse = requestedSegment.SellResponse;
                        requestedSegment.SegmentNumber = confirmedSegment.SegmentNumber;
                        break;
                    }
                }
            }

            // The response holds the parsed sell results and the re-read current booking file with
            // the copied values. The method therefore costs two round trips to the host.
            return bookingResponse;
        }

        #endregion Bookings
    }
}
