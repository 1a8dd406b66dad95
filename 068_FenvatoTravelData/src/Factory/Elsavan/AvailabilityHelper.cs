/*
 * Builds the XML request fragments for air availability searches, for a follow-up "more
 * availability" call and for a flight service lookup, and turns the matching XML responses into
 * AirAvailabilityResponse, AirSegment, AirSegmentLeg and AirBookingClass objects. On the request
 * side, AddAvailabilityRequest is the entry point: it writes either a flight-specific request or a
 * general one under the caller's root node, and hands carriers, connection points, SCC data and
 * headline suppression to private helpers that append siblings to the same root. On the parsing
 * side, ParseAvailabilityResponse walks the AvailFlt nodes in document order and threads a shared
 * previous-segment reference through ParseSingleAirSegment to link connecting segments.
 * SetDependencyDataForAvailability separately summarises the requested carriers per leg into a
 * telemetry-style dictionary entry.
 */
namespace Fenvato.TravelData.Factory.Elsavan
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    using Fenvato.CommonLibrary.Helpers;
    using Fenvato.TravelData.Properties;
    using Fenvato.TravelData.Search;


    /// <summary>
    /// Availability search helpers
    /// </summary>
    internal static class AvailabilityHelper
    {
        #region Methods

        #region Internal

        /// <summary>
        /// Creates the availability request.
        /// </summary>
        /// <param name="availabilitySearch">
        /// The availability search.
        /// </param>
        /// <param name="rootNode">
        /// The root node.
        /// </param>
        /// <param name="ignoreSeatAvailability">
        /// If set to <c>true</c> then ignores seat availability, by setting a zero value.
        /// </param>
        internal static void AddAvailabilityRequest(AirAvailabilitySearch availabilitySearch, XmlNode rootNode, bool ignoreSeatAvailability = false)
        {
            // Validation runs before any node is added, so rootNode is not touched until the
            // search parameters have been checked.
            availabilitySearch.ValidateSearchParameters(true);

            XmlNode airAvailModificationsNode;

            // A specific airline switches to the flight-specific request shape, and the method
            // returns early. In that case the BIC filter, the general modifications, connection
            // points and carrier preferences are never written. Only SpecificAvailFlts,
            // SpecificAvailMods, SCCData and SuppressHeadline can appear.
            if (availabilitySearch.SpecificAirline != null)
            {
                var fltAryNode = rootNode.AddNode("SpecificAvailFlts");

                AddSpecificAvailabilityRequest(availabilitySearch, fltAryNode);

                var modsNode = rootNode.AddNode("SpecificAvailMods");

                AddSpecificAvailabilityModificationsRequest(availabilitySearch, modsNode);

                AddSccDataNodes(availabilitySearch, rootNode);

                SuppressHeadlineNodes(availabilitySearch, rootNode);

                return;
            }
            else if (char.IsLetter(availabilitySearch.SpecificClass) || availabilitySearch.SpecificClasses.Count > 0)
            {
                // Each requested booking class gets its own BICFilterInfo entry. For example,
                // SpecificClass 'Y' with SpecificClasses [B, M] yields three entries in the order
                // Y, B, M. All three carry the same AllowSmlrInd, because it comes from the single
                // AllowSimilarClass flag.
                var bicFilterNode = rootNode.AddNode("BICFilter");

                var bicFilterAryNode = bicFilterNode.AddNode("BICFilterAry");
                if (char.IsLetter(availabilitySearch.SpecificClass))
                {
                    var bicFilterInfoNode = bicFilterAryNode.AddNode("BICFilterInfo");

                    bicFilterInfoNode.AddNode("BIC", availabilitySearch.SpecificClass.ToString());
                    bicFilterInfoNode.AddNode("AllowSmlrInd", availabilitySearch.AllowSimilarClass);
                }

                // SpecificClasses is walked even when SpecificClass was written above, so a class
                // present in both places produces two identical BICFilterInfo entries.
                foreach (var specificClass in availabilitySearch.SpecificClasses)
                {
                    var bicFilterInfoNode = bicFilterAryNode.AddNode("BICFilterInfo");

                    bicFilterInfoNode.AddNode("BIC", specificClass.ToString());
                    bicFilterInfoNode.AddNode("AllowSmlrInd", availabilitySearch.AllowSimilarClass);
                }
            }

            // The choice of modification element depends on a direct access carrier:
            // AirVSpecificAvail with that carrier, or GenAvail without one. Every field added
            // below goes under whichever element was chosen here.
            if (availabilitySearch.DirectAccessCarrier != null)
            {
                airAvailModificationsNode = rootNode.AddNode("AirVSpecificAvail");

                // The direct access carrier is wrapped as an OnlySelectedCarrier preference and
                // written straight away. Its AirVPrefInd/AirVPrefs pair therefore sits on the root
                // just after AirVSpecificAvail. Any CarrierSearchItems are still added later by
                // AddCarriers, so both sets can appear.
                var carrier = new CarrierSearchItem(availabilitySearch.DirectAccessCarrier);
                var carriers = new List<CarrierSearchItem>() { carrier };
                AddAvailabilityCarriers(carriers, CarrierSearchType.OnlySelectedCarrier, rootNode);
                }
            else
            {
                airAvailModificationsNode = rootNode.AddNode("GenAvail");
            }

            // modifications node
            if (ignoreSeatAvailability)
            {
                // When seat availability is ignored, the fixed value "00" is sent regardless of
                // NumberOfPassengers.
                airAvailModificationsNode.AddNode("NumSeats", "00");
            }
            else
            {
                // With 3 passengers this writes "3". With 0 passengers no NumSeats element is
                // written at all.
                if (availabilitySearch.NumberOfPassengers > 0)
                {
                    airAvailModificationsNode.AddNode("NumSeats", availabilitySearch.NumberOfPassengers.ToString(DateTimeFormatInfo.InvariantInfo));
                }
            }

            // Class of service to search for
            if (availabilitySearch.ClassOfService != ClassOfService.Unknown)
            {
                // An Unknown class of service sends no Class element, leaving the service without
                // a class filter.
                airAvailModificationsNode.AddNode("Class", availabilitySearch.ClassOfService.ToCode());
            }

            // StartDt and StartPt are always written. Only the StartPtInd indicator varies with
            // the expand and auto-detect flags below.
            airAvailModificationsNode.AddNode("StartDt", availabilitySearch.DepartureDate.ToWebServiceDateString());
            airAvailModificationsNode.AddNode("StartPt", availabilitySearch.Origin.Code);

            // There is a precedence order for the origin indicator. ExpandOrigin forces "C".
            // Otherwise, if the factory may decide, the choice goes to
            // GetCityOrAirportForODIndicator ("B" or "C"). Otherwise the indicator follows whether
            // Origin is an airport ("A") or a city ("C").
            if (availabilitySearch.ExpandOrigin)
            {
                airAvailModificationsNode.AddNode("StartPtInd", "C");
            }
            else
            {
                if (availabilitySearch.AllowFactoryToDetermineCityOrAirportForOrigin)
                {
                    airAvailModificationsNode.AddNode("StartPtInd", AvailabilityHelper.GetCityOrAirportForODIndicator(availabilitySearch, true));
                }
                else
                {
                    // no expand, find exact match for city / airport
                    if (availabilitySearch.Origin.IsAirport)
                    {
                        airAvailModificationsNode.AddNode("StartPtInd", "A");
                    }
                    else
                    {
                        airAvailModificationsNode.AddNode("StartPtInd", "C");
                    }
                }
            }

            // The destination side applies the same three-way precedence as the origin, using the
            // Destination flags and location.
            airAvailModificationsNode.AddNode("EndPt", availabilitySearch.Destination.Code);

            if (availabilitySearch.ExpandDestination)
            {
                airAvailModificationsNode.AddNode("EndPtInd", "C");
            }
            else
            {
                if (availabilitySearch.AllowFactoryToDetermineCityOrAirportForDestination)
                {
                    airAvailModificationsNode.AddNode("EndPtInd", AvailabilityHelper.GetCityOrAirportForODIndicator(availabilitySearch, false));
                }
                else
                {
                    // no expand, find exact match for city / airport
                    if (availabilitySearch.Destination.IsAirport)
                    {
                        airAvailModificationsNode.AddNode("EndPtInd", "A");
                    }
                    else
                    {
                        airAvailModificationsNode.AddNode("EndPtInd", "C");
                    }
                }
            }

            // Each time bound is optional and written independently, so a window with only a start
            // or only an end is possible.
            if (availabilitySearch.Time != null)
            {
                airAvailModificationsNode.AddNode("StartTm", availabilitySearch.Time.ToHourMinuteString());
            }

            if (availabilitySearch.TimeWindowStart != null)
            {
                airAvailModificationsNode.AddNode("StartTmWnd", availabilitySearch.TimeWindowStart.ToHourMinuteString());
            }

            if (availabilitySearch.TimeWindowEnd != null)
            {
                airAvailModificationsNode.AddNode("EndTmWnd", availabilitySearch.TimeWindowEnd.ToHourMinuteString());
            }

            // TmWndInd is always present. It is "A" only for ByArrivalTime and "D" for every other
            // sort order.
            airAvailModificationsNode.AddNode("TmWndInd", availabilitySearch.SortOrder == ResultSortOrder.ByArrivalTime ? "A" : "D");

            if (availabilitySearch.IgnoreTravelScreenPreferences)
            {
                airAvailModificationsNode.AddNode("IgnoreTSPref", "Y");
            }

            // A SegmentsToRetieve value of zero omits MaxNumFlts, going by the helper's name.
            airAvailModificationsNode.AddNodeIfNotZero("MaxNumFlts", availabilitySearch.SegmentsToRetieve);

            // service settings
            airAvailModificationsNode.AddNode("IncNonStopDirectsInd", availabilitySearch.IncludeDirectNonstopFlights);
            // Each connection indicator combines a carrier-type flag with a connection-count flag.
            // For example, with IncludeOnlineConnections true, IncludeInterlineConnections false,
            // AllowOneConnection true and AllowTwoConnections false, only IncSingleOnlineConxInd
            // is true. The interline and double and triple indicators are all false.
            airAvailModificationsNode.AddNode("IncStopDirectsInd", availabilitySearch.IncludeDirectFlights);
            airAvailModificationsNode.AddNode("IncSingleOnlineConxInd", availabilitySearch.IncludeOnlineConnections && availabilitySearch.AllowOneConnection);
            airAvailModificationsNode.AddNode("IncSingleInterlineConxInd", availabilitySearch.IncludeInterlineConnections && availabilitySearch.AllowOneConnection);
            airAvailModificationsNode.AddNode("IncDoubleOnlineConxInd", availabilitySearch.IncludeOnlineConnections && availabilitySearch.AllowTwoConnections);
            airAvailModificationsNode.AddNode("IncDoubleInterlineConxInd", availabilitySearch.IncludeInterlineConnections && availabilitySearch.AllowTwoConnections);
            airAvailModificationsNode.AddNode("IncTripleOnlineConxInd", availabilitySearch.IncludeOnlineConnections && availabilitySearch.AllowThreeConnectionsAndMore);
            airAvailModificationsNode.AddNode("IncTripleInterlineConxInd", availabilitySearch.IncludeInterlineConnections && availabilitySearch.AllowThreeConnectionsAndMore);

            // Only the ground and train exclusion values send ExeTrains; any other
            // ExcludeTransportationType value sends nothing.
            if (availabilitySearch.ExcludeTransportationType == ExcludeTransportationType.GroundTransportation)
            {
                airAvailModificationsNode.AddNode("ExeTrains", "G");
            }
            else if (availabilitySearch.ExcludeTransportationType == ExcludeTransportationType.TrainTransportation)
            {
                airAvailModificationsNode.AddNode("ExeTrains", "T");
            }

            // Only three sort orders map to a SeqInd code. ByArrivalTime and any other value add
            // no SeqInd and are expressed only through TmWndInd above.
            switch (availabilitySearch.SortOrder)
            {
                case ResultSortOrder.ByDepartureTime:
                    airAvailModificationsNode.AddNode("SeqInd", "P");
                    break;
                case ResultSortOrder.ByJourneyTime:
                    airAvailModificationsNode.AddNode("SeqInd", "J");
                    break;
                case ResultSortOrder.ByFirstAvailable:
                    airAvailModificationsNode.AddNode("SeqInd", "F");
                    break;
            }

            if (availabilitySearch.WidenSearch)
            {
                airAvailModificationsNode.AddNode("WidenSearchWndInd", "B");
            }

            if (availabilitySearch.ExcludeCodeShareMarketingFlightOptions)
            {
                airAvailModificationsNode.AddNode("ExcCodeShareMktFlights", "Y");
            }

            // A search flagged as both a group search and an integrated group search sends "G",
            // because the group check comes first.
            if (availabilitySearch.IsGroupAvailabilitySearch)
            {
                airAvailModificationsNode.AddNode("GroupFltInd", "G");
            }
            else if (availabilitySearch.IsIntegratedGroupAvailabilitySearch)
            {
                airAvailModificationsNode.AddNode("GroupFltInd", "I");
            }

            // The order of siblings on the root follows from here. SuppressHeadline comes after
            // the modifications element, then the ConxPrefInd/ConxPref nodes, then SCCData, then
            // the AirVPrefInd/AirVPrefs pairs written by AddCarriers.
            SuppressHeadlineNodes(availabilitySearch, rootNode);

            // connection points
            if (availabilitySearch.ConnectionPoints.Count > 0)
            {
                // Connection point preferences are written only when at least one point was
                // supplied. AddConnectionPoints therefore always receives a non-empty collection
                // from this caller.
                AddConnectionPoints(availabilitySearch.ConnectionPoints, availabilitySearch.SpecifiedConnectionPointsShouldBeExcluded, availabilitySearch.SpecifiedRoutingOnlyUsingConnectionPoints, availabilitySearch.OverrideConnectionGroundTime, rootNode);
            }

            // SCCData is added here and in the flight-specific branch, so both request shapes
            // carry the SCC and channel identifiers when they are set.
            AddSccDataNodes(availabilitySearch, rootNode);

            // add carriers
            AddCarriers(availabilitySearch, rootNode);
        }

        /// <summary>
        /// Adds the SCCData wrapper only when at least one of SccId or ChannelId is non-blank.
        /// Blank here means null, empty or whitespace. Each child is then added by its own helper
        /// under the same rule, so a wrapper never appears empty.
        /// </summary>
        private static void AddSccDataNodes(AirAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            if (!string.IsNullOrWhiteSpace(availabilitySearch.SccId) || !string.IsNullOrWhiteSpace(availabilitySearch.ChannelId))
            {
                var sccDataNode = rootNode.AddNode("SCCData");
                AddSccId(availabilitySearch, sccDataNode);
                AddChannelId(availabilitySearch, sccDataNode);
            }
        }

        /// <summary>
        /// Adds ChannelID under the given node when ChannelId is non-blank. The node passed in is
        /// the SCCData wrapper, not the request root.
        /// </summary>
        private static void AddChannelId(AirAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            if (!string.IsNullOrWhiteSpace(availabilitySearch.ChannelId))
            {
                rootNode.AddNode("ChannelID", availabilitySearch.ChannelId);
            }
        }

        /// <summary>
        /// Adds SCCID under the given node when SccId is non-blank. It is called before
        /// AddChannelId, so SCCID precedes ChannelID inside SCCData.
        /// </summary>
        private static void AddSccId(AirAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            if (!string.IsNullOrWhiteSpace(availabilitySearch.SccId))
            {
                rootNode.AddNode("SCCID", availabilitySearch.SccId);
            }
        }

        /// <summary>
        /// Adds a SuppressHeadline wrapper with its ExcludeAdIndicator child only when
        /// ExcludeAdIndicator is non-blank. It is shared by both the general and the
        /// flight-specific request shapes.
        /// </summary>
        private static void SuppressHeadlineNodes(AirAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            if (!string.IsNullOrWhiteSpace(availabilitySearch.ExcludeAdIndicator))
            {
                var suppressHeadlineNode = rootNode.AddNode("SuppressHeadline");
                AddSuppressHeadlineIndicator(availabilitySearch, suppressHeadlineNode);
            }
        }

        /// <summary>
        /// Writes the ExcludeAdIndicator value into the SuppressHeadline wrapper. The blank check
        /// repeats the caller's, so it still holds if the method is reused elsewhere.
        /// </summary>
        private static void AddSuppressHeadlineIndicator(AirAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            if (!string.IsNullOrWhiteSpace(availabilitySearch.ExcludeAdIndicator))
            {
                rootNode.AddNode("ExcludeAdIndicator", availabilitySearch.ExcludeAdIndicator);
            }
        }

        /// <summary>
        /// Adds the additional air availability request.
        /// </summary>
        /// <param name="moreToken">
        /// The more token.
        /// </param>
        /// <param name="rootNode">
        /// The root node.
        /// </param>
        internal static void AddAdditionalAirAvailabilityRequest(string moreToken, XmlNode rootNode)
        {
            // A follow-up request carries nothing but the continuation token, nested as
            // AirAvailMods/MoreAvail/Tok. ParseAvailabilityResponse reads a response token from a
            // MoreToken/Tok element with the same Tok name.
            var airAvailModsNode = rootNode.AddNode("AirAvailMods");
            var moreAvailNode = airAvailModsNode.AddNode("MoreAvail");

            moreAvailNode.AddNode("Tok", moreToken);
        }

        /// <summary>
        /// Adds the specific availability request.
        /// </summary>
        /// <param name="airAvailabilitySearch">
        /// The air availability search parameters.
        /// </param>
        /// <param name="rootNode">
        /// The root node.
        /// </param>
        internal static void AddSpecificAvailabilityRequest(AirAvailabilitySearch airAvailabilitySearch, XmlNode rootNode)
        {
            // flight numbers array
            var fltAryNode = rootNode.AddNode("FltAry");

            // flt
            var fltNode = fltAryNode.AddNode("Flt");            
            fltNode.AddNode("StartDt", airAvailabilitySearch.DepartureDate.ToWebServiceDateString());
            fltNode.AddNode("StartAirp", airAvailabilitySearch.Origin.Code);
            fltNode.AddNode("EndAirp", airAvailabilitySearch.Destination.Code);
            fltNode.AddNode("FltNum", airAvailabilitySearch.SpecificFlightNumber);
            // OpSuf is written with no value; AirV dereferences SpecificAirline, which the calling
            // branch has already checked for null.
            fltNode.AddNode("OpSuf");
            fltNode.AddNode("AirV", airAvailabilitySearch.SpecificAirline.Code);
            fltNode.AddNode("Conx", "N");
        }

        /// <summary>
        /// Adds the specific availability modifications request.
        /// </summary>
        /// <param name="airAvailabilitySearch">
        /// The air availability search parameters.
        /// </param>
        /// <param name="rootNode">
        /// The root node.
        /// </param>
        internal static void AddSpecificAvailabilityModificationsRequest(AirAvailabilitySearch airAvailabilitySearch, XmlNode rootNode)
        {
            // NumSeats is passed as the raw passenger count here, unlike the general request,
            // which formats it or writes "00". Class is the single SpecificClass character; the
            // SpecificClasses list is not used in this shape.
            rootNode.AddNode("NumSeats", airAvailabilitySearch.NumberOfPassengers);
            rootNode.AddNode("Class", airAvailabilitySearch.SpecificClass.ToString());
            rootNode.AddNode("BusinessRulesAppInd", string.Empty);
            rootNode.AddNode("InhibitLinkStatus", string.Empty);
        }

        /// <summary>
        /// Creates the flight service request.
        /// </summary>
        /// <param name="airSegment">
        /// The air segment.
        /// </param>
        /// <param name="transactionVersion">
        /// The transaction version.
        /// </param>
        /// <returns>
        /// XmlNode parameter.
        /// </returns>
        internal static XmlNode CreateFlightServiceRequest(AirSegment airSegment, string transactionVersion)
        {
            // create the root element
            XmlNode rootNode = GeneralHelper.CreateRootNode("FlightService", transactionVersion);

            // mods element
            XmlNode flightServiceModsNode = rootNode.AddNode("InFltServiceMods");

            // request element
            XmlNode requestNode = flightServiceModsNode.AddNode("InFltServiceReq");

            // carrier
            requestNode.AddNode("AirV", airSegment.Carrier.Code);

            // flight number.  always 4 digits
            requestNode.AddNode("FltNum", airSegment.FlightNumber.ToString("0000", NumberFormatInfo.InvariantInfo));

            // start date / time
            requestNode.AddNode("StartDt", airSegment.StartDateTime.ToWebServiceDateString());

            // start point/airport
            requestNode.AddNode("StartCity", airSegment.Origin.Code);

            // end point/airport
            requestNode.AddNode("EndCity", airSegment.Destination.Code);

            // Returns a new, standalone root that is not attached to any caller's document. Its
            // FltNum is zero-padded to four digits with invariant formatting, so flight 12 becomes
            // "0012" and flight 1234 stays "1234".
            return rootNode;
        }

        /// <summary>
        /// Parses the Air Availability response into an AirAvailabilityResponse object
        /// </summary>
        /// <param name="airAvailNode">
        /// The air availability node.
        /// </param>
        /// <param name="airAvailabilitySearch">
        /// The air availability search.
        /// </param>
        /// <returns>
        /// Parsed info returned from the Air Availability webservice
        /// </returns>
        internal static AirAvailabilityResponse ParseAvailabilityResponse(XmlNode airAvailNode, AirAvailabilitySearch airAvailabilitySearch = null)
        {
            // A fresh response object is returned on every path. When no node is given, it carries
            // only the NoDisplayableFlights warning and none of the collections below are
            // assigned.
            var availability = new AirAvailabilityResponse();

            if (airAvailNode == null)
            {
                availability.WarningMessage = WarningMessage.NoDisplayableFlights;
                return availability;
            }

            // The alliance name is copied only when non-empty, so an empty element leaves
            // CarrierAllianceName at its default.
            string carrierAllianceName = airAvailNode.ToString("CarrierAlliance/CarrierAllianceName");

            if (!string.IsNullOrEmpty(carrierAllianceName))
            {
                availability.CarrierAllianceName = carrierAllianceName;
            }

            // parse info messages
            List<string> infoMessages = new List<string>();

            // The leading "//" makes this XPath search the whole owning document, not just
            // descendants of airAvailNode. AvailText nodes elsewhere in the response are therefore
            // collected too. Empty Text nodes are skipped.
            XmlNodeList infoMessageNodes = airAvailNode.SelectNodes("//AvailText/Text");

            foreach (XmlNode messageNode in infoMessageNodes)
            {
                if (!string.IsNullOrEmpty(messageNode.InnerText))
                {
                    infoMessages.Add(messageNode.InnerText);
                }
            }

            availability.InfoMessages = infoMessages.AsReadOnly();

            // parse TSDInfo
            ParseTravelScreenPreferences(ref availability, airAvailNode);

            // parse flights
            var segmentList = new List<AirSegment>();

            // Both tokens are read once and shared. The more-token goes on the response, and the
            // reference sell token is stamped onto every parsed segment.
            var token = airAvailNode.ToString("MoreToken/Tok");

            var referenceSellToken = airAvailNode.ToString("ReferenceSellToken/Tok");

            // The connection chain is carried between iterations through this variable.
            // ParseSingleAirSegment updates it by ref, so each segment can link to the one before
            // it when that one was marked as connecting.
            AirSegment previousSegment = null;

            // parse AvailFlt nodes (GenAvail)
            var availFltNodes = airAvailNode.SelectNodes("AvailFlt");

            // AvailFlt nodes are read as direct children in document order. That order matters,
            // because connection links and the sibling lookups for booking classes, status and
            // texts all depend on node position.
            foreach (XmlNode fltNode in availFltNodes)
            {
                // Flight detail parsing for each segment happens in ParseSingleAirSegment; a
                // malformed FltNum there makes int.Parse throw and aborts the whole response
                // parse.
                var seg = AvailabilityHelper.ParseSingleAirSegment(ref previousSegment, fltNode);
                seg.ReferenceSellToken = referenceSellToken;

                // The requested direct access carrier is copied onto each segment only when a
                // search object was supplied; otherwise the property keeps its default.
                if (airAvailabilitySearch != null)
                {
                    seg.DirectAccessCarrierRequested = airAvailabilitySearch.DirectAccessCarrier;
                }

                segmentList.Add(seg);
            }

            availability.MoreAvailabilityToken = token;
            availability.SegmentList = segmentList;

            // parse blacklisted airlines
            List<AirVendor> vendors = new List<AirVendor>();

            // Each AirV under AirBlackList/AirVAry becomes one AirVendor, and an absent blacklist
            // yields an empty read-only list rather than null.
            foreach (XmlNode airV in airAvailNode.SelectNodes("AirBlackList/AirVAry/AirV"))
            {
                vendors.Add(new AirVendor(airV.InnerText));
            }

            availability.BlacklistedCarriers = vendors.AsReadOnly();

            return availability;
        }

        /// <summary>
        /// Parses the flight service response.
        /// </summary>
        /// <param name="airSegment">
        /// The air segment.
        /// </param>
        /// <param name="response">
        /// The response.
        /// </param>
        internal static void ParseFlightServiceRequest(AirSegment airSegment, XmlNode response)
        {
            // As in ParseAvailabilityResponse, the "//" XPath searches the whole document for leg
            // data. Every InFltLegData element found becomes one leg, in document order.
            var legDataNodes = response.SelectNodes("//InFltLegData");

            var legList = new List<AirSegmentLeg>();

            // Each leg gets airport-typed origin and destination plus terminals. Equipment is set
            // only when Equip is non-empty, and duration is read from JrnyTm.
            foreach (XmlNode legDataNode in legDataNodes)
            {
                var leg = new AirSegmentLeg();

                leg.Origin = new IataLocation(legDataNode.ToString("StartCity"), LocationType.Airport);
                leg.Destination = new IataLocation(legDataNode.ToString("EndCity"), LocationType.Airport);

                leg.OriginTerminal = legDataNode.ToString("StTerm");
                leg.DestinationTerminal = legDataNode.ToString("EndTerm");

                if (!string.IsNullOrEmpty(legDataNode.ToString("Equip")))
                {
                    leg.Equipment = new AirEquipment(legDataNode.ToString("Equip"));
                }

                leg.FlightDuration = legDataNode.ToTimeSpan("JrnyTm");

                legList.Add(leg);
            }

            // Legs is replaced outright with the newly parsed list. Calling this twice for one
            // segment keeps only the second response's legs, and a response without leg data
            // leaves an empty list.
            airSegment.Legs = legList.AsReadOnly();

            // Only the first InFltCodeShare element in the document is used, via SelectSingleNode.
            var flightCodeShareNode = response.SelectSingleNode("//InFltCodeShare");

            if (flightCodeShareNode != null)
            {
                var marketingFlightName = flightCodeShareNode.ToString("CarrierName");

                // An existing OperatingFlightName is never overwritten. The code-share carrier
                // name fills it only when it is still empty and the response supplied a non-empty
                // name.
                if (string.IsNullOrEmpty(airSegment.OperatingFlightName) && !string.IsNullOrEmpty(marketingFlightName))
                {
                    airSegment.OperatingFlightName = marketingFlightName;
                }
            }
        }

        #endregion Internal

        #region Private

        /// <summary>
        /// Adds the carriers to exclude/include/exclusively search for
        /// </summary>
        /// <param name="availabilitySearch">
        /// The availability search.
        /// </param>
        /// <param name="rootNode">
        /// The root node.
        /// </param>
        private static void AddCarriers(AirAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            // Carrier preferences are emitted by search type in a fixed order:
            // OnlySelectedCarrier, IncludeCarrier, ExcludeCarrier, IncludeAllCarriers. This holds
            // regardless of the order of CarrierSearchItems. A type with no items writes nothing,
            // because AddAvailabilityCarriers returns on an empty list.
            if (availabilitySearch.CarrierSearchItems.Count > 0)
            {
                // carriers
                var exSelCarrierAll = availabilitySearch.CarrierSearchItems.Where(c => c.SearchType == CarrierSearchType.OnlySelectedCarrier);
                AddAvailabilityCarriers(exSelCarrierAll.ToList(), CarrierSearchType.OnlySelectedCarrier, rootNode);

                var carriersToInclude = availabilitySearch.CarrierSearchItems.Where(c => c.SearchType == CarrierSearchType.IncludeCarrier);
                AddAvailabilityCarriers(carriersToInclude.ToList(), CarrierSearchType.IncludeCarrier, rootNode);
                
                var carriersToExclude = availabilitySearch.CarrierSearchItems.Where(c => c.SearchType == CarrierSearchType.ExcludeCarrier);
                AddAvailabilityCarriers(carriersToExclude.ToList(), CarrierSearchType.ExcludeCarrier, rootNode);

                var carriersAll = availabilitySearch.CarrierSearchItems.Where(c => c.SearchType == CarrierSearchType.IncludeAllCarriers);
                AddAvailabilityCarriers(carriersAll.ToList(), CarrierSearchType.IncludeAllCarriers, rootNode);
            }
        }

        /// <summary>
        /// Parses the travel screen preferences.
        /// </summary>
        /// <param name="airAvailabilityResponse">
        /// The Air availability response.
        /// </param>
        /// <param name="airAvailNode">
        /// The air availability node.
        /// </param>
        private static void ParseTravelScreenPreferences(ref AirAvailabilityResponse airAvailabilityResponse, XmlNode airAvailNode)
        {
            // Sets TravelScreenPreferences only when a TSPrefs child exists; otherwise the
            // response property keeps its default.
            if (airAvailNode == null)
            {
                return;
            }

            var tsPrefsNode = airAvailNode.SelectSingleNode("TSPrefs");

            if (tsPrefsNode != null)
            {
                var travelScreenPreferences = new TravelScreenPreferences();

                travelScreenPreferences.PreferenceType = EnumHelper.ConvertToTravelScreenPreferenceType(tsPrefsNode.ToString("PrefType"));
                travelScreenPreferences.CarrierPreferenceType = EnumHelper.ConvertToTravelScreenCarrierPreferenceType(tsPrefsNode.ToString("AirVPrefInd"));

                // Preferred carriers are read from TSAirVPrefs under airAvailNode, not under the
                // TSPrefs node, so the two are siblings in the response.
                foreach (XmlNode airV in airAvailNode.SelectNodes("TSAirVPrefs/AirVAry/AirV"))
                {
                    travelScreenPreferences.Carriers.Add(new AirVendor(airV.InnerText));
                }

                travelScreenPreferences.AvoidPoint = tsPrefsNode.ToString("AvoidPt");
                travelScreenPreferences.RequiredStartPoint = tsPrefsNode.ToString("ReqStartPt");
                travelScreenPreferences.RequiredEndPoint = tsPrefsNode.ToString("ReqEndPt");
                // UpgradePreferenceExists is set from UpgradePref using "Y" as the value that
                // ToBool is given.
                travelScreenPreferences.UpgradePreferenceExists = tsPrefsNode.ToBool("UpgradePref", "Y");
                travelScreenPreferences.UpgradeClass = tsPrefsNode.ToString("UpgradeClass");

                int upgradeHours;
                // UpgradeHours is assigned only when the text parses as an integer. A missing or
                // non-numeric value leaves it at its default instead of throwing.
                if (int.TryParse(tsPrefsNode.ToString("UpgradeHrs"), out upgradeHours))
                {
                    travelScreenPreferences.UpgradeHours = upgradeHours;
                }

                airAvailabilityResponse.TravelScreenPreferences = travelScreenPreferences;
            }
        }

        /// <summary>
        /// Parses a single air segment
        /// </summary>
        /// <param name="previousSegment">
        /// The previous Segment.
        /// </param>
        /// <param name="availFltNode">
        /// The avail_flt node.
        /// </param>
        /// <returns>
        /// Parsed info
        /// </returns>
        private static AirSegment ParseSingleAirSegment(ref AirSegment previousSegment, XmlNode availFltNode)
        {
            // Builds one AirSegment from an AvailFlt node and from the sibling nodes that follow
            // it. It also updates the shared previousSegment, which ParseAvailabilityResponse uses
            // to link connecting segments.
            var airSegment = new AirSegment();

            airSegment.Carrier = new AirVendor(availFltNode.ToString("AirV"));
            // int.Parse has no fallback, so a non-numeric FltNum throws rather than producing a
            // default flight number.
            airSegment.FlightNumber = int.Parse(availFltNode.ToString("FltNum"), NumberFormatInfo.InvariantInfo);
            airSegment.Origin = new IataLocation(availFltNode.ToString("StartAirp"), LocationType.Airport);
            airSegment.Destination = new IataLocation(availFltNode.ToString("EndAirp"), LocationType.Airport);
            // Each date-time is built from two child elements, a date and a separate time.
            airSegment.StartDateTime = availFltNode.ToDateTime("StartDt", "StartTm");
            airSegment.EndDateTime = availFltNode.ToDateTime("EndDt", "EndTm");
            airSegment.NumberOfTechnicalStops = availFltNode.ToInt("NumStops");

            // EquipmentType is set only when Equip is non-empty. Otherwise it stays at its default
            // rather than holding an empty AirEquipment.
            if (!string.IsNullOrEmpty(availFltNode.ToString("Equip")))
            {
                airSegment.EquipmentType = new AirEquipment(availFltNode.ToString("Equip"));
            }

            // operating carrier
            if (!string.IsNullOrEmpty(availFltNode.ToString("OpAirV")))
            {
                airSegment.OperatedBy = new AirVendor(availFltNode.ToString("OpAirV"));
            }
            else if (availFltNode.NextSibling != null && availFltNode.NextSibling.Name == "OperatingCarrier")
            {
                // When no OpAirV code exists, a following OperatingCarrier sibling supplies free
                // text instead of a vendor code. The segment is then flagged as operated by
                // another carrier.
                var operatedByText = new List<string>();
                operatedByText.Add(availFltNode.NextSibling.InnerText);
                airSegment.OperatedByText = operatedByText.AsReadOnly();
                airSegment.IsOperatedByAnotherCarrier = true;
            }

            // OpAirVInd, when present, decides IsOperatedByAnotherCarrier last. A value other than
            // "Y" sets it false even if the OperatingCarrier sibling set it true above.
            if (!string.IsNullOrEmpty(availFltNode.ToString("OpAirVInd")))
            {
                if (availFltNode.ToString("OpAirVInd") == "Y")
                {
                    airSegment.IsOperatedByAnotherCarrier = true;
                }
                else
                {
                    airSegment.IsOperatedByAnotherCarrier = false;
                }
            }

            // on time performance
            var performance = availFltNode.ToString("Perf");
            // Performance defaults to "U" when Perf is absent. The values "0", "U" and "N" are
            // kept as-is, and anything else is right-padded to two characters with '0'. For
            // example, "8" becomes "80", while "75" stays "75".
            airSegment.Performance = "U";

            if (!string.IsNullOrEmpty(performance))
            {
                airSegment.Performance = performance == "0" || performance == "U" || performance == "N" ? performance : performance.PadRight(2, '0');
            }

            airSegment.OriginTerminal = availFltNode.ToString("StartTerminal");
            airSegment.DestinationTerminal = availFltNode.ToString("EndTerminal");

            int flightMinutes;
            // FltTm is read as whole minutes; "135" gives a Duration of 2 hours 15 minutes.
            // Non-numeric text leaves Duration unset.
            if (!string.IsNullOrEmpty(availFltNode.ToString("FltTm")) && int.TryParse(availFltNode.ToString("FltTm"), out flightMinutes))
            {
                airSegment.Duration = new TimeSpan(0, flightMinutes, 0);
            }

            int journeyMinutes;
            if (!string.IsNullOrEmpty(availFltNode.ToString("JrnyTm")) && int.TryParse(availFltNode.ToString("JrnyTm"), out journeyMinutes))
            {
                airSegment.JourneyTime = new TimeSpan(0, journeyMinutes, 0);
            }
                        
            // AvailabilitySource is read from InsideAvailOption and AvailabilityType from
            // AvailSource, so the element names do not line up with the property names.
            airSegment.AirportChange = availFltNode.ToBool("AirpChg");
            airSegment.AvailabilitySource = EnumHelper.ConvertToAirAvailabilitySource(availFltNode.ToString("InsideAvailOption"));
            airSegment.AvailabilityType = EnumHelper.ConvertToAirAvailabilityType(availFltNode.ToString("AvailSource"));
            airSegment.CarrierSpecificAvailabilityPossible = availFltNode.ToBool("DispOption");
            airSegment.LastSeatAvailabilityPossible = availFltNode.ToBool("LSAInd");

            // Only "E", case-insensitive, marks the segment e-ticket eligible. Every other value,
            // and an absent element, gives false.
            if (!string.IsNullOrEmpty(availFltNode.ToString("ETktEligibility")) && availFltNode.ToString("ETktEligibility").Equals("E", StringComparison.OrdinalIgnoreCase))
            {
                airSegment.IsETicketEligible = true;
            }
            else
            {
                airSegment.IsETicketEligible = false;
            }

            // connections work a bit funny in GDS. Previous segment signifies a connection to the subsequent segment, thus connection=N and then Y for the next segment
            if (previousSegment != null)
            {
                // Linking is two-way: the new segment points back to the previous one, and the
                // previous one points forward to the new one.
                airSegment.ConnectingFromSegment = previousSegment;
                previousSegment.ConnectingToSegment = airSegment;
            }

            // The chain is advanced for the next call. Take A (Conx Y), B (Conx N) and C in order.
            // B links back to A, and because B is N the chain resets, so C is not linked to B.
            if (!string.IsNullOrEmpty(availFltNode.ToString("Conx")) && availFltNode.ToString("Conx").Equals("Y", StringComparison.OrdinalIgnoreCase))
            {
                airSegment.Connection = true;
                previousSegment = airSegment;
            }
            else
            {
                airSegment.Connection = false;
                previousSegment = null;
            }

            // sponsored flights	
            airSegment.SponsoredFlightLineNumber = availFltNode.ToInt("SponsoredFltLineNum");

            // NeutralFlightLineNumber sometimes gets populated with empty nodes, if there is no NeutralFlightLineNumber, so we are setting null in that scenario
            if (!string.IsNullOrEmpty(availFltNode.ToString("NeutralFltLineNum")))
            {
                // ToInt is only called when NeutralFltLineNum has text, so an empty element leaves
                // the property at its default.
                airSegment.NeutralFlightLineNumber = availFltNode.ToInt("NeutralFltLineNum");
            }

            // for the display of airsegments that have sponsored info we need to check for 2 conditions:
            // 1. need to ensure SponsoredFlightLineNumber is set
            // 2. need to ensure NeutralFlightLineNumber is set to 0 
            if ((airSegment.SponsoredFlightLineNumber > 0) && airSegment.NeutralFlightLineNumber == 0)
            {
                // A segment counts as sponsored only when it has a positive sponsored line number
                // and its neutral line number equals 0.
                airSegment.IsSponsoredFlight = true;
            }

            airSegment.SponsoredFlightDatabaseKey = availFltNode.ToString("SponsoredFltKey");

            // deals
            airSegment.IsApprovalRequired = availFltNode.ToBool("DEI201");
            // IsApprovalRequired comes from DEI201 and IsAdditionalDataRequired from DEI504.
            airSegment.IsAdditionalDataRequired = availFltNode.ToBool("DEI504");

            // group flights
            airSegment.IsGroupFlight = availFltNode.ToBool("GroupFltInd");

            // parse booking class availability
            AvailabilityBookingClasses(availFltNode, airSegment);

            // Flight status, booking classes, flight texts and group data all live in sibling
            // nodes that follow the AvailFlt node. SpecificSibling is given the target name and
            // "AvailFlt" as its two names.
            var flightStatusNode = availFltNode.SpecificSibling("FltAvailStatus", "AvailFlt");
            if (flightStatusNode != null)
            {
                airSegment.FlightStatus = EnumHelper.ConvertToFlightStatus(flightStatusNode.ToString("Status"));
            }

            // some segments have multiple "FltText" nodes. Parse ALL of them in a loop until there are no more
            var flightRelatedMessagesNode = availFltNode.SpecificSibling("FltText", "AvailFlt");

            // The list stays empty when there is no FltText node. The loop repeats SpecificSibling
            // from each found node and stops at the first null.
            var flightRelatedMessages = new List<string>();

            while (flightRelatedMessagesNode != null)
            {
                flightRelatedMessages.Add(flightRelatedMessagesNode.ToString("Text"));

                flightRelatedMessagesNode = flightRelatedMessagesNode.SpecificSibling("FltText", "AvailFlt");
            }

            airSegment.FlightRelatedMessages = flightRelatedMessages.AsReadOnly();

            // get GroupsData
            if (airSegment.IsGroupFlight)
            {
                // GroupsData is looked up only for segments whose GroupFltInd marked them as group
                // flights; group fields on other segments stay at their defaults.
                var groupsDataNode = availFltNode.SpecificSibling("GroupsData", "AvailFlt");

                if (groupsDataNode != null)
                {
                    airSegment.GroupSpaceIdentifier = groupsDataNode.ToString("GroupSpaceIdentification");
                    airSegment.GroupName = groupsDataNode.ToString("GroupName");
                    airSegment.GroupPassiveInventory = groupsDataNode.ToString("GroupPassiveInventory");
                    airSegment.GroupVendorLocator = groupsDataNode.ToString("VendorLocator");
                }
            }

            return airSegment;
        }

        /// <summary>
        /// Add connection points
        /// </summary>
        /// <param name="connectionPoints">
        /// The connection points.
        /// </param>
        /// <param name="excludeConnectionPoints">
        /// set true if airports are to be excluded
        /// </param>
        /// <param name="specifiedRoutingOnlyUsingConnectionPoints">
        /// if routing only using connection points
        /// </param>
        /// <param name="overrideConnectionGroundTime">
        /// The override connection ground time.
        /// </param>
        /// <param name="rootNode">
        /// The root node.
        /// </param>
        private static void AddConnectionPoints(Collection<ConnectionPointSearchItem> connectionPoints, bool excludeConnectionPoints, bool specifiedRoutingOnlyUsingConnectionPoints, int overrideConnectionGroundTime, XmlNode rootNode)
        {
            // ConxPrefInd
            var exclusionNode = rootNode.AddNode("ConxPrefInd");
            // For the IncExc value, exclusion wins over routing-only. If both flags are set, "E"
            // is sent and "R" is not. "I" is the fallback when neither is set.
            if (excludeConnectionPoints)
            {
                exclusionNode.AddNode("IncExc", "E"); // the points should not be stop points
            }
            else if (specifiedRoutingOnlyUsingConnectionPoints)
            {
                exclusionNode.AddNode("IncExc", "R"); // the points should be ONLY stop points
            }
            else
            {
                exclusionNode.AddNode("IncExc", "I"); // the points should be stop points
            }

            // GroundTmOverride
            if (overrideConnectionGroundTime > 0)
            {
                // A ground time override is sent only when positive, zero-padded to three digits
                // with invariant formatting. For example, 45 becomes "045" and 120 stays "120".
                exclusionNode.AddNode("GroundTmOverride", overrideConnectionGroundTime.ToString("000", NumberFormatInfo.InvariantInfo));
            }

            // ConxPref
            var conxPrefNode = rootNode.AddNode("ConxPref");

            // PtAry
            var ptAryNode = conxPrefNode.AddNode("PtAry");

            // add each connection point
            foreach (var connectionPoint in connectionPoints)
            {
                // Each point becomes one PtInfo entry in input order. Airports are sent with
                // CityOrAirpInd "B" and cities with "C", and each mid-point position flag becomes
                // "Y" or "N".
                var ptInfoNode = ptAryNode.AddNode("PtInfo");
                ptInfoNode.AddNode("Pt", connectionPoint.Location.Code);

                if (connectionPoint.Location.IsAirport)
                {
                    ptInfoNode.AddNode("CityOrAirpInd", "B");
                }
                else
                {
                    ptInfoNode.AddNode("CityOrAirpInd", "C");
                }

                ptInfoNode.AddNode("EligibleAs1stMidPtInd", connectionPoint.AllowAsFirstPoint ? "Y" : "N");
                ptInfoNode.AddNode("EligibleAs2ndMidPtInd", connectionPoint.AllowAsSecondPoint ? "Y" : "N");
                ptInfoNode.AddNode("EligibleAs3rdMidPtInd", connectionPoint.AllowAsThirdPoint ? "Y" : "N");
            }
        }

        /// <summary>
        /// Adds the availability carrier nodes to the root node
        /// </summary>
        /// <param name="carrierSearchItems">
        /// The list of carriers to add.
        /// </param>
        /// <param name="searchType">
        /// The search type.
        /// </param>
        /// <param name="rootNode">
        /// The root node.
        /// </param>
        private static void AddAvailabilityCarriers(List<CarrierSearchItem> carrierSearchItems, CarrierSearchType searchType, XmlNode rootNode)
        {
            // Both null and empty lists return without writing. AddCarriers can therefore call
            // this for every search type unconditionally.
            if (carrierSearchItems == null || carrierSearchItems.Count == 0)
            {
                return;
            }

            // Items are grouped by LegNumber, and each group produces its own AirVPrefInd plus
            // AirVPrefs pair on the root. For example, items on legs 0 and 1 produce two pairs, in
            // the order the groups first appear.
            var groupedCarrierLegs = carrierSearchItems.GroupBy(x => x.LegNumber);

            foreach (var groupedLeg in groupedCarrierLegs)
            {
                // The search type sets both codes. Exclude gives E/Y, Include gives I/N,
                // OnlySelected gives O/N and IncludeAll gives I/Y. Any other type writes an
                // AirVPrefInd with neither child.
                var airVPrefIndNode = rootNode.AddNode("AirVPrefInd");
                if (searchType == CarrierSearchType.ExcludeCarrier)
                {
                    airVPrefIndNode.AddNode("AirVIncExcInd", "E");
                    airVPrefIndNode.AddNode("RelaxAirVPref", "Y");
                }
                else if (searchType == CarrierSearchType.IncludeCarrier)
                {
                    airVPrefIndNode.AddNode("AirVIncExcInd", "I");
                    airVPrefIndNode.AddNode("RelaxAirVPref", "N");
                }
                else if (searchType == CarrierSearchType.OnlySelectedCarrier)
                {
                    airVPrefIndNode.AddNode("AirVIncExcInd", "O");
                    airVPrefIndNode.AddNode("RelaxAirVPref", "N");
                }
                else if (searchType == CarrierSearchType.IncludeAllCarriers)
                {
                    airVPrefIndNode.AddNode("AirVIncExcInd", "I");
                    airVPrefIndNode.AddNode("RelaxAirVPref", "Y");
                }

                // SectorNum is written only for leg numbers of zero or more, so a negative
                // LegNumber produces a preference without a sector.
                if (groupedLeg.Key >= 0)
                {
                    airVPrefIndNode.AddNode("SectorNum", groupedLeg.Key.ToString(NumberFormatInfo.InvariantInfo));
                }

                // AirVPrefs is added as a sibling of AirVPrefInd on the root, not as its child.
                // Each indicator is immediately followed by its carrier list.
                var airVPrefsNode = rootNode.AddNode("AirVPrefs");
                var airVAryNode = airVPrefsNode.AddNode("AirVAry");

                foreach (var carrierSearchItem in groupedLeg)
                {
                    if (airVPrefIndNode != null)
                    {
                        if (carrierSearchItem.Carriers.Any(carrier => carrier.Code.Contains("/*")) && airVPrefIndNode.Attributes != null)
                        {
                            var relaxAirVPrefNode = airVPrefIndNode.SelectSingleNode("RelaxAirVPref");
                            if (relaxAirVPrefNode != null && relaxAirVPrefNode.InnerText == "Y")
                            {
                                relaxAirVPrefNode.InnerText = "N";
                            }
                        }
                    }

                    // Every carrier of every item in the group is flattened into one AirVAry, each
                    // as its own AirVInfo entry.
                    foreach (var carrier in carrierSearchItem.Carriers)
                    {
                        var airVInfoNode = airVAryNode.AddNode("AirVInfo");
                        airVInfoNode.AddNode("AirV", carrier.Code);
                    }
                }
            }
        }

        /// <summary>
        /// Parses the booking class availability on the avail flight node.   Should return 0 or more.
        /// </summary>
        /// <param name="flightNode">
        /// The segment node.
        /// </param>
        /// <param name="segment">
        /// The segment.
        /// </param>
        private static void AvailabilityBookingClasses(XmlNode flightNode, AirSegment segment)
        {
            // Booking classes are read from a following sibling of the flight node. A flight with
            // no sibling after it therefore gets no BookingClassAvailability, and the
            // property keeps its default.
            if (flightNode.NextSibling == null)
            {
                return;
            }

            // Booking classes come from the BICAvail node that SpecificSibling finds, not from
            // children of the AvailFlt node. When none is found, BookingClassAvailability also
            // keeps its default.
            var bicAvailNode = flightNode.SpecificSibling("BICAvail", "AvailFlt");

            if (bicAvailNode == null)
            {
                return;
            }

            // Each BICStatus entry becomes one AirBookingClass, in document order. An empty
            // BICStatusAry gives an empty read-only list.
            var bicStatusNodes = bicAvailNode.SelectNodes("BICStatusAry/BICStatus");

            var bicAvails = new List<AirBookingClass>();

            foreach (XmlNode bicStatusNode in bicStatusNodes)
            {
                AirBookingClass bic = new AirBookingClass();

                bic.BookingClass = bicStatusNode.ToString("BIC");
                bic.NativeAvailabilityResponseCode = bicStatusNode.ToString("Status");

                if (!string.IsNullOrEmpty(bic.NativeAvailabilityResponseCode))
                {
                    // parsed value is not always the same length for certain values, for example " L" instead of "L"
                    bic.NativeAvailabilityResponseCode = bic.NativeAvailabilityResponseCode.Trim();
                }

                int numVal;
                // A numeric status sets NumericAvailability and decides availability by sign: "4"
                // gives Available and "0" gives NotAvailable.
                if (int.TryParse(bicStatusNode.ToString("Status"), out numVal))
                {
                    bic.NumericAvailability = numVal;

                    if (numVal > 0)
                    {
                        bic.ClassAvailability = ClassAvailability.Available;
                    }
                    else
                    {
                        bic.ClassAvailability = ClassAvailability.NotAvailable;
                    }
                }
                else
                {
                    bic.NumericAvailability = null;

                    // An empty status means Available, with NumericAvailability null.
                    if (string.IsNullOrEmpty(bicStatusNode.ToString("Status")))
                    {
                        bic.ClassAvailability = ClassAvailability.Available;
                    }
                    else
                    {
                            // Letter codes are trimmed and matched case-insensitively. A and C map
                            // to Available and NotAvailable, L to Waitlist, X to Cancelled, N to
                            // NotAvailable and R to OnRequest.
                            string code = bicStatusNode.ToString("Status").Trim();

                        if (code.Equals("A", StringComparison.OrdinalIgnoreCase))
                        {
                            bic.ClassAvailability = ClassAvailability.Available;
                        }
                        else if (code.Equals("C", StringComparison.OrdinalIgnoreCase))
                        {
                            bic.ClassAvailability = ClassAvailability.NotAvailable;
                        }
                        else if (code.Equals("L", StringComparison.OrdinalIgnoreCase))
                        {
                            bic.ClassAvailability = ClassAvailability.Waitlist;
                        }
                        else if (code.Equals("X", StringComparison.OrdinalIgnoreCase))
                        {
                            bic.ClassAvailability = ClassAvailability.Cancelled;
                        }
                        else if (code.Equals("N", StringComparison.OrdinalIgnoreCase))
                        {
                            bic.ClassAvailability = ClassAvailability.NotAvailable;
                        }
                        else if (code.Equals("R", StringComparison.OrdinalIgnoreCase))
                        {
                            bic.ClassAvailability = ClassAvailability.OnRequest;
                        }
                        else
                        {
                            // Any other non-numeric code, such as "Q", maps to Unknown.
                            // NumericAvailability stays null in that case.
                            bic.ClassAvailability = ClassAvailability.Unknown;
                        }
                    }
                }

                bicAvails.Add(bic);
            }

            // The list is assigned only after every BICStatus is processed, so the property is set
            // once with the complete set.
            segment.BookingClassAvailability = bicAvails.AsReadOnly();
        }

        /// <summary>
        /// Set dependency data
        /// </summary>
        /// <param name="dependencyDataCustomDimensionProperties">
        /// The dependency data Custom properties.
        /// </param>
        /// <param name="search">
        /// The search model containing carrier info. for calculating dependency data.
        /// </param>
        internal static void SetDependencyDataForAvailability(IDictionary<string, object> dependencyDataCustomDimensionProperties, AirAvailabilitySearch search)
        {
            // Builds a pipe-separated count of requested carriers per leg and stores it under
            // NUMBER_AIRLINE_CODE_AIR_AVAIL. Nothing is written when the dictionary is null, when
            // there are no carrier items, or when the key already exists.
            string carriersBreakingDownByLegSearchString = string.Empty;
            if (dependencyDataCustomDimensionProperties == null)
            {
                return;
            }

            if (search == null || search.CarrierSearchItems == null || search.CarrierSearchItems.Count == 0)
            {
                return;
            }

            // Items are grouped by LegNumber, and the highest leg number sets how many positions
            // the string has.
            var legWiseAirlines = search.CarrierSearchItems.GroupBy(x => x.LegNumber).ToList();
            int totalLegs = legWiseAirlines.Max(csi => csi.Key);

            // Legs from 0 up to the highest leg number are visited. A leg with carriers appends
            // "count|". A missing leg after leg 0 appends only "|", and a missing leg 0 appends
            // nothing.
            for (int legIndex = 0; legIndex <= totalLegs; legIndex++)
            {
                var legAirlines = legWiseAirlines.FirstOrDefault(csig => csig.Key == legIndex);

                if (legAirlines == null)
                {
                    // adding "|" separator for legs without a specific airline requested, when other legs have one
                    if (legIndex != 0)
                    {
                        carriersBreakingDownByLegSearchString += "|";
                    }

                    continue;
                }

                // The count is of carriers, not items. Two items on one leg with 2 and 1 carriers
                // count as 3.
                var airlineCountForLeg = legAirlines.SelectMany(carrierSearchItem => carrierSearchItem.Carriers).Count();
                carriersBreakingDownByLegSearchString += $"{airlineCountForLeg}|";
            }

            // The trailing separator is trimmed before storing. For example, leg 0 with 2
            // carriers, leg 1 with none and leg 2 with 1 builds "2||1|" and stores "2||1".
            if (!string.IsNullOrEmpty(carriersBreakingDownByLegSearchString) && !carriersBreakingDownByLegSearchString.Equals("|") &&
                !dependencyDataCustomDimensionProperties.ContainsKey(NonLocalizableResources.NUMBER_AIRLINE_CODE_AIR_AVAIL))
            {
                dependencyDataCustomDimensionProperties.Add(NonLocalizableResources.NUMBER_AIRLINE_CODE_AIR_AVAIL, carriersBreakingDownByLegSearchString.TrimEnd('|'));
            }
        }

        /// <summary>
        /// Gets the city or airport indicator for the origin or destination.
        /// </summary>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <param name="isOrigin">if set to <c>true</c> [is origin].</param>
        /// <returns>
        /// returns B or C
        /// </returns>
        internal static string GetCityOrAirportForODIndicator(AirAvailabilitySearch availabilitySearch, bool isOrigin)
        {
            // The relaxed "C" indicator needs all three conditions together: the specific Gds
            // value, the literal transaction source "AIR_AVAILABILITY_CRYPTIC", and an origin code
            // of SHA, SEL or PVG. Any other combination returns "B".
            if (isOrigin)
            {
                // Only supply the "C" / relaxed city searching in SHA, SEL or PVG.
                return availabilitySearch.GdsType == Gds.Apollo &&
                       availabilitySearch.TransactionSource == "AIR_AVAILABILITY_CRYPTIC" &&
                       (availabilitySearch.Origin.Code == "SHA" || availabilitySearch.Origin.Code == "SEL" || availabilitySearch.Origin.Code == "PVG")
                    ? "C"
                    : "B";
            }

            // The destination check mirrors the origin check, using Destination.Code instead.
            // Under the same Gds and transaction source, a destination of PVG gives "C" and any
            // other code gives "B".
            return availabilitySearch.GdsType == Gds.Apollo &&
                   availabilitySearch.TransactionSource == "AIR_AVAILABILITY_CRYPTIC" &&
                   (availabilitySearch.Destination.Code == "SHA" || availabilitySearch.Destination.Code == "SEL" || availabilitySearch.Destination.Code == "PVG")
                ? "C"
                : "B";
        }

        #endregion Private

        #endregion Methods
    }
}
