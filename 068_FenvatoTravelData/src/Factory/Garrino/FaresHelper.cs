/*
 * Builds fare-display (FAREQ) and fare-rules (RULEQ) request XML from search objects, and turns
 * the matching XML responses into tariffs, header and footer text, and display-ready rule lines.
 * The static properties carry state from one call to the next. CreateFareDisplayRequest clears and
 * refills the Ufs* values, and ParseAirFareResponse sets IsNorthAmericanTariffDisplay,
 * HasTariffRoutingData, ResponseDepartureDate and PreviousCitiesPair. ParseAirFareInfoMessages and
 * ParseAirFareRulesResponse read those values, so a request must be built before its response is
 * parsed, and rules parsing follows the last fare-display parse. Response records are fixed-width
 * strings split by anchored regular expressions, and output lines are laid out with
 * composite-format alignment. All of this state is static, so it is shared by every caller in the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Properties;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Keeps no instance data; everything a response parse needs from its request, or a rules parse
    /// needs from a fare parse, passes through the static properties below.
    /// </summary>
    internal static class FaresHelper
    {
        /// <summary>
        /// Heading line added to the rules output just before the routing lines.
        /// </summary>
        private const string RulesRoutingCategory = "51. ROUTING";
        /// <summary>
        /// When a wrapped routing chunk contains this text, it is indented 9 spaces instead of 18.
        /// </summary>
        private const string RulesRoutingFromToTitle = "FROM-TO";
        /// <summary>
        /// Routing pieces longer than this many characters are wrapped by ParseLongRoutingLine
        /// instead of being output as one line.
        /// </summary>
        private const int RoutingLineLengthMax = 46;
        /// <summary>
        /// ParseLongRoutingLine keeps cutting chunks while the remainder is longer than this; a
        /// shorter remainder becomes the final line.
        /// </summary>
        private const int RoutingLineNoFromToTitleLengthMax = 37;
        /// <summary>
        /// The delimiter and title combine into a header such as "//MPM-1234//MPM-5678//", built in
        /// CreateMileageHeaderLine.
        /// </summary>
        private const string FareDisplayHeaderMileageDelimeter = "//";
        private const string FareDisplayHeaderMileageTitle = "MPM-";

        /// <summary>
        /// Gets or sets the previous cities pair.
        /// </summary>
        /// <value>The previous cities pair.</value>
        public static string PreviousCitiesPair { get; internal set; }

        /// <summary>
        /// Gets or sets the UFS leave return header info.
        /// </summary>
        /// <value>The UFS edits leave return header info.</value>
        public static string UfsEditsLeaveReturnHeaderInfo { get; internal set; }

        /// <summary>
        /// Gets or sets the UFS return julian date.
        /// </summary>
        /// <value>The UFS request return julian date.</value>
        public static string UfsRequestReturnJulianDate { get; internal set; }

        /// <summary>
        /// Gets or sets the type of the UFS request fare.
        /// </summary>
        /// <value>The type of the UFS request fare.</value>
        public static string UfsRequestFareType { get; internal set; }

        /// <summary>
        /// Gets or sets the UFS ticket julian date.
        /// </summary>
        /// <value>The UFS ticket julian date.</value>
        public static string UfsTicketJulianDate { get; internal set; }

        /// <summary>
        /// Gets or sets the response departure date.
        /// </summary>
        /// <value>The response departure date.</value>
        public static string ResponseDepartureDate { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is north american tariff display.
        /// </summary>
        /// <value><c>true</c> if this instance is north american tariff display; otherwise, <c>false</c>.</value>
        public static bool IsNorthAmericanTariffDisplay { get; set; }

        /// <summary>
        /// Gets or sets the line delimeter look index.
        /// </summary>
        /// <value>The line delimeter look index.</value>
        public static int LineDelimeterLookIndex { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has tariff routing data.
        /// </summary>
        /// <value><c>true</c> if this instance has tariff routing data; otherwise, <c>false</c>.</value>
        public static bool HasTariffRoutingData { get; internal set; }

        /// <summary>
        /// Gets or sets the UFS date for testing.
        /// </summary>
        /// <value>The current date.</value>
        public static DateTime UfsCurrentDate { get; set; }

        /// <summary>
        /// Creates the fare display request.
        /// </summary>
        /// <param name="airfareSearch">The AirFareSearch.</param>
        /// <param name="version">The version.</param>
        /// <returns>XMLNode object.</returns>
        internal static XmlNode CreateFareDisplayRequest(AirfareSearch airfareSearch, string version)
        {
            // Validation runs first, so an invalid search throws before any static state is reset
            // or any XML is built.
            ValidateSearchParametersGarrino(airfareSearch);

            // Clears the values left by the previous request so they don't leak into this
            // response's header. The historical branch and AddUltimateFareSearchNode below fill
            // them again when they apply.
            UfsEditsLeaveReturnHeaderInfo = string.Empty;
            UfsRequestReturnJulianDate = string.Empty;
            UfsRequestFareType = string.Empty;
            UfsTicketJulianDate = string.Empty;

            // Every element below is added to this root in call order, and that order is the order
            // of the elements in the request.
            XmlNode request = GeneralHelper.CreateRootNode("FAREQ");

            // The one-letter fare type is the first character of the F string, and "C"
            // (historical) also changes the carrier list and adds the HF ticket-date element
            // further down.
            string fareType = DetermineFareType(airfareSearch);
            string origincode = airfareSearch.Origin.CityCode;
            string destinationcode = airfareSearch.Destination.CityCode;
            // The departure date is sent in the julian form produced by the ToJulianDate
            // extension.
            string departDateTime = airfareSearch.OutboundDate.ToJulianDate();
            // Default indicator values. Each fills a fixed-width slot in the F string, so the
            // two-space global indicator keeps the later fields in place when no global indicator
            // is given.
            string currencyIndicator = " ";
            string baseFareIndicator = "B";
            string globalIndicator = "  ";
            const string moreIndicator = "A";
            string carrierIndicator = "A";
            const string currencyRange = "B";
            string fareToReturn = "255";
            // An optional app setting overrides how many tariffs to ask for; when it is missing or
            // empty the default "255" is used.
            string fareDispReturned = ConfigurationManager.AppSettings["FareDisplayTariffsReturned"];
            StringBuilder fAsteriskString;
            if (!string.IsNullOrEmpty(fareDispReturned))
            {
                // Convert.ToInt32 throws a FormatException for a non-numeric setting. A numeric
                // value outside 1..255 is ignored and "255" stays.
                int count = Convert.ToInt32(fareDispReturned);
                if (count > 0 && count <= 255)
                {
                    // Zero-pads to the three-character slot, e.g. a setting of 7 becomes "007".
                    fareToReturn = string.Format("{0:000}", count);
                }
            }

            // When both flags are set, NUCs win, because local is only checked in the else branch.
            if (airfareSearch.DisplayInNucs)
            {
                currencyIndicator = "A";
            }
            else if (airfareSearch.DisplayInLocal)
            {
                currencyIndicator = "B";
            }

            // These checks run in sequence and later ones overwrite earlier ones. A EUR currency
            // gives "C"/"B", any other currency gives "D"/"B", and a filed currency finally forces
            // "D"/"A". For example, DisplayInNucs with Currency USD ends with currency "D" and
            // carrier "B".
            if (airfareSearch.Currency != null && airfareSearch.Currency.Code == "EUR")
            {
                currencyIndicator = "C";
                carrierIndicator = "B";
            }

            if (airfareSearch.Currency != null && airfareSearch.Currency.Code != "EUR")
            {
                currencyIndicator = "D";
                carrierIndicator = "B";
            }

            if (airfareSearch.FiledCurrency != null)
            {
                carrierIndicator = "A";
                currencyIndicator = "D";
            }

            if (airfareSearch.BaseFaresOnly)
            {
                baseFareIndicator = "A";
            }

            // Copied as given with no length check. It must be two characters for the fields after
            // it to stay at their positions.
            if (!string.IsNullOrEmpty(airfareSearch.GlobalIndicatorSearch))
            {
                globalIndicator = airfareSearch.GlobalIndicatorSearch;
            }

            // The fields are appended in a fixed order. For example, an unrestricted search LON to
            // NYC with defaults gives "A" + "LON" + "NYC" + julian date + " " + "B" + "  " + "255"
            // + "A" + "A" + "B".
            fAsteriskString = new StringBuilder(string.Empty);
            fAsteriskString.Append(fareType);
            fAsteriskString.Append(origincode);
            fAsteriskString.Append(destinationcode);
            fAsteriskString.Append(departDateTime);
            fAsteriskString.Append(currencyIndicator);
            fAsteriskString.Append(baseFareIndicator);
            fAsteriskString.Append(globalIndicator);
            fAsteriskString.Append(fareToReturn);
            fAsteriskString.Append(moreIndicator);
            fAsteriskString.Append(carrierIndicator);
            fAsteriskString.Append(currencyRange);

            request.AddNode("F", fAsteriskString.ToString());

            // Each fare search type is padded to three characters and given the suffix "B", e.g.
            // "XX" becomes "XX B".
            if (!airfareSearch.FareSearchTypeIndicators.IsEmptyCollection())
            {
                XmlNode ftaNode = request.AddNode("FTA");
                foreach (string fareSearchTypeInd in airfareSearch.FareSearchTypeIndicators)
                {
                    string fsTypeConverted = string.Format("{0}B", fareSearchTypeInd.PadRight(3));
                    ftaNode.AddNode("FT", fsTypeConverted);
                }
            }

            // Adds to the caller's own SecuRateIndicators list, so the added tag stays on the
            // search object after this call and counts again if the same search is used to build
            // another request.
            if (airfareSearch.IncludePublishedFares && airfareSearch.IncludeAirlinePrivateFares && airfareSearch.IncludeAgencyPrivateFares)
            {
                airfareSearch.SecuRateIndicators.Add("SRX");
            }
            else if (!airfareSearch.IncludePublishedFares && airfareSearch.IncludeAirlinePrivateFares && airfareSearch.IncludeAgencyPrivateFares)
            {
                airfareSearch.SecuRateIndicators.Add("SR");
            }

            if (!airfareSearch.SecuRateIndicators.IsEmptyCollection())
            {
                // Reuses the FTA element created above, if there is one, so both kinds of
                // indicator share one FTA. The "A" suffix sets these apart from the "B" fare-type
                // entries.
                XmlNode ftaNode = request.SelectSingleNode("FTA") ?? request.AddNode("FTA");
                foreach (string securateInd in airfareSearch.SecuRateIndicators)
                {
                    string fsTypeConverted = string.Format("{0}A", securateInd.PadRight(3));
                    ftaNode.AddNode("FT", fsTypeConverted);
                }
            }

            const string fareReturnInd = "A";
            request.AddNode("REI", fareReturnInd);

            // A historical ("C") search sends only the first carrier, padded to three characters.
            // Every other type sends each carrier, and validation has already capped the list at
            // five.
            if (airfareSearch.Carriers.Count > 0)
            {
                XmlNode vaNode = request.AddNode("VA");
                if (fareType.Equals("C"))
                {
                    vaNode.AddNode("V", airfareSearch.Carriers[0].Code.PadRight(3, ' '));
                }
                else
                {
                    foreach (AirVendor airVendor in airfareSearch.Carriers)
                    {
                        vaNode.AddNode("V", airVendor.Code.GetStringWithPadding(3, false));
                    }
                }
            }

            // EUR is not sent as a CUR element, because the "C" currency indicator already carries
            // it. A filed currency adds its own CUR, so a request can hold two CUR elements.
            if (airfareSearch.Currency != null && airfareSearch.Currency.Code != "EUR")
            {
                request.AddNode("CUR", airfareSearch.Currency.Code);
            }

            if (airfareSearch.FiledCurrency != null)
            {
                request.AddNode("CUR", airfareSearch.FiledCurrency.Code);
            }

            if (airfareSearch.PassengerTypeCodes.Count > 0)
            {
                AddPassengerTypeCodeNode(request, airfareSearch);
            }

            // Each booking class is padded to two characters, e.g. "Y" becomes "Y ".
            if (airfareSearch.BookingClassCodes != null && airfareSearch.BookingClassCodes.Count > 0)
            {
                XmlNode clsaNode = request.AddNode("CLSA");
                foreach (string classCode in airfareSearch.BookingClassCodes)
                {
                    clsaNode.AddNode("CLS", classCode.PadRight(2));
                }
            }

            // For historical fares, the ticket date is stored as well. CreateUfsHeaderInformation
            // sees UfsTicketJulianDate set and leaves the edits header line empty.
            if (fareType.Equals("C"))
            {
                string ticketoption = airfareSearch.TicketDate.ToJulianDate();
                request.AddNode("HF", ticketoption);
                UfsTicketJulianDate = ticketoption;
                UfsRequestFareType = "HISTORICAL";
            }

            if (!string.IsNullOrEmpty(airfareSearch.FareBasis))
            {
                request.AddNode("FBC", airfareSearch.FareBasis);
            }

            if (!string.IsNullOrEmpty(airfareSearch.CabinClassIndicator))
            {
                request.AddNode("CA").AddNode("C", airfareSearch.CabinClassIndicator);
            }

            // The account code is prefixed with "A" when only fares that match the code are
            // wanted, and with "B" otherwise, e.g. "A" + code.
            if (!string.IsNullOrEmpty(airfareSearch.PrivateFareAccountCode))
            {
                var acAttribute = string.Empty;
                var acaFlag = "B";
                if (airfareSearch.IncludeOnlyFaresWithAccountCodeMatch)
                {
                    acaFlag = "A";
                }

                acAttribute = string.Format("{0}{1}", acaFlag, airfareSearch.PrivateFareAccountCode);
                request.AddNode("ACA").AddNode("AC", acAttribute);
            }

            // AddUltimateFareSearchNode only handles one or two entries; with three or more it
            // adds nothing.
            if (airfareSearch.UltimateFareSearchIndicators.Count > 0)
            {
                AddUltimateFareSearchNode(request, airfareSearch);
            }

            // The last element added, so NFO always closes the request.
            const string nonifyInd = "A";
            request.AddNode("NFO", nonifyInd);
            return request;
        }

        /// <summary>
        /// Creates the fare rules follow up request.
        /// </summary>
        /// <param name="airTariff">The AirTariff object.</param>
        /// <param name="search">The AirfareSearch request.</param>
        /// <returns>The fare rules followup request.</returns>
        internal static XmlNode CreateFareRulesFollowUpRequest(AirTariff airTariff, AirfareSearch search)
        {
            // Rules follow-up for a tariff line: the line number is zero-padded to three digits (7
            // becomes "007"), and every category is asked for with "ALL".
            XmlNode request = GeneralHelper.CreateRootNode("RULEQ");
            const string fareInd = "A";
            request.AddNode("FI", fareInd);

            XmlNode retrievalNode = request.AddNode("CONT").AddNode("RS");
            string lineNumberNode = airTariff.LineNumber.ToString("000");
            retrievalNode.AddNode("R", lineNumberNode);
            const string categories = "ALL";
            retrievalNode.AddNode("RCA").AddNode("RC", categories);

            return request;
        }

        /// <summary>
        /// Creates the fare rules follow up request.
        /// </summary>
        /// <param name="fareRulesRequest">The fare rules request.</param>
        /// <returns>The XmlNode SDK response.</returns>
        internal static XmlNode CreateFareRulesFollowUpRequest(FareRulesRequest fareRulesRequest)
        {
            // Same layout as the tariff overload, but the line number and categories come as text
            // from the caller.
            XmlNode request = GeneralHelper.CreateRootNode("RULEQ");
            const string fareInd = "A";
            request.AddNode("FI", fareInd);

            XmlNode retrievalNode = request.AddNode("CONT").AddNode("RS");
            // PadLeft only lengthens, so "7" becomes "007" while a value of four or more
            // characters is sent unchanged.
            string lineNumberNode = fareRulesRequest.LineNumber.PadLeft(3, '0');
            retrievalNode.AddNode("R", lineNumberNode);
            // With no categories there is no RCA element at all. Otherwise a slash-separated list
            // such as "16/RTG" becomes two RC elements, "16" and "RTG".
            if (!string.IsNullOrEmpty(fareRulesRequest.Categories))
            {
                XmlNode rcaNode = retrievalNode.AddNode("RCA");
                List<string> categoryChars = new List<string>();
                if (fareRulesRequest.Categories.Contains("/"))
                {
                    categoryChars = fareRulesRequest.Categories.Split('/').ToList();
                }
                else
                {
                    categoryChars.Add(fareRulesRequest.Categories);
                }

                foreach (string categoryChar in categoryChars)
                {
                    rcaNode.AddNode("RC", categoryChar);
                }
            }

            return request;
        }

        /// <summary>
        /// Validates the search parameters.
        /// </summary>
        /// <param name="airfareSearch">The AirFareSearch details for the Garrino merchandising Fare Display request.</param>
        internal static void ValidateSearchParametersGarrino(AirfareSearch airfareSearch)
        {
            // The checks run in this order and the first that fails throws an
            // InvalidOperationException. Carriers must not be null, because its Count is read
            // before anything else.
            if (airfareSearch.Carriers.Count > 5)
            {
                throw new InvalidOperationException("A maximum of five carriers are allowed.");
            }

            if (airfareSearch.Origin == null)
            {
                throw new InvalidOperationException("Origin must be set.");
            }

            if (airfareSearch.Destination == null)
            {
                throw new InvalidOperationException("Destination must be set.");
            }

            // Passes as long as at least one of the five fare-kind flags is set.
            if (!airfareSearch.IncludePublishedFares && !airfareSearch.IncludeAirlinePrivateFares && !airfareSearch.IncludeAgencyPrivateFares && !airfareSearch.IncludeNetFaresOnly && !airfareSearch.IncludePrivateFares)
            {
                throw new InvalidOperationException("At least one type of fares (published/private) must be searched.");
            }

            // Estimated tax cannot be asked for together with base fares only.
            if (airfareSearch.IncEstTax && airfareSearch.BaseFaresOnly)
            {
                throw new InvalidOperationException("MODIFIER COMBINATION NOT VALID");
            }

            // A private fare PCC is only required when a private or net fare kind is included and
            // AddPrivateFareModifiers is set.
            if (airfareSearch.IncludeAirlinePrivateFares || airfareSearch.IncludeAgencyPrivateFares || airfareSearch.IncludeNetFaresOnly)
            {
                if (string.IsNullOrEmpty(airfareSearch.PrivateFarePcc) && airfareSearch.AddPrivateFareModifiers)
                {
                    throw new InvalidOperationException("The PCC must be added for private fare searches.");
                }
            }

            // FareBasis and BookingClass cannot both be set. The request builder sends
            // BookingClassCodes, not BookingClass.
            if (!string.IsNullOrEmpty(airfareSearch.FareBasis) && !string.IsNullOrEmpty(airfareSearch.BookingClass))
            {
                throw new InvalidOperationException("Either fare basis or booking class can be set in one request, but not both.");
            }
        }

        /// <summary>
        /// Parses the air fare response.
        /// </summary>
        /// <param name="rootNode">Root node of FD response document.</param>
        /// <returns>AirfareResponse object.</returns>
        internal static AirfareResponse ParseAirFareResponse(XmlNode rootNode)
        {
            // Reads the F header for currency, cities, vendor and date, collects errors, parses
            // each FS tariff, then gathers the DT and AD messages. Header and footer text is only
            // built when AD messages exist.
            AirfareResponse airfareResponse = new AirfareResponse();

            List<AirTariff> tariffs = new List<AirTariff>();
            List<string> infoMessages = new List<string>();
            string dTAInfoMessage = string.Empty;
            List<string> errorAndWarningMessages = new List<string>();
            string isoCurrencyCode = string.Empty;
            bool isMoreFareTariff = false;
            string originCity = string.Empty;
            string destinationCity = string.Empty;
            string validatingVendorCode = string.Empty;
            string departureDate = string.Empty;
            // Reset before the tariffs are parsed, so that only this response's route-based
            // tariffs can suppress the mileage header line.
            HasTariffRoutingData = false;
            // "//F" selects the first F element anywhere in the document, in document order.
            XmlNode fareIndicatorNode = rootNode.SelectSingleNode("//F");
            if (fareIndicatorNode != null)
            {
                string fareIndicator = fareIndicatorNode.InnerText;

                // Fixed layout: 1-char fare indicator, two 5-char areas, 3-letter origin and
                // destination, 7-digit date, two A/B display indicators, 3-char validating vendor,
                // 3-letter ISO currency, and the A/B more indicator.
                var fareIndicNode = new Regex("^(?<FareInd>[\\s\\w]{1})(?<IATAOrignArea>[a-zA-Z0-9]{5})(?<IATADestinationArea>[a-zA-Z0-9]{5})(?<OriginCity>[a-zA-Z]{3})(?<DestinationCity>[a-zA-Z]{3})(?<DepartureDate>[0-9]{7})(?<MoneySaverDispInd>[A|B]{1})(?<JointFareDispInd>[A|B]{1})(?<ValidatingVendorCode>[\\d\\s\\w\\W]{3})(?<ISOCurrencyCode>[a-zA-Z]{3})(?<MoreInd>[A|B]{1})", RegexOptions.IgnoreCase);
                Match fareIndicNodeInfoMatch = fareIndicNode.Match(fareIndicator);
                if (fareIndicNodeInfoMatch.Success)
                {
                    isoCurrencyCode = fareIndicNodeInfoMatch.GetGroupContent("ISOCurrencyCode");
                    string moreInd = fareIndicNodeInfoMatch.GetGroupContent("MoreInd");
                    // "A" means more fares exist, which later puts the "OTHER FARES EXIST" footer
                    // in place.
                    isMoreFareTariff = string.IsNullOrEmpty(moreInd) || moreInd.Equals("A");
                    originCity = fareIndicNodeInfoMatch.GetGroupContent("OriginCity");
                    destinationCity = fareIndicNodeInfoMatch.GetGroupContent("DestinationCity");
                    validatingVendorCode = fareIndicNodeInfoMatch.GetGroupContent("ValidatingVendorCode");
                    // departureDate gets the display form for the header line, while
                    // ResponseDepartureDate keeps the raw 7 digits for CreateUfsHeaderInformation.
                    departureDate = fareIndicNodeInfoMatch.GetGroupContentJulianIntAsDayMonthTwoDigitYear("DepartureDate").ToString(CultureInfo.InvariantCulture);
                    ResponseDepartureDate = fareIndicNodeInfoMatch.GetGroupContent("DepartureDate").ToString(CultureInfo.InvariantCulture);
                    // The display is North American only when both ends are in US or CA, e.g. LAX
                    // to YYZ is true and LON to NYC is false. When F is missing or doesn't match,
                    // the flag keeps the value an earlier call left.
                    IataLocation originLocation = new IataLocation(originCity, LocationType.AirportOrCityAirportPreferred);
                    IataLocation destinationLocation = new IataLocation(destinationCity, LocationType.AirportOrCityAirportPreferred);
                    IsNorthAmericanTariffDisplay = (originLocation.CountryCode.Equals("US") || originLocation.CountryCode.Equals("CA"))
                                                   && (destinationLocation.CountryCode.Equals("US") || destinationLocation.CountryCode.Equals("CA"));
                }
            }

            // Errors are collected whether or not tariffs are present, and both are returned.
            errorAndWarningMessages = CheckAndReturnErrors(rootNode);
            airfareResponse.ErrorAndWarningMessages = errorAndWarningMessages.AsReadOnly();
            // Cleared so that the first tariff line of this response starts a new cities heading.
            PreviousCitiesPair = string.Empty;
            // Each FA/FS element is passed to ParseSingleTariff, which adds nothing for an element
            // whose F record is empty or doesn't match its layout.
            XmlNodeList tariffInfoNodeList = rootNode.SelectNodes("//FA/FS");
            if (tariffInfoNodeList != null && tariffInfoNodeList.Count > 0)
            {
                foreach (XmlNode tariffInfoNode in tariffInfoNodeList)
                {
                    // Parse out the fare tariff data for searched itinerary:
                    ParseSingleTariff(tariffInfoNode, tariffs);
                }
            }

            airfareResponse.Tariffs = tariffs.AsReadOnly();
            XmlNodeList messageNodeList = rootNode.SelectNodes("//ADA/AD");
            // The DT text, when present, becomes the first info message, ahead of the AD messages.
            dTAInfoMessage = rootNode.ToString("//DTA/DT");
            if (!string.IsNullOrEmpty(dTAInfoMessage))
            {
                infoMessages.Add(dTAInfoMessage);
            }

            // Without AD messages, ParseAirFareInfoMessages is not called and the response gets no
            // header or footer messages.
            if (messageNodeList != null && messageNodeList.Count > 0)
            {
                foreach (XmlNode messageNode in messageNodeList)
                {
                    if (!string.IsNullOrEmpty(messageNode.InnerText))
                    {
                        infoMessages.Add(messageNode.InnerText);
                    }
                }

                ParseAirFareInfoMessages(messageNodeList, airfareResponse, rootNode, isoCurrencyCode, isMoreFareTariff, originCity, destinationCity, validatingVendorCode, departureDate);
            }

            airfareResponse.InfoMessages = infoMessages.AsReadOnly();
            return airfareResponse;
        }

        /// <summary>
        /// Parses the air fare rules response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="categories">Rule Categories.</param>
        /// <returns>List of LIST STRING.</returns>
        internal static List<string> ParseAirFareRulesResponse(XmlNode response, string categories)
        {
            // Any error or warning text stops parsing, and those messages are returned in place of
            // rule lines.
            List<string> fareRulesList = new List<string>();
            List<string> errorAndWarningMessages = new List<string>();
            errorAndWarningMessages = CheckAndReturnErrors(response);
            if (errorAndWarningMessages.Count > 0)
            {
                // Return any error messages found now:
                return errorAndWarningMessages;
            }

            // we have no errors so find all the node containing CAT;
            XmlNodeList ruleCategoryNodes = response.SelectNodes("//*[starts-with(name(), 'CAT')]");
            // Matches elements such as CAT16. For each one, the text after "CAT" and ". " is
            // placed before its first TX line, e.g. "16. " + text, and the remaining TX lines are
            // added unchanged.
            foreach (XmlNode ruleCategoryNode in ruleCategoryNodes)
            {
                XmlNodeList childNodes = ruleCategoryNode.SelectNodes("TX");
                int childNodeIndex = 0;
                foreach (XmlNode childNode in childNodes)
                {
                    // Need to prepend the category number and title in front of the what is being returned in the category node to make the display as identical as possible to the rs display:
                    if (childNodeIndex == 0)
                    {
                        fareRulesList.Add(ruleCategoryNode.Name.Substring(3) + ". " + childNode.InnerText);
                    }
                    else
                    {
                        fareRulesList.Add(childNode.InnerText);
                    }

                    childNodeIndex++;
                }
            }

            // Find routing section:
            if (!IsNorthAmericanTariffDisplay)
            {
                XmlNode routingNode = response.SelectSingleNode("//RTA/RS");
                if (routingNode != null)
                {
                    if (categories.Contains("ALL") || categories.Contains("RTG"))
                    {
                        ParseRoutingRulesResponse(routingNode, fareRulesList);
                    }
                }
            }

            return fareRulesList;
        }

        /// <summary>
        /// Parses the routing rules response.
        /// </summary>
        /// <param name="routingNode">Routing node of returned.</param>
        /// <param name="fareRulesList">Fare rules list object.</param>
        internal static void ParseRoutingRulesResponse(XmlNode routingNode, List<string> fareRulesList)
        {
            // The first character of the RI text is dropped, e.g. "A012" becomes "012".
            string routingIndicator = routingNode.ToString("RI");
            if (!string.IsNullOrEmpty(routingIndicator))
            {
                routingIndicator = routingIndicator.Substring(1);
            }

            fareRulesList.Add(RulesRoutingCategory);
            string outPutLine;
            // An XPath that starts with "//" searches the whole document, not only routingNode.
            XmlNodeList routingNodeList = routingNode.SelectNodes("//RRA/RR");
            if (routingNodeList != null && routingNodeList.Count > 0)
            {
                foreach (XmlNode textNode in routingNodeList)
                {
                    // 4 spaces, the indicator right-aligned in 4, 1 space, then the text
                    // left-aligned in 58. With an indicator of up to four characters, the text
                    // starts at column 9.
                    outPutLine = string.Format("{0,4}{1,4}{2,1}{3,-58}", string.Empty, routingIndicator, string.Empty, textNode.InnerText);
                    fareRulesList.Add(outPutLine);
                }
            }

            string routingText = routingNode.ToString("R");
            if (!string.IsNullOrEmpty(routingText))
            {
                // The lookbehind splits after each '*' and keeps it at the end of the piece, e.g.
                // "A-B*C-D" becomes "A-B*" and "C-D".
                const string splitRegex = @"(?<=[*])";
                string[] lines = Regex.Split(routingText, splitRegex);
                int routingItemIndex = 0;
                foreach (string text in lines)
                {
                    // ParseLongRoutingLine also advances routingItemIndex by ref for each chunk it
                    // outputs.
                    if (text.Length > RoutingLineLengthMax)
                    {
                        // This means the line has two "-" separated text which is too long to fit into a single line.
                        // On the reservation system, this will be split so that the "-" is the last character of the first
                        // line, and the remaining text returned in the RR element will show as the second line of text.
                        ParseLongRoutingLine(text, fareRulesList, routingIndicator, ref routingItemIndex);
                    }
                    else
                    {
                        outPutLine = string.Empty;
                        // Only the very first piece carries the indicator column. Later pieces are
                        // indented 9 spaces so their text lines up under it.
                        if (routingItemIndex == 0)
                        {
                            outPutLine = string.Format("{0,4}{1,4}{2,1}{3,-52}", string.Empty, routingIndicator, string.Empty, text);
                        }
                        else
                        {
                            outPutLine = string.Format("{0,9}{1,-52}", string.Empty, text);
                        }

                        fareRulesList.Add(outPutLine);
                    }

                    // Runs after a long-line split too, so the index counts output lines, not just
                    // pieces.
                    routingItemIndex++;
                }
            }
        }

        /// <summary>
        /// Parses the long routing line so that when displayed will be padded correctly spaced and shown over multiple lines.
        /// </summary>
        /// <param name="line">Line of data returned in the RR section of the response.</param>
        /// <param name="fareRulesList">Fare rules list object.</param>
        /// <param name="routingIndicator">Routing indicator as listed in RI section of the response.</param>
        /// <param name="routingItemIndex">Routing line index number.</param>
        internal static void ParseLongRoutingLine(string line, List<string> fareRulesList, string routingIndicator, ref int routingItemIndex)
        {
            // The first cut looks for a delimiter from index 42 on, and later cuts from 33. The
            // value is a public static, so other code can see it after the call.
            LineDelimeterLookIndex = 42;

            // Need to look for typical line delimeters (either "-" or "/" within the last six chars.):
            char[] delimeters = { '-', '/' };

            // First line of routing requires new columns (routing indicator, routing,...) so all lines need to
            // be prepended with blank text up to where the first line that wraps will begin:
            string outPutLine;
            string breakline = line;
            do
            {
                // Finds the first '-' or '/' at or after the look index, and the chunk includes
                // that delimiter. For example, a '-' at index 44 gives a 45-character chunk, and
                // the rest resumes at index 45.
                int delimeterPos = breakline.IndexOfAny(delimeters, LineDelimeterLookIndex);

                // If this occurs, means we have hit the maximum line length and should just display the text after the index:
                if (delimeterPos != -1)
                {
                    outPutLine = breakline.Substring(0, delimeterPos + 1);

                    // The chunk gets the indicator columns only if no routing line has been output
                    // yet. Otherwise it is indented 9 when it contains "FROM-TO" and 18 when it
                    // doesn't.
                    if (routingItemIndex == 0)
                    {
                        // This is the first line, create additional columns to the left:
                        outPutLine = string.Format("{0,4}{1,4}{2,1}{3,-52}", string.Empty, routingIndicator, string.Empty, outPutLine);
                    }
                    else
                    {
                        outPutLine = string.Format(outPutLine.Contains(RulesRoutingFromToTitle) ? "{0,9}{1,-52}" : "{0,18}{1,-52}", string.Empty, outPutLine);
                    }

                    fareRulesList.Add(outPutLine);
                    breakline = breakline.Substring(delimeterPos + 1);
                }
                else
                {
                    // With no delimiter, a fixed-width cut is made. The lengths are always long
                    // enough: the first pass only runs on text over 46 characters (look index 42),
                    // and later passes only run on remainders over 37 (look index 33).
                    outPutLine = breakline.Substring(0, LineDelimeterLookIndex);
                    outPutLine = string.Format(outPutLine.Contains(RulesRoutingFromToTitle) ? "{0,9}{1,-52}" : "{0,18}{1,-52}", string.Empty, outPutLine);
                    fareRulesList.Add(outPutLine);
                    breakline = breakline.Substring(LineDelimeterLookIndex + 1);
                }

                routingItemIndex++;
                LineDelimeterLookIndex = 33;
            }
            while (breakline.Length > RoutingLineNoFromToTitleLengthMax);

            // Insert any remaining string chars at the end of the line:
            outPutLine = string.Format("{0,18}{1,-52}", string.Empty, breakline);
            fareRulesList.Add(outPutLine);
        }

        /// <summary>
        /// Parses the air fare information messages.
        /// </summary>
        /// <param name="infoMessageNodeList">The info message node list.</param>
        /// <param name="airfareResponse">The airfare response.</param>
        /// <param name="rootNode">Root node of response document.</param>
        /// <param name="currency">Currency returned with fares.</param>
        /// <param name="isMoreFareTariffIndicator">The is more fare tariff indicator.</param>
        /// <param name="originCity">The origin city.</param>
        /// <param name="destinationCity">The destination city.</param>
        /// <param name="validatingVendorCode">The validating vendor code.</param>
        /// <param name="departureDate">The departure date.</param>
        internal static void ParseAirFareInfoMessages(XmlNodeList infoMessageNodeList, AirfareResponse airfareResponse, XmlNode rootNode, string currency, bool isMoreFareTariffIndicator, string originCity, string destinationCity, string validatingVendorCode, string departureDate)
        {
            // Header messages are added in this order: mileage line, route and vendor line, edits
            // line, AD messages, then two column-heading lines. The footer always has exactly one
            // entry, which may be an empty string.
            List<string> headerInfoMessages = new List<string>();
            List<string> fareInfoMessages = new List<string>();

            // "CUR" is replaced by the response currency. If the currency is empty, the
            // placeholder is removed and the line gets shorter.
            string northAmericanTableInfo = "        CUR      FARE         MIN/   XL  TVL DATES    TKT DATES";
            northAmericanTableInfo = northAmericanTableInfo.Replace("CUR", currency);

            string nonNorthAmericanTableInfo = "          CUR     BASIS             MAX";
            nonNorthAmericanTableInfo = nonNorthAmericanTableInfo.Replace("CUR", currency);
            string moreFareInfoMessage = isMoreFareTariffIndicator ? "OTHER FARES EXIST, DO MORE SPECIFIC 4F" : string.Empty;

            // Must come after the tariffs are parsed, because a route-based tariff sets
            // HasTariffRoutingData and that suppresses this line.
            CreateMileageHeaderLine(headerInfoMessages, rootNode);

            // build table header
            string headerLine = string.Empty;
            // No header line is built without a validating vendor code. Otherwise it starts with
            // the two city codes, e.g. "LONNYC".
            if (!string.IsNullOrEmpty(validatingVendorCode))
            {
                headerLine = originCity + destinationCity;
                // For "$$", the line reads e.g. "LONNYC FARES FOR TRVL " followed by the departure
                // date.
                if (validatingVendorCode.Equals("$$"))
                {
                    headerLine += string.Format("{0}{1}", " FARES FOR TRVL ", departureDate);
                }
                else
                {
                    // in case of UFS response v is different
                    if (UfsCurrentDate != DateTime.MinValue && !string.IsNullOrEmpty(UfsRequestFareType))
                    {
                        DateTime info = UfsCurrentDate;
                        departureDate = info.ToString("ddMMMyy", CultureInfo.InvariantCulture).ToUpper();
                    }

                    // Appends "-", the vendor, the date right-aligned in 8, "$$" right-aligned in
                    // 3, and one space.
                    headerLine += string.Format("{0}{1}{2,8}{3,3}{4,1}", "-", validatingVendorCode, departureDate, "$$", string.Empty);
                    // Vendor codes wrap with these counters. The first line already counts two
                    // items, so it holds 14 three-character codes. Every later line starts with 18
                    // spaces and holds 15.
                    int itemsInLine = 2;
                    int lineIndex = 1;

                    XmlNodeList vendorNodeList = rootNode.SelectNodes("//VA/V");
                    if (vendorNodeList != null)
                    {
                        foreach (XmlNode vendorNode in vendorNodeList)
                        {
                            if (lineIndex > 1 && itemsInLine == 1)
                            {
                                headerLine += string.Format("{0,18}", string.Empty);
                            }

                            headerLine += string.Format("{0,3}", vendorNode.InnerText);
                            if (itemsInLine == 15)
                            {
                                lineIndex++;
                                headerLine += Environment.NewLine;
                                itemsInLine = 0;
                            }

                            itemsInLine++;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(headerLine))
            {
                headerInfoMessages.Add(headerLine);
            }

            // Reads the static values from the request build and this response, and sets
            // UfsEditsLeaveReturnHeaderInfo.
            CreateUfsHeaderInformation(ResponseDepartureDate, UfsRequestReturnJulianDate, UfsRequestFareType);
            if (!string.IsNullOrEmpty(UfsEditsLeaveReturnHeaderInfo))
            {
                headerInfoMessages.Add(UfsEditsLeaveReturnHeaderInfo);
            }

            // Using response messages to build up datatable of header/footer placement:
            foreach (XmlNode messageNode in infoMessageNodeList)
            {
                string messageNodeText = messageNode.InnerText;
                if (!string.IsNullOrEmpty(messageNodeText))
                {
                    headerInfoMessages.Add(messageNodeText);
                }
            }

            // The column headings follow the layout of the tariffs: North American rows show
            // travel and ticket dates, while other rows show seasons and global indicators.
            if (IsNorthAmericanTariffDisplay)
            {
                headerInfoMessages.Add(northAmericanTableInfo);
                headerInfoMessages.Add("    CX  FARE     BASIS     AP   MAX  FE  FIRST/LAST   FIRST/LAST");
            }
            else
            {
                headerInfoMessages.Add("     CX   FARE    FARE     C  AP  MIN/   SEASONS......  MR GI");
                headerInfoMessages.Add(nonNorthAmericanTableInfo);
            }

            // Added even when it is empty, so the footer list always has one element.
            fareInfoMessages.Add(moreFareInfoMessage);
            airfareResponse.HeaderInfoMessages = headerInfoMessages.AsReadOnly();
            airfareResponse.FooterInfoMessages = fareInfoMessages.AsReadOnly();
        }

        /// <summary>
        /// Adds the passenger type code node.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="airfareSearch">The AirFareSearch information.</param>
        private static void AddPassengerTypeCodeNode(XmlNode request, AirfareSearch airfareSearch)
        {
            // One PT element per code, kept in order and sent without padding.
            XmlNode ptaNode = request.AddNode("PTA");
            foreach (string passengerType in airfareSearch.PassengerTypeCodes)
            {
                ptaNode.AddNode("PT", passengerType);
            }
        }

        /// <summary>
        /// Adds the ultimate fare search node.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="airfareSearch">The AirFareSearch information.</param>
        private static void AddUltimateFareSearchNode(XmlNode request, AirfareSearch airfareSearch)
        {
            // One entry: a single U made of the type description plus the julian date. Its
            // description becomes the fare type, and its date is stored as the return date only
            // when the type is Return.
            if (airfareSearch.UltimateFareSearchIndicators.Count == 1)
            {
                UltimateFareSearchInformation ultimateFareSearchInformation = airfareSearch.UltimateFareSearchIndicators[0];
                request.AddNode("UA").AddNode("U", ultimateFareSearchInformation.UfsType.ToDescription() + ultimateFareSearchInformation.UfsJulianDate);
                UfsRequestFareType = ultimateFareSearchInformation.TypeDescription;
                if (ultimateFareSearchInformation.UfsType == FareDisplayEditType.Return)
                {
                    UfsRequestReturnJulianDate = ultimateFareSearchInformation.UfsJulianDate;
                }
            }
            else if (airfareSearch.UltimateFareSearchIndicators.Count == 2)
            {
                UltimateFareSearchInformation ultimateFareSearchInformationFirstEntry = airfareSearch.UltimateFareSearchIndicators[0];
                UltimateFareSearchInformation ultimateFareSearchInformationSecondEntry = airfareSearch.UltimateFareSearchIndicators[1];
                request.AddNode("UA").AddNode("U", ultimateFareSearchInformationFirstEntry.UfsType.ToDescription() + ultimateFareSearchInformationFirstEntry.UfsJulianDate);
                request.AddNode("UA").AddNode("U", ultimateFareSearchInformationSecondEntry.UfsType.ToDescription() + ultimateFareSearchInformationSecondEntry.UfsJulianDate);
                UfsRequestFareType = ultimateFareSearchInformationFirstEntry.TypeDescription;
                UfsRequestReturnJulianDate = ultimateFareSearchInformationSecondEntry.UfsJulianDate;
            }
        }

        /// <summary>
        /// Parses the single tariff.
        /// </summary>
        /// <param name="tariffNode">The tariff node.</param>
        /// <param name="tariffs">The tariffs.</param>
        private static void ParseSingleTariff(XmlNode tariffNode, List<AirTariff> tariffs)
        {
            // Turns one FS element into an AirTariff and adds it to the list, or returns without
            // adding anything when the F record is missing or doesn't match.
            AirTariff airTariff = new AirTariff();
            string tariffSearchIndicator = tariffNode.ToString("F");

            if (string.IsNullOrEmpty(tariffSearchIndicator))
            {
                return;
            }

            // Fixed layout: 3-digit line number, 3-char vendor, A/B blackout, 1-char
            // one-way/round-trip, A/B/C new fare, four 7-digit dates (travel from/to, ticket
            // from/to), 3-char passenger code, A–E structure, A/B/C penalty, 7-digit completion
            // date, 2-char global direction, 4-char rule, 4-char routing/mileage, and A/B
            // converted flag.
            var rgx = new Regex("^(?<LineNumber>[\\d]{3})(?<VendorCode>[\\d\\s\\w]{3})(?<BlackoutInd>[A|B]{1})(?<OnewayRoundTripInd>[\\s\\w]{1})(?<NewFareInd>[A|B|C]{1})(?<EffectiveTravelDate>[0-9]{7})(?<DiscontinueTravelDate>[0-9]{7})(?<FirstTicketingDate>[0-9]{7})(?<LastTicketingDate>[0-9]{7})(?<PassengerCode>[a-zA-Z0-9]{3})(?<FareStructureInd>[A|B|C|D|E]{1})(?<PenaltyInd>[A|B|C]{1})(?<TravelCompletionDate>[0-9]{7})(?<GlobalDirection>[\\s\\w]{2})(?<RuleNumber>[\\s\\d\\w]{4})(?<RoutingMileageInfo>[\\s\\d\\w]{4})(?<ConvertedFareIndicator>[A|B]{1})", RegexOptions.IgnoreCase);
            Match rgxMatch = rgx.Match(tariffSearchIndicator);
            if (rgxMatch.Success)
            {
                airTariff.NorthAmericanTariffDisplay = IsNorthAmericanTariffDisplay;
                airTariff.LineNumber = rgxMatch.GetGroupContentAsInt("LineNumber");

                // if we have a tarff line then mark this as fare rules data avaialble:
                airTariff.RuleDataAvailable = true;

                string cities = tariffNode.ToString("MRA");
                if (airTariff.LineNumber == 1)
                {
                    PreviousCitiesPair = cities;
                    airTariff.CitiesHeading = cities;
                }

                if (!PreviousCitiesPair.Equals(cities))
                {
                    airTariff.CitiesHeading = cities;
                    PreviousCitiesPair = cities;
                }

                airTariff.PrivateFare = tariffNode.ToBool("PF", "A");
                airTariff.Carrier = new AirVendor(rgxMatch.GetGroupContent("VendorCode"));
                string fareAmountText = tariffNode.ToString("AMT");
                airTariff.FareAmountGarrino = fareAmountText;
                // Counts the digits after the last '.', e.g. "123.45" gives 2 and "120" gives 0.
                airTariff.FareAmountDecimalPlaces = fareAmountText.LastIndexOf('.') > -1 ? (fareAmountText.Length - fareAmountText.LastIndexOf('.')) - 1 : 0;

                string onewayRoundTripInd = rgxMatch.GetGroupContent("OnewayRoundTripInd");
                // Empty or "B" means round trip ("R"), "C" means one-way ("O"), and any other
                // value shows as a space.
                bool roundtripFare = string.IsNullOrEmpty(onewayRoundTripInd) || onewayRoundTripInd.Equals("B");
                airTariff.RoundtripFare = roundtripFare;
                airTariff.OnewayOrRoundtripFare = (string.IsNullOrEmpty(onewayRoundTripInd) || onewayRoundTripInd.Equals("B")) ? "R" : onewayRoundTripInd == "C" ? "O" : " ";

                // The fare basis code can have a suffix with a forward slash followed by A/B to show an
                // outbound or inbound portion fare basis - these suffixes will need to be removed to do tariff rules:
                string fareBasisValue = tariffNode.ToString("FBC").Trim();
                if (fareBasisValue.Contains('/'))
                {
                    fareBasisValue = fareBasisValue.Substring(0, fareBasisValue.IndexOf('/'));
                }

                airTariff.FareBasis = fareBasisValue;
                // Only the first CLS under CLSA is read, and it is trimmed.
                string bookingClass = tariffNode.ToString("CLSA/CLS");
                if (!string.IsNullOrEmpty(bookingClass))
                {
                    airTariff.BookingClass = bookingClass.Trim();
                }

                string minimumStay = tariffNode.ToString("MIN");
                string maximumStay = tariffNode.ToString("MAX");
                // Empty MIN or MAX text shows as "- ". See ParseMinMaxDateData for the other
                // forms.
                airTariff.MinimumStayRule = ParseMinMaxDateData(minimumStay);
                airTariff.MaximumStayRule = ParseMinMaxDateData(maximumStay);
                AirTariffMoveRightData moveRightData = new AirTariffMoveRightData();

                string advancedPurchase = tariffNode.ToString("AP");
                airTariff.AdvancePurchaseRule = ParseAdvancedPurchaseData(advancedPurchase);
                string penaltyInfo = rgxMatch.GetGroupContent("PenaltyInd");

                // North American rows map the penalty letter to a two-character code and show
                // travel dates with a year and ticket dates without one.
                if (IsNorthAmericanTariffDisplay)
                {
                    // hardcoded penalty refundable codes
                    if (penaltyInfo.Equals("A"))
                    {
                        airTariff.PenaltyInformation = "NR";
                    }
                    else if (penaltyInfo.Equals("B"))
                    {
                        airTariff.PenaltyInformation = "--";
                    }
                    else if (penaltyInfo.Equals("C"))
                    {
                        airTariff.PenaltyInformation = "++";
                    }

                    airTariff.FirstTravelDateText = rgxMatch.GetGroupContentJulianIntAsDayMonthSingleYear("EffectiveTravelDate");
                    airTariff.LastTravelDateText = rgxMatch.GetGroupContentJulianIntAsDayMonthSingleYear("DiscontinueTravelDate");
                    airTariff.FirstTicketDateText = rgxMatch.GetGroupContentJulianIntAsDayMonth("FirstTicketingDate");
                    airTariff.LastTicketDateText = rgxMatch.GetGroupContentJulianIntAsDayMonth("LastTicketingDate");
                }
                else
                {
                    // Parse out the seasonal date information:
                    string seasonsInfo = tariffNode.ToString("MRS");
                    // Layout: status letter, variation flag, then two ranges, each with a 1-char
                    // indicator and 5-char start and end dates. Only the first range is used, and
                    // it is added as "start-end".
                    var seasonsInfoRegex = new Regex("^(?<SeasonalStatus>[a-zA-Z]{1})(?<VariationTravelDateExist>[a-zA-Z]{1})(?<SeasonalRange1Ind>[\\s\\w]{1})(?<SeasonalRange1StartDate>[\\w\\s\\d]{5})(?<SeasonalRange1EndDate>[\\w\\s\\d]{5})(?<SeasonalRange2Ind>[\\w\\s]{1})(?<SeasonalRange2StartDate>[\\w\\s\\d]{5})(?<SeasonalRange2EndDate>[\\w\\s\\d]{5})", RegexOptions.IgnoreCase);
                    Match seasonInfoMatch = seasonsInfoRegex.Match(seasonsInfo);
                    if (seasonInfoMatch.Success)
                    {
                        string startDate = seasonInfoMatch.GetGroupContent("SeasonalRange1StartDate");
                        if (!string.IsNullOrEmpty(startDate))
                        {
                            string endDate = seasonInfoMatch.GetGroupContent("SeasonalRange1EndDate");
                            StringBuilder season = new StringBuilder();
                            season.Append(startDate);
                            season.Append("-");
                            season.Append(endDate);
                            airTariff.SeasonsRules.Add(season.ToString());
                        }
                    }

                    // Parse out the routing/mileage based before setting the default fare indicator:
                    string routingMilageResponse = rgxMatch.GetGroupContent("RoutingMileageInfo");
                    // A value containing "MPM" marks a mileage fare and disables the move-right
                    // mileage link. Any other non-empty value marks a route fare and sets the
                    // static HasTariffRoutingData, which suppresses the mileage header.
                    if (!string.IsNullOrEmpty(routingMilageResponse))
                    {
                        if (routingMilageResponse.Contains("MPM"))
                        {
                            airTariff.MileageBasedFare = true;
                            moveRightData.IsMileageLinkDisabled = true;
                        }
                        else
                        {
                            airTariff.RouteBasedFare = true;
                            HasTariffRoutingData = true;
                        }
                    }

                    // Parse out the global indicators:
                    string globalIndicator = rgxMatch.GetGroupContent("GlobalDirection");
                    if (!string.IsNullOrEmpty(globalIndicator))
                    {
                        airTariff.GlobalIndicator = EnumHelper.ConvertToGlobalIndicator(globalIndicator);
                    }
                }

                // Set for every tariff that parses.
                airTariff.Is1JEnabled = true;

                // Parse out the available Fare Indicators to determine move right icon display and utilize these for the FareIndicator property:
                string fareIndicatorData = ParseFareIndicators(tariffNode, rgxMatch.GetGroupContent("BlackoutInd"), moveRightData);
                airTariff.FareIndicator = fareIndicatorData;

                // All Fare Indicators are parsed and move right data is available:
                moveRightData.PrivateFare = airTariff.PrivateFare;
                moveRightData.TravelCompletionDate = rgxMatch.GetGroupContentJulianIntAsDayMonthSingleYear("TravelCompletionDate");
                string surcharge = tariffNode.ToString("Q");

                // remove the space between q and surcharge
                moveRightData.SurchargeIndicator = !string.IsNullOrEmpty(surcharge) ? surcharge.Trim() : surcharge;

                moveRightData.PenaltyChangeIndicator = penaltyInfo;
                moveRightData.RuleTariffNumber = rgxMatch.GetGroupContent("RuleNumber");
                moveRightData.FareConvertedToSingleCurrency = rgxMatch.GetGroupContent("ConvertedFareIndicator");
                moveRightData.FareStatusStructure = rgxMatch.GetGroupContent("FareStructureInd");

                // The secure-rate fields are only read when a NETA element has text.
                if (!string.IsNullOrEmpty(tariffNode.ToString("NETA")))
                {
                    moveRightData.IsSecureRateDataAvailable = true;
                    moveRightData.SaleRange = tariffNode.ToString("NETA/NET/AMT");
                    moveRightData.PublishedFbc = tariffNode.ToString("NETA/NET/PUB");
                    moveRightData.Net = tariffNode.ToString("NETA/NET/NFA");
                    moveRightData.UpRdSlTkVwData = tariffNode.ToString("NETA/NET/SEC");
                }
                else
                {
                    moveRightData.IsSecureRateDataAvailable = false;
                }

                string passengerCode = rgxMatch.GetGroupContent("PassengerCode");
                // The passenger code is only kept when it differs from the adult code, so adult
                // fares leave SpecificPassengerTypeCode unset.
                if (!passengerCode.Equals(PassengerTypeConverter.ToCode(PassengerType.Adult)))
                {
                    airTariff.SpecificPassengerTypeCode = passengerCode;
                }

                moveRightData.MoveRightToolTip = Resources.Click_To_View_Move_Right_Info;
                airTariff.TariffMoveRightData = moveRightData;
                string accountCode = tariffNode.ToString("ACA/AC");
                if (!string.IsNullOrEmpty(accountCode))
                {
                    airTariff.PrivateFareAccountCode = accountCode;
                }

                // Add tariff to List:
                tariffs.Add(airTariff);
            }
        }

        /// <summary>
        /// Checks the and return errors.
        /// </summary>
        /// <param name="rootNode">Root node of document response.</param>
        /// <returns>List of STRING.</returns>
        private static List<string> CheckAndReturnErrors(XmlNode rootNode)
        {
            // Collects messages from two places: the ERR/RC text, and the root's own text when the
            // root element's name starts with "DIR_ERROR". Both can add a message.
            List<string> errorAndWarningMessages = new List<string>();
            string errorMessage = rootNode.ToString("//ERR/RC");
            if (errorMessage != null)
            {
                // The text between the first and second "*****" is kept, e.g. "X*****TEXT*****"
                // gives "TEXT".
                if (errorMessage.Contains("*****"))
                {
                    string[] rcArray = { "*****" };
                    string[] errorMessageArray = errorMessage.Split(rcArray, StringSplitOptions.None);
                    errorAndWarningMessages.Add(errorMessageArray[1].Trim());
                }
                else if (errorMessage.Contains('*'))
                {
                    string[] rcArray = errorMessage.Split('*');
                    errorAndWarningMessages.Add(rcArray[1].Trim());
                }
                else if (errorMessage.Contains("LQB") && errorMessage.Contains("CK "))
                {
                    int ckIndex = errorMessage.IndexOf("CK ", StringComparison.Ordinal);
                    errorAndWarningMessages.Add(errorMessage.Substring(ckIndex, errorMessage.Length - ckIndex));
                }
                else
                {
                    errorAndWarningMessages.Add(errorMessage);
                }
            }

            // The first separator present decides the branch, in this order: backslash, colon,
            // pipe, star. Each branch keeps the piece after the first separator.
            if (rootNode.Name.StartsWith("DIR_ERROR"))
            {
                string errorNodeMessage = rootNode.InnerText;
                if (errorNodeMessage.Contains('\\'))
                {
                    string[] errorMessageArray = errorNodeMessage.Split('\\');
                    errorAndWarningMessages.Add(errorMessageArray[1].Trim());
                }
                else if (errorNodeMessage.Contains(':'))
                {
                    // The colon form expects at least two colons and joins pieces 1 and 2 with no
                    // separator, e.g. "A:B:C" gives "BC".
                    string[] errorMessageArray = errorNodeMessage.Split(':');
                    errorAndWarningMessages.Add(errorMessageArray[1] + errorMessageArray[2]);
                }
                else if (errorNodeMessage.Contains('|'))
                {
                    string[] errorMessageArray = errorNodeMessage.Split('|');
                    errorAndWarningMessages.Add(errorMessageArray[1].Trim());
                }
                else if (errorNodeMessage.Contains('*'))
                {
                    string[] errorMessageArray = errorNodeMessage.Split('*');
                    errorAndWarningMessages.Add(errorMessageArray[1].Trim());
                }
                else
                {
                    errorAndWarningMessages.Add(errorNodeMessage);
                }
            }

            return errorAndWarningMessages;
        }

        /// <summary>
        /// Parses the fare indicators.
        /// </summary>
        /// <param name="tariffNode">The tariff node.</param>
        /// <param name="blackoutInd">The blackout ind.</param>
        /// <param name="moveRightData">The move right data.</param>
        /// <returns>Automation fare tariff notes.</returns>
        private static string ParseFareIndicators(XmlNode tariffNode, string blackoutInd, AirTariffMoveRightData moveRightData)
        {
            // Symbols are appended in a fixed order (E, #, $, -, *), and more than two collapse to
            // "R". For example, an e-ticket private fare gives "E-", and adding
            // restrict-auto-price gives "R". The move-right flags still record each one.
            string fareIndicatorId = string.Empty;

            const string blackoutDatesInd = "#";
            const string accountCodeInd = "$";
            const string restrictInd = "*";
            const string privateFareInd = "-";
            const string eTicketInd = "E";
            const string multipleIndicatorsInd = "R";

            // Add ticket indicator:
            if (tariffNode.ToBool("ET", "A"))
            {
                fareIndicatorId += eTicketInd;

                moveRightData.ETicket = true;
            }

            // Add blackout indicator:
            if (!string.IsNullOrEmpty(blackoutInd) && blackoutInd.Equals("A"))
            {
                fareIndicatorId += blackoutDatesInd;
                moveRightData.BlackoutDates = true;
            }

            // Add account code indicator:
            if (tariffNode.ToBool("ACC", "A"))
            {
                fareIndicatorId += accountCodeInd;
                moveRightData.AccountCodeInd = true;
            }

            // Add private fare indicator:
            if (tariffNode.ToBool("PF", "A"))
            {
                fareIndicatorId += privateFareInd;
                moveRightData.PrivateFare = true;
            }

            // Add restrict auto price indicator:
            if (tariffNode.ToBool("RA", "A"))
            {
                fareIndicatorId += restrictInd;
                moveRightData.RestrictAutoPrice = true;
            }

            if (fareIndicatorId.Length > 2)
            {
                fareIndicatorId = multipleIndicatorsInd;
            }

            return fareIndicatorId;
        }

        /// <summary>
        /// Parses the advanced purchase data.
        /// </summary>
        /// <param name="advancedPurchase">The advanced purchase response.</param>
        /// <returns>Advanced Purchase interval time infomation.</returns>
        private static string ParseAdvancedPurchaseData(string advancedPurchase)
        {
            // Empty input gives an empty string.
            var advancedPurchaseRule = string.Empty;
            if (string.IsNullOrEmpty(advancedPurchase))
            {
                return advancedPurchaseRule;
            }

            int daysAdvanceBooking = 0;
            // Months count as 30 days each and days count as themselves; other period types give
            // no number. For example, a 2-month period gives "60", a 14-day period gives "14", and
            // the complex-rule flag "A" appends "+", as in "60+".
            var timeIntervalData = ParseIntervalPeriodData(advancedPurchase);
            if (timeIntervalData.PeriodType == IntervalPeriodType.Month)
            {
                daysAdvanceBooking = 30 * timeIntervalData.IntervalNumber;
            }
            else if (timeIntervalData.PeriodType == IntervalPeriodType.Day)
            {
                daysAdvanceBooking = timeIntervalData.IntervalNumber;
            }

            if (daysAdvanceBooking > 0)
            {
                advancedPurchaseRule = daysAdvanceBooking.ToString();
            }

            if (!string.IsNullOrEmpty(timeIntervalData.ComplicatedRuleIndicator) && timeIntervalData.ComplicatedRuleIndicator.Equals("A"))
            {
                advancedPurchaseRule += "+";
            }

            return advancedPurchaseRule;
        }

        /// <summary>
        /// Parses the min max date data.
        /// </summary>
        /// <param name="minMaxresponse">The min maxresponse.</param>
        /// <returns>Minimum Stay Text.</returns>
        private static string ParseMinMaxDateData(string minMaxresponse)
        {
            // Gives "- " when the input is empty or the number is zero without the "A" flag, and
            // "V" when it is zero with "A".
            string dateRule = "- ";

            if (string.IsNullOrEmpty(minMaxresponse))
            {
                return dateRule;
            }

            var timeIntervalData = ParseIntervalPeriodData(minMaxresponse);

            // Parse out the result from the interval type:
            int intervalNumber = timeIntervalData.IntervalNumber;
            // Months get an "M", e.g. 3 gives "3M". Days and minutes show as the bare number.
            if (intervalNumber > 0)
            {
                dateRule = intervalNumber.ToString();
                if (timeIntervalData.PeriodType == IntervalPeriodType.Month)
                {
                    dateRule += "M";
                }
                else if (timeIntervalData.PeriodType == IntervalPeriodType.DayOfWeek)
                {
                    // Day-of-week values are read as 1 = Sunday, shown as two letters, e.g. 1
                    // gives "SU" and 2 gives "MO".
                    DayOfWeek dayOfWeek;
                    Enum.TryParse((intervalNumber - 1).ToString(), out dayOfWeek);
                    dateRule = dayOfWeek.ToString().ToUpper().Substring(0, 2);
                }
            }
            else if (intervalNumber == 0 && !string.IsNullOrEmpty(timeIntervalData.ComplicatedRuleIndicator) && timeIntervalData.ComplicatedRuleIndicator.Equals("A"))
            {
                dateRule = "V";
            }

            return dateRule;
        }

        /// <summary>
        /// Parses the interval period data.
        /// </summary>
        /// <param name="intervalPeriodData">The interval period data.</param>
        /// <returns>Time Interval Information.</returns>
        private static TimeIntervalInformation ParseIntervalPeriodData(string intervalPeriodData)
        {
            // Layout: 2-char period type, 3-char number, A/B complex-rule flag. A string that
            // doesn't match comes back with the object's initial values.
            var timeIntervalData = new TimeIntervalInformation();
            var charSplitter = new Regex("^(?<IntervalPeriodType>[\\s\\w]{2})(?<IntervalPeriod>[\\d\\s]{3})(?<ComplicatedRuleInd>[A|B]{1})", RegexOptions.IgnoreCase);
            Match charMatcher = charSplitter.Match(intervalPeriodData);
            if (charMatcher.Success)
            {
                string intervalPeriodTypeText = charMatcher.GetGroupContent("IntervalPeriodType");
                timeIntervalData.PeriodType = GetEnumIntervalPeriodType(intervalPeriodTypeText);
                timeIntervalData.IntervalNumber = charMatcher.GetGroupContentAsInt("IntervalPeriod");
                timeIntervalData.ComplicatedRuleIndicator = charMatcher.GetGroupContent("ComplicatedRuleInd");
            }

            return timeIntervalData;
        }

        /// <summary>
        /// Gets the enum interval period type.
        /// </summary>
        /// <param name="intervalPeriodType">Type of the interval period.</param>
        /// <returns>Interval Period Type.</returns>
        private static IntervalPeriodType GetEnumIntervalPeriodType(string intervalPeriodType)
        {
            var intervalType = IntervalPeriodType.Unknown;
            if (!string.IsNullOrEmpty(intervalPeriodType))
            {
                // The match is exact and case-sensitive, so "mo" gives Unknown even though the
                // splitting regex ignores case.
                switch (intervalPeriodType)
                {
                    case "MO":
                        intervalType = IntervalPeriodType.Month;
                        break;
                    case "DY":
                        intervalType = IntervalPeriodType.Day;
                        break;
                    case "DW":
                        intervalType = IntervalPeriodType.DayOfWeek;
                        break;
                    case "MN":
                        intervalType = IntervalPeriodType.Minute;
                        break;
                }
            }

            return intervalType;
        }

        /// <summary>
        /// Determines the type of the fare.
        /// </summary>
        /// <param name="airfareSearch">The AirFare search request information.</param>
        /// <returns>string object.</returns>
        private static string DetermineFareType(AirfareSearch airfareSearch)
        {
            // The first condition that holds wins: one-way ("G"), then return ("F"), then a set
            // ticket date ("C", historical), otherwise "A". For example, setting both one-way and
            // return gives "G".
            var fareType = string.Empty;
            if (airfareSearch.OneWayFaresOnly)
            {
                fareType = "G";
            }
            else if (airfareSearch.ReturnFaresOnly)
            {
                fareType = "F";
            }
            else if (airfareSearch.TicketDate != DateTime.MinValue)
            {
                fareType = "C";
            }
            else
            {
                fareType = "A";
            }

            return fareType;
        }

        /// <summary>
        /// Creates the UFS header information.
        /// </summary>
        /// <param name="departJulianDate">The depart julian date.</param>
        /// <param name="returnJulianDate">The return julian date.</param>
        /// <param name="ufsFareIndicator">The UFS fare indicator.</param>
        private static void CreateUfsHeaderInformation(string departJulianDate, string returnJulianDate, string ufsFareIndicator)
        {
            // With no return date and no fare type, this returns early and the header keeps the
            // empty value set when the request was built.
            if (string.IsNullOrEmpty(returnJulianDate) && string.IsNullOrEmpty(ufsFareIndicator))
            {
                return;
            }

            string infoMessageLine = string.Empty;
            // For historical requests, the ticket date is set and the line stays empty.
            if (string.IsNullOrEmpty(UfsTicketJulianDate))
            {
                // With no response departure date, today's date is used in its place. The text
                // reads "EDITS USED  <type> FOR <date> DPTR".
                if (string.IsNullOrEmpty(departJulianDate))
                {
                    infoMessageLine = "EDITS USED  " + ufsFareIndicator + " FOR ";
                    DateTime startDate = DateTime.Now;
                    infoMessageLine = infoMessageLine + startDate.ToGdsStateFromDate().ToUpper() + " DPTR";
                }
                else if (!string.IsNullOrEmpty(departJulianDate))
                {
                    infoMessageLine = "EDITS USED  " + ufsFareIndicator + " FOR ";
                    DateTime startDate = departJulianDate.ToJulianDateTimeToDateTime("0000", string.Empty);
                    infoMessageLine = infoMessageLine + startDate.ToGdsStateFromDate().ToUpper() + " DPTR";
                }

                // " / <date> RTN" is added when a return date was stored from the request.
                if (!string.IsNullOrEmpty(returnJulianDate))
                {
                    DateTime startDate = returnJulianDate.ToJulianDateTimeToDateTime("0000", string.Empty);
                    infoMessageLine = infoMessageLine + " / " + startDate.ToGdsStateFromDate().ToUpper() + " RTN";
                }
            }

            UfsEditsLeaveReturnHeaderInfo = infoMessageLine;
        }

        /// <summary>
        /// Creates the mileage header line.
        /// </summary>
        /// <param name="headerInfoMessages">Header information messages.</param>
        /// <param name="rootNode">Root node of the response.</param>
        private static void CreateMileageHeaderLine(List<string> headerInfoMessages, XmlNode rootNode)
        {
            // Skipped when there are no MPM nodes or when any tariff in the response is
            // route-based. Otherwise each value is framed by "//MPM-", e.g. two nodes give
            // "//MPM-a//MPM-b//".
            StringBuilder sb = new StringBuilder();
            XmlNodeList mileageDetails = rootNode.SelectNodes("//MPMA/MPM");
            if (mileageDetails != null && mileageDetails.Count > 0 && !HasTariffRoutingData)
            {
                foreach (XmlNode mileageNode in mileageDetails)
                {
                    sb.Append(FareDisplayHeaderMileageDelimeter);
                    sb.Append(FareDisplayHeaderMileageTitle);
                    sb.Append(mileageNode.InnerText);
                }

                sb.Append(FareDisplayHeaderMileageDelimeter);

                headerInfoMessages.Add(sb.ToString());
            }
        }
    }
}
