/*
 * Builds fixed-width XML request values for an air availability search and a flight service query,
 * and parses availability responses into AirAvailabilityResponse objects. On the request side,
 * AddAvailabilityRequest writes the F, DI, optional SA, FS and RDO nodes under the caller's root
 * node. It takes the packed F string from GenerateFlightInformation and the carrier and
 * connection-point nodes from AddCarriers and AddConnectionPoints. On the response side,
 * ParseAvailabilityResponse stores a new response and the search in two static fields, then passes
 * the ODI, TXA, TRA and ERR data to helpers that fill that shared response. Each TRA's SGA groups
 * are split into SGS segments; each segment is filled from fixed-width strings matched by regular
 * expressions and then linked to its neighbours as a connection. ParseFlightInformations and
 * ParseErrorMessage write to the shared response, so they depend on ParseAvailabilityResponse
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Helper class for Availability Request and Response messages
    /// </summary>
    internal static class AvailabilityHelper
    {
        /// <summary>
        /// Response filled by the latest ParseAvailabilityResponse call. It is replaced at the
        /// start of each call, and ParseErrorMessage and ParseFlightInformations read and write it
        /// afterwards.
        /// </summary>
        private static AirAvailabilityResponse _airAvailabilityResponse;
        /// <summary>
        /// Search passed to the latest ParseAvailabilityResponse call, possibly null. When it is
        /// set, ParseSegmentsInformation copies its DirectAccessCarrier onto every parsed segment.
        /// </summary>
        private static AirAvailabilitySearch _airAvailabilitySearch;

        /// <summary>
        /// Creates a childNode with Parameter nodes and adds them to the rootNode parameter
        /// </summary>
        internal static void AddAvailabilityRequest(AirAvailabilitySearch availabilitySearch,
            XmlNode rootNode, bool isMoreAvailability = false)
        {
            availabilitySearch.ValidateSearchParameters(true);
            // The F node is added first and carries the packed flight information string.
            // isMoreAvailability switches that string to its follow-up form, in which origin and
            // destination are blank.
            rootNode.AddNode("F", GenerateFlightInformation(availabilitySearch, isMoreAvailability));

            // The time slot is always four characters wide. It holds the search time as
            // hour-minute text when set; otherwise it holds an empty string padded to four with
            // spaces, so the fields of DI keep their positions.
            var time = string.Format("{0}",
                availabilitySearch.Time.HasValue
                    ? availabilitySearch.Time.ToHourMinuteString()
                    : Extensions.GetStringWithPadding(string.Empty, 4, true, ' '));

            // DI packs the departure date in Julian form, the four-character time and a trailing
            // "B". Only the date part of DepartureDate is used, so a time of day reaches the
            // request solely through Time.
            var dateInformation =
                string.Format("{0}{1}B", availabilitySearch.DepartureDate.Date.ToJulianDate(), time);

            rootNode.AddNode("DI", dateInformation);

            // Classes are written only when SpecificClass is a letter or SpecificClasses has
            // entries; a non-letter SpecificClass such as '\0' is ignored. When both are present,
            // the single class is written first and then each list entry, so one request can carry
            // several CLS nodes.
            if (char.IsLetter(availabilitySearch.SpecificClass) || availabilitySearch.SpecificClasses.Count > 0)
            {
                if (char.IsLetter(availabilitySearch.SpecificClass))
                {
                    // CLS value: "A", then the class padded through GetStringWithPadding to width
                    // 2, then the passenger count padded to width 3 with '0'.
                    var cls = string.Format("A{0}{1}",
                        availabilitySearch.SpecificClass.ToString().GetStringWithPadding(2),
                        availabilitySearch.NumberOfPassengers.ToString().GetStringWithPadding(3, true, '0'));

                    rootNode.AddNode("SA").AddNode("S").AddNode("CLSA").AddNode("CLS", cls);
                }

                // Each listed class gets its own SA/S/CLSA/CLS chain with the same layout as the
                // single class. A class listed twice is written twice.
                foreach (var charCls in availabilitySearch.SpecificClasses)
                {
                    var cls = string.Format("A{0}{1}",
                        charCls.ToString().GetStringWithPadding(2),
                        availabilitySearch.NumberOfPassengers.ToString().GetStringWithPadding(3, true, '0'));

                    rootNode.AddNode("SA").AddNode("S").AddNode("CLSA").AddNode("CLS", cls);
                }
            }

            // Carriers are written only when the list exists and is non-empty. Within the VA node,
            // include entries come before exclude entries.
            if (availabilitySearch.CarrierSearchItems != null &&
                availabilitySearch.CarrierSearchItems.Count > 0)
            {
                AddCarriers(availabilitySearch, rootNode.AddNode("SA").AddNode("S").AddNode("VA"));
            }

            if (availabilitySearch.ConnectionPoints != null &&
                availabilitySearch.ConnectionPoints.Count > 0)
            {
                // Connection points go under their own SA/S/CCA chain, with one CC node per item.
                AddConnectionPoints(availabilitySearch.ConnectionPoints, rootNode.AddNode("SA").AddNode("S").AddNode("CCA"));
            }

            // Both values are fixed at "A". FS and RDO are always written, after any class,
            // carrier and connection-point nodes.
            var flightServiceRequired = "A";
            var returnDataOption = "A";
            rootNode.AddNode("FS", flightServiceRequired);
            rootNode.AddNode("RDO", returnDataOption);
            // Only the presence of a rail indicator matters. Any value other than '\0' adds the RS
            // node, and RS holds the same "A" used for FS, not the indicator character.
            if (availabilitySearch.RailIndicator != '\0')
            {
                rootNode.AddNode("SA").AddNode("S").AddNode("RSA").AddNode("RS", flightServiceRequired);
            }

            if (availabilitySearch.DirectAccessCarrier != null &&
                !string.IsNullOrEmpty(availabilitySearch.DirectAccessCarrier.Code))
            {
                // The FLT value is "A" plus the carrier code, right-padded with spaces to nine
                // characters; code "XY" gives "AXY" followed by six spaces. PadRight never
                // truncates, so a longer value is sent whole. The same condition sets the
                // participation indicator to "A" in GenerateFlightInformation.
                var flt = ("A" + availabilitySearch.DirectAccessCarrier.Code).PadRight(9);
                rootNode.AddNode("SA").AddNode("S").AddNode("FLTA").AddNode("FLT", flt);
            }
        }

        /// <summary>
        /// Generates Flight Information String from Availability Search criterias
        /// </summary>
        /// <returns>System.string</returns>
        private static string GenerateFlightInformation(AirAvailabilitySearch availabilitySearch, bool isMoreAvailability)
        {
            // Each field starts at a default and may be overridden below from the search flags.
            // The result concatenates sixteen positional fields, so every field must keep its
            // width.
            var retSeperator = "A";
            // The participation indicator is "A" when a direct access carrier with a non-empty
            // code is given, otherwise "B".
            var participationInd = availabilitySearch.DirectAccessCarrier != null &&
                !string.IsNullOrEmpty(availabilitySearch.DirectAccessCarrier.Code) ? "A" : "B";
            var wlInd = "A";
            // A retrieve count of zero becomes "016"; other counts are zero-padded to three digits
            // by GetRetreiveOptionsNumber.
            var retrieveOptionsNumber = GetRetreiveOptionsNumber(availabilitySearch.SegmentsToRetieve);
            var availOptions = "A";
            // A passenger count of zero or below sends "0" padded to width 3 with '0', so the seat
            // field keeps its width.
            var numberOfSeats = availabilitySearch.NumberOfPassengers > 0
                ? availabilitySearch.NumberOfPassengers.ToString().GetStringWithPadding(3, true, '0')
                : "0".GetStringWithPadding(3, true, '0');
            var flightOptions = "A";
            var noOfConnections = "0";
            var returnIndicator = "A";
            var providerModeIndicator = "D";
            string sortOrder;

            // These are held in locals because a more-availability request replaces them with
            // spaces later on.
            var originalOrigin = availabilitySearch.Origin.Code;
            var originalDestination = availabilitySearch.Destination.Code;

            // Sort indicator: "A" for ByDepartureTime, "B" for ByArrivalTime, and a single space
            // for Default or any other value.
            switch (availabilitySearch.SortOrder)
            {
                case ResultSortOrder.ByDepartureTime:
                    sortOrder = "A";
                    break;
                case ResultSortOrder.ByArrivalTime:
                    sortOrder = "B";
                    break;
                case ResultSortOrder.Default:
                    sortOrder = " ";
                    break;
                default:
                    sortOrder = " ";
                    break;
            }

            string fwdBwdSearch = " ";

            // Provider mode follows the two AllowFactoryToDetermineCityOrAirport flags. Origin
            // only gives "A", destination only gives "B", and both give "C". Neither keeps the
            // initial "D".
            if (availabilitySearch.AllowFactoryToDetermineCityOrAirportForOrigin &&
                !availabilitySearch.AllowFactoryToDetermineCityOrAirportForDestination)
            {
                providerModeIndicator = "A";
            }
            else if (!availabilitySearch.AllowFactoryToDetermineCityOrAirportForOrigin &&
                availabilitySearch.AllowFactoryToDetermineCityOrAirportForDestination)
            {
                providerModeIndicator = "B";
            }
            else if (availabilitySearch.AllowFactoryToDetermineCityOrAirportForOrigin &&
                availabilitySearch.AllowFactoryToDetermineCityOrAirportForDestination)
            {
                providerModeIndicator = "C";
            }

            // A '\0' value becomes a space, so the field stays one character wide; any other
            // character is sent as it is.
            fwdBwdSearch = availabilitySearch.AllowFwdBwdSearch == '\0' ? " " : availabilitySearch.AllowFwdBwdSearch.ToString();

            // A set WaitListIndicator replaces the default "A". A more-availability request still
            // forces "B" later.
            if (availabilitySearch.WaitListIndicator != '\0')
            {
                wlInd = availabilitySearch.WaitListIndicator.ToString();
            }

            // The flight option code comes from the inclusion flags, and the first match wins.
            // Nonstop plus direct without online gives "B", direct only gives "E", nonstop only
            // gives "C" (these three ignore interline), online only gives "D", and interline only
            // gives "F". Any other combination, for example all four flags set, keeps "A".
            if (availabilitySearch.IncludeDirectNonstopFlights &&
                availabilitySearch.IncludeDirectFlights &&
                !availabilitySearch.IncludeOnlineConnections)
            {
                flightOptions = "B";
            }
            else if (!availabilitySearch.IncludeDirectNonstopFlights &&
                availabilitySearch.IncludeDirectFlights &&
                !availabilitySearch.IncludeOnlineConnections)
            {
                flightOptions = "E";
            }
            else if (availabilitySearch.IncludeDirectNonstopFlights &&
                !availabilitySearch.IncludeDirectFlights &&
                !availabilitySearch.IncludeOnlineConnections)
            {
                flightOptions = "C";
            }
            else if (availabilitySearch.IncludeOnlineConnections &&
                !availabilitySearch.IncludeDirectNonstopFlights &&
                !availabilitySearch.IncludeDirectFlights &&
                !availabilitySearch.IncludeInterlineConnections)
            {
                flightOptions = "D";
            }
            else if (!availabilitySearch.IncludeOnlineConnections &&
               !availabilitySearch.IncludeDirectNonstopFlights &&
               !availabilitySearch.IncludeDirectFlights &&
               availabilitySearch.IncludeInterlineConnections)
            {
                flightOptions = "F";
            }

            // Connection limit: three-or-more wins and keeps "0", which is also the value when no
            // flag is set. Two gives "2" and one gives "1". With a two- or one-connection limit,
            // an online-only "D" becomes "A". For example, online only plus AllowOneConnection
            // yields flightOptions "A" and noOfConnections "1".
            if (availabilitySearch.AllowThreeConnectionsAndMore)
            {
                noOfConnections = "0";
            }
            else if (availabilitySearch.AllowTwoConnections)
            {
                if (flightOptions == "D")
                {
                    flightOptions = "A";
                }
                noOfConnections = "2";
            }
            else if (availabilitySearch.AllowOneConnection)
            {
                if (flightOptions == "D")
                {
                    flightOptions = "A";
                }
                noOfConnections = "1";
            }

            // A follow-up request sends "B" in both the options and wait-list fields, overriding
            // any WaitListIndicator. It also replaces origin and destination with three spaces
            // each, so the fields after them keep their positions.
            if (isMoreAvailability)
            {
                availOptions = "B";
                wlInd = "B";
                originalOrigin = "   ";
                originalDestination = "   ";
            }

            // With three-letter codes and counts that fit their widths, the result is 24
            // characters: retrieve count at 4–6, origin at 8–10, destination at 11–13, seats at
            // 14–16, and the forward/backward indicator at 23 between literal spaces at 22 and 24.
            // A retrieve count above 999 takes four digits and shifts every later field.
            var flightInformation =
                string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}",
                retSeperator,
                participationInd,
                wlInd,
                retrieveOptionsNumber,
                availOptions,
                originalOrigin,
                originalDestination,
                numberOfSeats,
                flightOptions,
                noOfConnections,
                returnIndicator,
                providerModeIndicator,
                sortOrder,
                " ",
                fwdBwdSearch,
                " ");

            return flightInformation;
        }

        /// <summary>
        /// Adds carriers information to the given XML Node element
        /// </summary>
        private static void AddCarriers(AirAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            // Include items and exclude items are filtered and passed separately, includes first.
            // Items with any other search type are not written.
            if (availabilitySearch.CarrierSearchItems.Count > 0)
            {
                var includeCarrierList = availabilitySearch.CarrierSearchItems.Where(c => c.SearchType == CarrierSearchType.IncludeCarrier);
                AddAvailabilityCarriers(includeCarrierList.ToList(), CarrierSearchType.IncludeCarrier, rootNode);

                var excludeCarrierList = availabilitySearch.CarrierSearchItems.Where(c => c.SearchType == CarrierSearchType.ExcludeCarrier);
                AddAvailabilityCarriers(excludeCarrierList.ToList(), CarrierSearchType.ExcludeCarrier, rootNode);

            }
        }

        /// <summary>
        /// Adds carriers information to the given XML Node element
        /// </summary>
        private static void AddAvailabilityCarriers(
            List<CarrierSearchItem> carrierSearchItems,
            CarrierSearchType searchType, XmlNode rootNode)
        {
            if (carrierSearchItems.Count == 0)
                return;

            // Every carrier of every item becomes one V node. Its value is "A" for include or "B"
            // for exclude, followed by the vendor code padded through GetStringWithPadding to
            // width 3.
            foreach (var carrierSearchItem in carrierSearchItems)
            {
                foreach (var vendor in carrierSearchItem.Carriers)
                {
                    var carrierEntry = string.Empty;
                    if (searchType == CarrierSearchType.IncludeCarrier)
                    {
                        carrierEntry = "A";
                    }
                    else if (searchType == CarrierSearchType.ExcludeCarrier)
                    {
                        carrierEntry = "B";
                    }

                    rootNode.AddNode("V",
                        string.Format("{0}{1}", carrierEntry,
                        vendor.Code.GetStringWithPadding(3)));
                }
            }
        }

        /// <summary>
        /// Adds included or excluded connection points to the XmlElement
        /// </summary>
        private static void AddConnectionPoints(ICollection<ConnectionPointSearchItem> connectionPoints, XmlNode rootNode)
        {
            if (connectionPoints.Count == 0)
                return;

            foreach (var connectionPoint in connectionPoints)
            {
                // The CC value is "A" to include or "B" to exclude, then the location text padded
                // to width 3, then "A" when the location is not an airport or "B" when it is.
                var include = connectionPoint.IncludeConnectionPoint ? "A" : "B";

                var isAirPort = !connectionPoint.Location.IsAirport ? "A" : "B";
                rootNode.AddNode("CC",
                    string.Format("{0}{1}{2}", include, connectionPoint.Location.ToString().GetStringWithPadding(3), isAirPort));
            }
        }

        /// <summary>
        /// Creates the Xml element for Flight Service request
        /// </summary>
        internal static XmlNode CreateFlightServiceRequest(AirSegment airSegment)
        {
            // Builds FLTQ/FLTA/FLT with two children: FS holds carrier, flight number and date,
            // and OI holds the origin and destination codes.
            var rootNode = GeneralHelper.CreateRootNode("FLTQ");

            // FS value: carrier code padded to width 3, flight number padded to width 5 with '0',
            // then the segment start date in Julian form.
            var flightNumberInformation = string.Format("{0}{1}{2}", airSegment.Carrier.Code.GetStringWithPadding(3),
                airSegment.FlightNumber.ToString().GetStringWithPadding(5, true, '0'), airSegment.StartDateTime.ToJulianDate());

            var flightNode = rootNode
                .AddNode("FLTA")
                .AddNode("FLT");

            flightNode
                .AddNode("FS", flightNumberInformation);

            // The two codes are joined with no separator, so OI depends on both codes having a
            // fixed width.
            var originAndDestination = string.Format("{0}{1}", airSegment.Origin.Code,
                airSegment.Destination.Code);

            flightNode
                .AddNode("OI", originAndDestination);

            return rootNode;
        }

        /// <summary>
        /// Gets the options indicator for the flight options to be requested
        /// </summary>
        internal static string GetRetreiveOptionsNumber(int numberOfOptions)
        {
            // A count of zero yields "016".
            if (numberOfOptions == 0)
                return "016";

            // Other counts are left-padded with '0' to three characters, so 5 gives "005" and 42
            // gives "042". PadLeft never truncates, so 1234 stays "1234" and widens the F string
            // by one character.
            return numberOfOptions.ToString().PadLeft(3, '0');
        }

        /// <summary>
        /// Parses availability response from fenvato into <see cref="AirAvailabilityResponse"/> domain data
        /// </summary>
        internal static AirAvailabilityResponse ParseAvailabilityResponse(XmlNode airAvailNode,
            AirAvailabilitySearch airAvailabilitySearch = null)
        {
            // Both static fields are replaced on every call. Any previous response is dropped, and
            // the helpers below write into this new one.
            _airAvailabilityResponse = new AirAvailabilityResponse();
            _airAvailabilitySearch = airAvailabilitySearch;

            // A null node returns a response with only NoDisplayableFlights set. It never reaches
            // ParseErrorMessage, so MoreAvailabilityToken is not set.
            if (airAvailNode == null)
            {
                // If Fenvato return the strucure without any elements, then it means that there are no any WarningText or/and Error
                _airAvailabilityResponse.WarningMessage = WarningMessage.NoDisplayableFlights;
                return _airAvailabilityResponse;
            }

            // A node without children returns the empty response, with no warning and no token.
            if (airAvailNode.HasChildNodes)
            {
                // ODI and TXA are looked up as direct children, and both helpers return at once
                // when their node is missing.
                ParseOriginDestinationInformation(airAvailNode.SelectSingleNode("ODI"));

                ParseFreeTextInformation(airAvailNode.SelectSingleNode("TXA"));

                // Flight parsing runs before ParseErrorMessage. ParseErrorMessage runs last and
                // receives the whole availability node to look for ERR.
                ParseFlightInformations(airAvailNode);

                ParseErrorMessage(airAvailNode);

            }

            return _airAvailabilityResponse;
        }

        /// <summary>
        /// Parses the origin and destination information of the availability response
        /// </summary>
        internal static void ParseOriginDestinationInformation(XmlNode odiInformation)
        {
            if (odiInformation == null)
                return;

            // RQTYPE.1A CODESHAREIND.1A ORIGIN.3A DESTINATION.3A WAITLISTIND.1A SEGSRETRIEVE.4N:017
            var response = odiInformation.InnerText;
            // Expects nine characters: RQType letter, indicator letter, three-letter origin,
            // three-letter destination and a wait-list letter. Inside a character class "|" is a
            // literal, and IgnoreCase also admits lowercase letters.
            var regularExpression =
                "^(?<RQType>[A|B])(?<CoreIndicator>[A|B])(?<Origin>[a-zA-Z]{3})(?<Destination>[a-zA-Z]{3})(?<WaitListInd>[A|B|C|D])$";

            var regEx = new Regex(regularExpression, RegexOptions.IgnoreCase);

            Match m = regEx.Match(response);
        }

        /// <summary>
        /// Parses the given Block of Warnig/Eror messages asssumed as free text
        /// </summary>
        internal static void ParseFreeTextInformation(XmlNode nodeElement)
        {
            if (nodeElement == null)
                return;

            XmlNode messageNode = nodeElement.SelectSingleNode("TX");
        }

        /// <summary>
        /// Parses errors returned from Fenvato server into string
        /// </summary>
        internal static void ParseErrorMessage(XmlNode nodeElement)
        {
            // The token starts as "More" and is cleared below when an ERR value is found or no
            // segments were parsed. A null nodeElement returns right after this line, so the token
            // stays "More".
            _airAvailabilityResponse.MoreAvailabilityToken = "More";

            // Checking the nodeELement somewhere checked throughout the calling functions also but seems needed for in case.
            if (nodeElement == null)
            {
                return;
            }

            // A null result means no ERR value was found and skips the error branch.
            string sErrorNode = nodeElement.ToString("ERR");

            if (sErrorNode != null)
            {
                // Removes any leading run of digits, '*' and '-'. "12*-NO FLIGHTS" becomes "NO
                // FLIGHTS"; text without such a prefix is kept whole.
                var errorText = Regex.Replace(sErrorNode, @"^[\d\*-]*", string.Empty);

                _airAvailabilityResponse.WarningText = errorText;

                // In Warning/Error, "More" won't return even if there is more available segments. MoreAvailabilityToken is unavailable. 
                // Please make provider availability call again include warning error message
                _airAvailabilityResponse.MoreAvailabilityToken = string.Empty;
                return;
            }

            // If there are no any segments, display warning message, even if server doesn't return it as at the documentation.
            if (_airAvailabilityResponse.Segments.Count == 0)
                _airAvailabilityResponse.MoreAvailabilityToken = string.Empty;
        }

        /// <summary>
        /// Parsed the array of n Flight information parameters
        /// </summary>
        internal static void ParseFlightInformations(XmlNode airAvailNode)
        {
            // Each TRA child of the availability node is one flight information group, and its SGA
            // children are parsed in document order.
            XmlNodeList flightInformations = airAvailNode.SelectNodes("TRA");

            if (flightInformations != null && flightInformations.Count > 0)
            {
                foreach (XmlNode flightInformation in flightInformations)
                {
                    XmlNodeList segmentNodes = flightInformation.SelectNodes("SGA");

                    var segments = new List<AirSegment>();

                    if (segmentNodes != null)
                    {
                        var segmentCount = segmentNodes.Count;
                        // Segments from every SGA group of a TRA are gathered into one list in
                        // document order before being added to SegmentList.
                        for (var i = 0; i < segmentCount; i++)
                        {
                            // ParseSegmentsInformation returns null when an SGA element has no SGS
                            // children, so an empty list is used in its place.
                            segments.AddRange(ParseSegmentsInformation(segmentNodes[i]) ?? new List<AirSegment>());
                        }
                    }
                    // Appends to the shared response, which must already have been created by
                    // ParseAvailabilityResponse.
                    _airAvailabilityResponse.SegmentList.AddRange(segments);
                }

            }
        }

        /// <summary>
        /// Gets all segments details from Availability response
        /// </summary>
        internal static List<AirSegment> ParseSegmentsInformation(XmlNode nodeElement)
        {
            // Stays null when the element has no SGS children; ParseFlightInformations substitutes
            // an empty list in that case.
            List<AirSegment> airSegments = null;
            XmlNodeList segmentNodes = nodeElement.SelectNodes("SGS");

            if (segmentNodes != null && segmentNodes.Count > 0)
            {
                int segmentNodeCount = segmentNodes.Count;

                airSegments = new List<AirSegment>();
                // previousSegment is local to one SGA element, so connection links never cross SGA
                // groups or TRA entries.
                AirSegment previousSegment = null;
                for (int i = 0; i < segmentNodeCount; i++)
                {
                    // Every SGS except the last in a multi-segment group counts as connecting.
                    // With three nodes, i = 0 and i = 1 give true and i = 2 gives false; a lone
                    // SGS gives false.
                    bool isConnecting = (segmentNodeCount > 1) && (i + 1 < segmentNodeCount);
                    // Passed by ref so ParseSegmentInformation can return the segment the next one
                    // connects from, or null after the last one.
                    AirSegment segment = ParseSegmentInformation(segmentNodes[i], isConnecting, ref previousSegment);
                    // Copied only when a search was passed to ParseAvailabilityResponse; otherwise
                    // the property keeps the value the new segment already has.
                    if (_airAvailabilitySearch != null)
                        segment.DirectAccessCarrierRequested = _airAvailabilitySearch.DirectAccessCarrier;

                    airSegments.Add(segment);
                }
            }

            return airSegments;
        }

        /// <summary>
        /// Parses segment information into a segment element one by one
        /// </summary>
        private static AirSegment ParseSegmentInformation(XmlNode segmentElement, bool isConnecting,
            ref AirSegment previousSegment)
        {
            // Every child node is optional. A missing node leaves the properties it would set
            // untouched.
            AirSegment segment = new AirSegment();

            XmlNodeList allianceNodes = segmentElement.SelectNodes("DEIA");

            var allianceCodes = string.Empty;
            if (allianceNodes != null && allianceNodes.Count > 0)
            {
                // The AC value of each DEIA node is appended to one string in document order
                // before AllianceInformation is built. With no DEIA nodes, AllianceInformation is
                // left unset.
                foreach (XmlNode allianceNode in allianceNodes)
                {
                    allianceCodes += allianceNode.ToString("AC");
                }
                segment.AllianceInformation = new AllianceInformation(allianceCodes);
            }

            XmlNode eTicketingNode = segmentElement.SelectSingleNode("ETE");

            // Only the first character of ETE is read. "A" marks the segment as e-ticket eligible,
            // and any other character marks it as not eligible.
            if (eTicketingNode != null)
                segment.IsETicketEligible = eTicketingNode.InnerText.Substring(0, 1) == "A";

            XmlNodeList trafficRestrictionNodes = segmentElement.SelectNodes("TFA");

            if (trafficRestrictionNodes != null && trafficRestrictionNodes.Count > 0)
            {
                ParseTrafficRestrictions(trafficRestrictionNodes);
            }

            XmlNodeList commentTextNodes = segmentElement.SelectNodes("CTA");

            if (commentTextNodes != null && commentTextNodes.Count > 0)
            {
                // Text from the CTA nodes becomes OperatedByText.
                ParseCommentTexts(commentTextNodes, segment);
            }

            XmlNode flightInformationNode = segmentElement.SelectSingleNode("F");

            // The F text must match the whole fixed-width pattern. If it does not, the fields the
            // pattern would set stay unset.
            if (flightInformationNode != null)
                ParseFlightInformation(flightInformationNode.InnerText, segment);

            XmlNode availabilityInformationNode = segmentElement.SelectSingleNode("A");

            // The same all-or-nothing match applies to the A text, which supplies times and
            // terminals.
            if (availabilityInformationNode != null)
                ParseAvailabilityInformation(availabilityInformationNode.InnerText, segment);

            XmlNode aveliableClassesNodes = segmentElement.SelectSingleNode("COSA");

            if (aveliableClassesNodes != null)
                ParseAvailableClassesInfo(aveliableClassesNodes, segment);

            // This must run after ParseFlightInformation. F sets Carrier, OperatedBy and
            // EquipmentType, and the FSA data then replaces EquipmentType and, for a codeshare,
            // OperatedBy. Reversing the order would let the F values win.
            ParseFlightServiceRequest(segment, segmentElement, true);

            // Creates a two-way link with the previous connecting segment. For A→B→C, B gets
            // ConnectingFromSegment A and A gets ConnectingToSegment B.
            if (previousSegment != null)
            {
                segment.ConnectingFromSegment = previousSegment;
                previousSegment.ConnectingToSegment = segment;
            }

            // A connecting segment becomes the previous segment for the next call. The last
            // segment in its group resets previousSegment to null, which ends the chain.
            if (isConnecting)
            {
                segment.Connection = true;
                previousSegment = segment;
            }
            else
            {
                segment.Connection = false;
                previousSegment = null;
            }

            return segment;
        }

        /// <summary>
        /// Parses flight information into the current segment object.
        /// </summary>
        private static void ParseFlightInformation(string flightInformation, AirSegment segment)
        {
            string fI = flightInformation;

            // Fields in order: segment number (1–3 digits or spaces), participation letter A–D,
            // three-character vendor, five-character flight number, FLIFO letter, origin,
            // destination, on-time, equipment, meal and stop fields, then the change-of-gauge,
            // shared-flight and availability-source letters. Because only SegNumber varies in
            // width, the string is 30 to 32 characters long.
            var regularExpression = new Regex(
                            @"^(?<SegNumber>[\d ]{1,3})" + //nn.3N:024
                            @"(?<ParticipationIndicator>[ABCD])" +  //Y.1A
                            @"(?<VendorCode>[a-zA-Z\d ]{3})" + //FVEND.3A
                            @"(?<FltNumber>[a-zA-Z\d ]{5})" +
                            @"(?<FLIFOInd>[AB])" +
                            @"(?<Origin>[a-zA-Z\d]{3})" + //SGMOD.3A
                            @"(?<Destination>[a-zA-Z\d]{3})" + //SGMOD.3A
                            @"(?<OnTimePercentage>[a-zA-Z\d\s]{1})" + //SFOAP.1A
                            @"(?<EquipmentCode>[a-zA-Z\d ]{3})" +  //SFOEQ.3A
                            @"(?<Mealcodes>[a-zA-Z\d\s]{3})" + // SFOMC.3a
                            @"(?<NumberOfStops>[a-zA-Z\d\s]{3})" + //SFOST.3a
                            @"(?<ChangeOfGaugeInd>[AB])" +
                            @"(?<SharedFlightInd>[AB])" +
                            @"(?<AvailabilitySource>[ABC])" + 
                            @"$", RegexOptions.IgnoreCase);

            var m = regularExpression.Match(fI);

            if (m.Success)
            {
                segment.SegmentNumber = Convert.ToInt16(m.Groups["SegNumber"].Value.Trim());
                // The participation letter becomes a one-character symbol through
                // ParseParicipationLevelInformation.
                segment.CarrierParticipationLevel = ParseParicipationLevelInformation(m.GetGroupContent("ParticipationIndicator"));
                segment.Carrier = new AirVendor(m.Groups["VendorCode"].Value.Trim());
                // OperatedBy starts as the same vendor code as Carrier. ParseFlightServiceRequest
                // replaces it when the FSA data names a codeshare carrier.
                segment.OperatedBy = new AirVendor(m.Groups["VendorCode"].Value.Trim());
                // The flight number is converted without Trim. Int16 parsing accepts surrounding
                // spaces, so "  123" gives 123.
                segment.FlightNumber = Convert.ToInt16(m.Groups["FltNumber"].Value);
                segment.Origin = new IataLocation(m.Groups["Origin"].Value.Trim(), LocationType.Airport);
                segment.Destination = new IataLocation(m.Groups["Destination"].Value.Trim(), LocationType.Airport);
                segment.EquipmentType = new AirEquipment(m.Groups["EquipmentCode"].Value.Trim());
                // An all-blank stops field means zero stops. Otherwise the trimmed value fills
                // both counts, so "  1" gives 1.
                if (!string.IsNullOrWhiteSpace(m.Groups["NumberOfStops"].Value))
                {
                    segment.NumberOfStops = Convert.ToInt16(m.Groups["NumberOfStops"].Value.Trim());
                    segment.NumberOfTechnicalStops = Convert.ToInt16(m.Groups["NumberOfStops"].Value.Trim());
                }
                else
                {
                    segment.NumberOfStops = 0;
                    segment.NumberOfTechnicalStops = 0;
                }
                // Only an uppercase "A" sets AirportChange or selects AvailabilitySource.Other.
                // "B", "C", and lowercase letters (which the case-insensitive pattern admits) give
                // false and Direct.
                segment.AirportChange = m.Groups["ChangeOfGaugeInd"].Value.Trim() == "A";
                segment.AvailabilitySource = m.Groups["AvailabilitySource"].Value.Trim() == "A" ? AvailabilitySource.Other : AvailabilitySource.Direct;
               }
        }

        /// <summary>
        /// Maps "B" to "#", "C" to "$" and "D" to "*". Anything else, including "A", "E" and
        /// lowercase letters, becomes a single space.
        /// </summary>
        private static string ParseParicipationLevelInformation(string participationLevelInfo)
        {
            var partocipationLevel = " ";
            switch (participationLevelInfo)
            {
                case "A":
                    partocipationLevel = " ";
                    break;
                case "B":
                    partocipationLevel = "#";
                    break;
                case "C":
                    partocipationLevel = "$";
                    break;
                case "D":
                    partocipationLevel = "*";
                    break;
                case "E":
                    partocipationLevel = " ";
                    break;
                default:
                    partocipationLevel = " ";
                    break;
            }

            return partocipationLevel;
        }

        /// <summary>
        /// Parses availability information(Flight Times) into the current segment instance
        /// </summary>
        private static void ParseAvailabilityInformation(string availabilityInfo, AirSegment segment)
        {
            string aI = availabilityInfo;

            // Fixed layout of exactly 28 characters: seven-character departure date,
            // four-character time, seven-character arrival date, four-character time, two
            // two-character terminals and a two-character date-change field.
            var regularExpression = new Regex(
                            @"^(?<DepartureDate>[\w]{7})" + //1.7X
                            @"(?<DepartureTime>[\d\s]{4})" + //8.4N      
                            @"(?<ArrivalDate>[\w]{7})" + //12.7X     
                            @"(?<ArrivalTime>[\d\s]{4})" + //19.4N      
                            @"(?<DepartureTerminal>[\w\d\s]{2})" + //23.2X     
                            @"(?<ArrivalTerminal>[\w\d\s]{2})" + //25.2X      
                            @"(?<DateChangeInd>[\w\d\s-]{2})" + //SFO_FLT_PER24hr .5X
                            @"$", RegexOptions.IgnoreCase);

            var m = regularExpression.Match(aI);

            if (m.Success)
            {
                var departureDate = m.Groups["DepartureDate"].Value.Trim();
                var departureTime = m.Groups["DepartureTime"].Value.Trim();
                var arrivalDate = m.Groups["ArrivalDate"].Value.Trim();
                var arrivalTime = m.Groups["ArrivalTime"].Value.Trim();
                // Dates and times are trimmed first, so a blank time is passed as an empty string.
                // Blank terminals are stored as "".
                segment.StartDateTime = departureDate.ToJulianDateTimeToDateTime(departureTime, "");
                segment.EndDateTime = arrivalDate.ToJulianDateTimeToDateTime(arrivalTime, "");
                segment.OriginTerminal = m.Groups["DepartureTerminal"].Value.Trim();
                segment.DestinationTerminal = m.Groups["ArrivalTerminal"].Value.Trim();
            }
        }

        /// <summary>
        /// Parses all aveliable class information into the current segment instance
        /// </summary>
        private static void ParseAvailableClassesInfo(XmlNode classOfServices, AirSegment segment)
        {
            // Each C child must be exactly four characters: class, modifier, change-indicator
            // letter, and one seat character that is a digit, '.' or '-'.
            XmlNodeList classOfServiceNodes = classOfServices.SelectNodes("C");

            var regularExpression = new Regex(
                            @"^(?<Class>[\w\d])" + //(1) CVV 1a     
                            @"(?<ClassModifier>[\w\d\s])" + //(2) MOV 1a      
                            @"(?<ClassChangeInd>[a-zA-Z])" + //(3) ZC l.lA     
                            @"(?<NumberOfSeats>[\d.-]{1})" + //(4) CC 1N       
                            @"$", RegexOptions.IgnoreCase);

            if (classOfServiceNodes != null)
            {
                // This is true whenever at least one C node exists, including a single one.
                // BookingClassAvailability is still replaced when no C node matches, which leaves
                // an empty list.
                segment.MultipleBookingClasses = classOfServiceNodes.Count > 0;

                var bookingClass = new List<AirBookingClass>();
                foreach (XmlNode classOfService in classOfServiceNodes)
                {
                    var m = regularExpression.Match(classOfService.InnerText);

                    if (m.Success)
                    {
                        var classChangeIndicator = m.Groups["ClassChangeInd"].Value.Trim();
                        // The seat character can never be whitespace, so after Trim it is still
                        // one character and numberOfSeats[0] is in range.
                        var numberOfSeats = m.Groups["NumberOfSeats"].Value.Trim();

                        // "Y A9" gives class "Y", NumericAvailability 9, Available and native code
                        // "9". "Y F-" gives null numeric availability and NotAvailable, and keeps
                        // "-" as the native code.
                        bookingClass.Add(new AirBookingClass
                        {
                            BookingClass = m.Groups["Class"].Value.Trim(),
                            NumericAvailability = char.IsNumber(numberOfSeats[0]) ? Convert.ToInt16(numberOfSeats) : (int?)null,
                            IsAchCarrierAssociated = false,
                            ClassAvailability = GetClassAvailability(classChangeIndicator),
                            NativeAvailabilityResponseCode = numberOfSeats
                        });
                    }
                }
                segment.BookingClassAvailability = bookingClass.AsReadOnly();
            }
        }

        /// <summary>
        /// A–C give Available, D–E WaitlistClosed, F NotAvailable, G Waitlist and H NonParticipant.
        /// Any other letter, lowercase included since the pattern ignores case, stays OnRequest.
        /// </summary>
        private static ClassAvailability GetClassAvailability(string classAvailabilityIndicator)
        {
            var classAvailability = ClassAvailability.OnRequest;

            switch (classAvailabilityIndicator)
            {
                case "A":
                case "B":
                case "C":
                    classAvailability = ClassAvailability.Available;
                    break;
                case "D":
                case "E":
                    classAvailability = ClassAvailability.WaitlistClosed;
                    break;
                case "F":
                    classAvailability = ClassAvailability.NotAvailable;
                    break;
                case "G":
                    classAvailability = ClassAvailability.Waitlist;
                    break;
                case "H":
                    classAvailability = ClassAvailability.NonParticipant;
                    break;
            }

            return classAvailability;
        }

        /// <summary>
        /// Parses traffic restrictions to a local list of strings
        /// </summary>
        private static void ParseTrafficRestrictions(XmlNodeList trafficRestrictions)
        {
            var strRestrictions = new List<string>();
            foreach (XmlNode trafficRestriction in trafficRestrictions)
            {
                var trafficRestrictionLine = trafficRestriction.SelectSingleNode("TF");

                if (trafficRestrictionLine != null && !string.IsNullOrEmpty(trafficRestrictionLine.InnerText))
                {
                    // The first character of each non-empty TF text is dropped, so "XABC" becomes
                    // "ABC".
                    strRestrictions.Add(trafficRestrictionLine.InnerText.Substring(1));
                }
            }
        }

        /// <summary>
        /// Parses Comment texts to the current instance of the segment
        /// </summary>
        private static void ParseCommentTexts(XmlNodeList commentTexts, AirSegment segment)
        {
            var strTexts = new List<string>();
            foreach (XmlNode commentText in commentTexts)
            {
                var commentLine = commentText.SelectSingleNode("CT");

                // Only non-empty CT texts are kept, in document order.
                if (commentLine != null && !string.IsNullOrEmpty(commentLine.InnerText))
                {
                    strTexts.Add(commentLine.InnerText);
                }
            }
            // Replaces any earlier OperatedByText. If no CT text qualifies, it becomes an empty
            // read-only list.
            segment.OperatedByText = strTexts.AsReadOnly();
        }

        /// <summary>
        /// Parses flight service request response sent back from the Fenvato system.
        /// </summary>
        internal static void ParseFlightServiceRequest(AirSegment airSegment, XmlNode response, bool isAvailability = true)
        {
            // Availability mode reads the FSA children of this segment element. Otherwise "//FSF"
            // searches the whole document from its root, not just the nodes under response.
            var flightServiceNodes =
                isAvailability
                    ? response.SelectNodes("FSA")
                    : response.SelectNodes("//FSF");
            var legs = new List<AirSegmentLeg>();
            // Fields in order: origin, destination, two-letter day, leg departure time, departure
            // terminal, arrival time, day-change, arrival terminal, meal, aircraft-change,
            // three-character equipment, SSR, DOT, five-digit miles, then ground, elapsed and
            // accumulated times, codeshare carrier and flight number. Any trailing text is
            // captured as Errors.
            var regularExpression = new Regex(
                            @"^(?<Origin>[a-zA-Z]{3})" + //SFOOD.3A
                            @"(?<Destination>[a-zA-Z]{3})" + //SFOOD.3A
                            @"(?<DayofWeek>[a-zA-Z]{2})" +  //SFO_FLT.2X
                            @"(?<LegDepartureTime>[\d\s]{4})" + //CD.4N
                            @"(?<DepartureAirportTerminalCode>[\d\w\s]{2})" +  //2E
                            @"(?<LegArrivalTime>[\d\s]{4})" +   //CA.4N
                            @"(?<DayChangeInd>[-\dP\s#]{2})" + //1.2X
                            @"(?<ArrivalAirportTerminalCode>[\d\w\s]{2})" +  //2E
                            @"(?<MealServiceCode>[\d\w\s]{3})" +  //SFOMC.3A
                            @"(?<AircraftChangeInd>[\w\s]{1})" +
                            @"(?<EquipmentCode>[\w\d]{3})" +  //SFOEQ.3A
                            @"(?<SSR>[\w\d\s]{1})" + // 1A
                            @"(?<DOT>[\w\d\s]{1})" + // 1A
                            @"(?<LegMiles>[\d\s]{5})" +
                            @"(?<LegGroundTime>[\d\s]{4})" +
                            @"(?<LegElapsedTime>[\d\s]{4})" +
                            @"(?<FlightAccumulatedTime>[\d\s]{4})" +
                            @"(?<CodeShareCarrierCode>[\w\d\s]{3})" +
                            @"(?<CodeShareFlightNo>[\w\d\s]{3})" +
                            @"(?<Errors>[\w\d\s]*)" +
                            @"$", RegexOptions.IgnoreCase);

            if (flightServiceNodes != null)
            {
                // In availability mode each matching FSA overwrites Duration, EquipmentType and
                // the codeshare data, so the last matching FSA decides. Only the first FS child of
                // each FSA is matched here.
                foreach (XmlNode flightServiceNode in flightServiceNodes)
                {
                    //FS field
                    var flightService = flightServiceNode.SelectSingleNode("FS");

                    if (flightService != null)
                    {
                        var m = regularExpression.Match(flightService.InnerText);

                        if (m.Success)
                        {
                            var equipmentCode = m.Groups["EquipmentCode"].Value.Trim();
                            if (isAvailability)
                            {
                                var flightServices = flightServiceNode.SelectNodes("FS");
                                // With several FS lines, the last line's accumulated time gives
                                // the whole duration. With a single line, its own leg elapsed time
                                // is used.
                                if (flightServices != null && flightServices.Count > 1)
                                {
                                    var m2 = regularExpression.Match(flightServices[flightServices.Count - 1].InnerText);
                                    airSegment.Duration =
                                   m2.Groups["FlightAccumulatedTime"].Value.Trim().ToTimeSpan();
                                }
                                else
                                {
                                    airSegment.Duration =
                                        m.Groups["LegElapsedTime"].Value.Trim().ToTimeSpan();
                                }


                                // This replaces the equipment taken from the F string. The
                                // EquipmentCode group cannot be blank, so a successful match
                                // always yields equipment.
                                airSegment.EquipmentType = !string.IsNullOrEmpty(equipmentCode)
                                        ? new AirEquipment(equipmentCode) : null;

                                // A non-blank codeshare carrier marks the segment as operated by
                                // another carrier. OperatedBy, first set from the F vendor, is
                                // replaced, and CodeshareInfo records the operating flight number.
                                var codeshareCarrierCode = m.Groups["CodeShareCarrierCode"].Value.Trim();
                                if (!string.IsNullOrEmpty(codeshareCarrierCode))
                                {
                                    var codeshare = new CodeshareInfo()
                                    {
                                        OperatingCarrier = new AirVendor(codeshareCarrierCode),
                                        OperatingFlightNumber = m.Groups["CodeShareFlightNo"].Value.Trim()
                                    };
                                    airSegment.OperatedBy = new AirVendor(codeshareCarrierCode);
                                    airSegment.CodeshareInfo = codeshare;

                                    airSegment.IsOperatedByAnotherCarrier = true;
                                }
                            }
                            else
                            {
                                // "A" marks an aircraft change, as with the other indicators.
                                var aircraftChange = m.Groups["AircraftChangeInd"].Value.Trim() == "A";
                                // Outside availability mode, one leg is built per matching FSF,
                                // and the segment's Duration and EquipmentType are left alone.
                                var leg = new AirSegmentLeg
                                {
                                    Origin = new IataLocation(m.Groups["Origin"].Value.Trim(), LocationType.Airport),
                                    Destination = new IataLocation(m.Groups["Destination"].Value.Trim(), LocationType.Airport),
                                    OriginTerminal = m.Groups["DepartureAirportTerminalCode"].Value.Trim(),
                                    DestinationTerminal = m.Groups["ArrivalAirportTerminalCode"].Value.Trim(),
                                    Equipment = !string.IsNullOrEmpty(equipmentCode) ? new AirEquipment(equipmentCode) : null,
                                    //Time format adjusted to general time format
                                    FlightDuration = m.Groups["LegElapsedTime"].Value.Trim().ToTimeSpan(),
                                    ChangeOfGauge = aircraftChange
                                };
                                legs.Add(leg);
                            }
                        }
                    }
                }
            }
            // Legs are filled only outside availability mode; in availability mode they are set to
            // null.
            airSegment.Legs = !isAvailability ? legs.AsReadOnly() : null;
        }

    }

}
