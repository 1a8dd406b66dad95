/*
 * Builds SeatMap XML requests for air and rail travel and parses the replies into SeatMapResponse
 * and SeatMap objects. Air requests use only the first segment of the SeatMapRequest. Rail
 * requests reuse the air request and add a padded coach number. In air replies, rows and seats are
 * read as flat siblings that follow each AirConfigDetails node. Each row's columns come from the
 * ColDef string, and rows are split into upper-deck and main-deck maps and copied once per
 * passenger. Rail parsing first lists the coaches whose seat maps are available, then turns a
 * single coach reply into one SeatMap. FindSiblingNodeUntil relies on document order, because it
 * stops at the next group's header node.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Seating;
using Fenvato.TravelData.Properties;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Elsavan
{
    using Seat = Fenvato.TravelData.Domain.Seating.Seat;
    using SeatMapResponse = Fenvato.TravelData.Response.SeatMapResponse;
    /// <summary>
    /// Seat Map Helper.
    /// </summary>
    internal static class SeatMapHelper
    {
        /// <summary>
        /// Create air seat map request.
        /// </summary>
        /// <param name="seatMapRequest">The seat map request.</param>
        /// <param name="version">The implementation version.</param>
        /// <returns>The hostDoc node.</returns>
        internal static XmlNode CreateSeatMapRequest(SeatMapRequest seatMapRequest, string version)
        {
            // Only AirSegments[0] is sent; a null request or an empty segment list returns null.
            if (seatMapRequest != null && seatMapRequest.AirSegments != null && seatMapRequest.AirSegments.Count > 0)
            {
                var airSegment = seatMapRequest.AirSegments[0];
                var date = airSegment.StartDateTime;
                var rootNode = GeneralHelper.CreateRootNode("SeatMap", version);
                var seatMapMods = rootNode.AddNode("SeatMapMods");
                var airRailSegReq = seatMapMods.AddNode("AirRailSegReq");
                airRailSegReq.AddNode("Vnd", airSegment.Carrier.Code);
                airRailSegReq.AddNode("FltNum", airSegment.FlightNumber);
                airRailSegReq.AddNode("Dt", date.ToWebServiceDateString());
                airRailSegReq.AddNode("StartAirp", airSegment.Origin.Code);
                airRailSegReq.AddNode("EndAirp", airSegment.Destination.Code);
                airRailSegReq.AddNode("ChargeableSeatAllowd", false);
                airRailSegReq.AddNode("BIC", airSegment.BookingClass);

                // NumParty is the passenger count, or the string "1" when there are no passengers.
                if (seatMapRequest.Passengers != null && seatMapRequest.Passengers.Count > 0)
                {
                    airRailSegReq.AddNode("NumParty", seatMapRequest.Passengers.Count);
                }
                else
                {
                    airRailSegReq.AddNode("NumParty", "1");
                }

                return rootNode;
            }

            return null;
        }

        /// <summary>
        /// Create rail seat map request.
        /// </summary>
        /// <param name="seatMapRequest">The seat map request.</param>
        /// <param name="coachNumber">The coach number.</param>
        /// <param name="version">The implementation version.</param>
        /// <returns>The hostDoc node.</returns>
        internal static XmlNode CreateRailSeatMapRequest(SeatMapRequest seatMapRequest, int coachNumber, string version)
        {
            // The rail request is the air request plus a CoachNum element, so it is null under the
            // same conditions.
            XmlNode railSeatMapRequest = CreateSeatMapRequest(seatMapRequest, version);
            if (railSeatMapRequest != null)
            {
                var airRailSegReqNode = railSeatMapRequest.SelectSingleNode("//AirRailSegReq");
                if (airRailSegReqNode != null)
                {
                    // The coach number is left-padded with zeros to four characters: coach 7
                    // becomes "0007", while 12345 stays as it is.
                    airRailSegReqNode.AddNode("CoachNum", coachNumber.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                }
            }

            return railSeatMapRequest;
        }

        /// <summary>
        /// Returns SeatMapResponse.
        /// </summary>
        /// <param name="response">Response</param>
        /// <param name="seatMapRequest">the seat map request</param>
        /// <param name="segmentNumber">Segment number</param>
        /// <returns>SeatMapResponse</returns>
        internal static SeatMapResponse ParseSeatMapResponse(
            XmlNode response,
            SeatMapRequest seatMapRequest,
            int segmentNumber)
        {
            // The response starts with ClassOfService.Unknown and gains segments and seat maps
            // only from the branches below.
            var seatMapResponse = new SeatMapResponse(ClassOfService.Unknown);
            if (response != null)
            {
                var seatMapNode = response.SelectSingleNode("//SeatMap");
                if (seatMapNode != null)
                {
                    var airSegmentNode = seatMapNode.SelectSingleNode("SegDetails");
                    if (airSegmentNode != null)
                    {
                        // ParseSegmentDetails sets both start and end from the single Dt element,
                        // so they are replaced with the request's first-segment times when the
                        // request has a segment.
                        var airSegment = ParseSegmentDetails(airSegmentNode, segmentNumber);
                        if (seatMapRequest != null && seatMapRequest.AirSegments != null && seatMapRequest.AirSegments.Count > 0)
                        {
                            airSegment.StartDateTime = seatMapRequest.AirSegments[0].StartDateTime;
                            airSegment.EndDateTime = seatMapRequest.AirSegments[0].EndDateTime;
                        }

                        seatMapResponse.AddAirSegment(airSegment);
                    }
                    else if (seatMapRequest != null && seatMapRequest.AirSegments != null && seatMapRequest.AirSegments.Count > 0)
                    {
                        seatMapResponse.AddAirSegment(ParseRequestSegementDetails(seatMapRequest.AirSegments[0]));
                    }

                    // This path starts with "//", so it searches the whole document and only
                    // decides whether seat details are parsed; the parsing itself starts from
                    // seatMapNode.
                    var airRowDetailsNode = seatMapNode.SelectSingleNode("//AirRowDetails");
                    if (airRowDetailsNode != null)
                    {
                        seatMapResponse.AddSeatMap(ParseSeatMapDetails(seatMapNode, segmentNumber, seatMapRequest.Passengers));
                    }
                }
                else if (seatMapRequest != null && seatMapRequest.AirSegments != null && seatMapRequest.AirSegments.Count > 0)
                {
                    seatMapResponse.AddAirSegment(ParseRequestSegementDetails(seatMapRequest.AirSegments[0]));
                }

                seatMapResponse.AddPassenger(seatMapRequest.Passengers);
            }

            return seatMapResponse;
        }

        /// <summary>
        /// Returns AirSegment.
        /// </summary>
        /// <param name="airSegmentNode">Air Segment node</param>
        /// <param name="segmentNumber">Segment number</param>
        /// <returns>AirSegment</returns>
        internal static AirSegment ParseSegmentDetails(XmlNode airSegmentNode, int segmentNumber)
        {
            var airSegment = new AirSegment();
            airSegment.Carrier = new AirVendor(airSegmentNode.ToString("Vnd"));
            airSegment.FlightNumber = airSegmentNode.ToInt("FltNum");
            airSegment.StartDateTime = airSegmentNode.ToDate("Dt");
            // The end time comes from the same Dt element as the start time.
            airSegment.EndDateTime = airSegmentNode.ToDate("Dt");
            airSegment.BookingClass = airSegmentNode.ToString("BIC");
            airSegment.Origin = new IataLocation(airSegmentNode.ToString("StartAirp"), LocationType.Airport);
            airSegment.Destination = new IataLocation(airSegmentNode.ToString("EndAirp"), LocationType.Airport);
            // The key is the caller's segment number as an invariant string, for example 2 becomes
            // "2".
            airSegment.Key = segmentNumber.ToString(CultureInfo.InvariantCulture);
            // Segments parsed from the reply are marked Economy, while segments copied from the
            // request stay Unknown.
            airSegment.ClassOfService = ClassOfService.Economy;
            return airSegment;
        }

        /// <summary>
        /// Return Rail SeatMap.
        /// </summary>
        /// <param name="seatMapResponse">seatMapResponse</param>
        /// <param name="segmentNumber">segmentNumber</param>
        /// <returns>Rail SeatMap</returns>
        internal static SeatMap ParseRailSeatMapResponse(XmlNode seatMapResponse, int segmentNumber)
        {
            SeatMap seatMap = null;
            if (seatMapResponse != null)
            {
                // Both CoachNum and CoachType must exist somewhere in the reply, and CoachNum must
                // parse as an integer; otherwise the result is null.
                var coachNumberNode = seatMapResponse.SelectSingleNode("//CoachNum");
                var coachTypeNode = seatMapResponse.SelectSingleNode("//CoachType");
                if (coachNumberNode != null && coachTypeNode != null)
                {
                    if (int.TryParse(coachNumberNode.InnerText, out int coachNumber))
                    {
                        string coachType = coachTypeNode.InnerText;
                        seatMap = ParseCoachSeatMap(
                                            seatMapResponse,
                                            segmentNumber,
                                            coachNumber,
                                            coachType);
                    }
                }
            }

            return seatMap;
        }

        /// <summary>
        /// Returns a list of coach numbers.
        /// </summary>
        /// <param name="response">the result of the rail coaches availability despite</param>
        /// <returns>a list of coach numbers</returns>
        internal static List<int> ParseCoachesList(XmlNode response)
        {
            List<int> coaches = null;
            // A reply with no child nodes gives null, while a reply with children but no available
            // coach gives an empty list.
            if (response.HasChildNodes)
            {
                coaches = new List<int>();
                var railCoachDetailNodes = response.SelectNodes("//RailCoachDetails");
                if (railCoachDetailNodes != null)
                {
                    foreach (XmlNode railCoachDetailNode in railCoachDetailNodes)
                    {
                        var coachNumberNode = railCoachDetailNode.SelectSingleNode("CoachNum");
                        var seatMapAvailNode = railCoachDetailNode.SelectSingleNode("SeatMapAvail");
                        if (coachNumberNode != null && seatMapAvailNode != null)
                        {
                            // Only coaches marked "A" are listed; a coach entry of "0003" marked
                            // "A" adds 3.
                            if (seatMapAvailNode.InnerText == "A" && int.TryParse(coachNumberNode.InnerText, out int coachNumber))
                            {
                                coaches.Add(coachNumber);
                            }
                        }
                    }
                }
            }

            return coaches;
        }

        /// <summary>
        /// Returns ICollection of SeatMap.
        /// </summary>
        /// <param name="xmlSeatMap">XmlNode</param>
        /// <param name="segmentNumber">Segment number</param>
        /// <param name="passengers">sort of required passengers</param>
        /// <returns>ICollection SeatMap</returns>
        private static Collection<SeatMap> ParseSeatMapDetails(
                                                    XmlNode xmlSeatMap,
                                                    int segmentNumber,
                                                    ReadOnlyCollection<Person> passengers)
        {
            Collection<SeatMap> seatMapList = new Collection<SeatMap>();
            // AirConfigDetails nodes are direct children; their rows are not nested under them but
            // follow them as later siblings.
            XmlNodeList airConfigDetailsNodes = xmlSeatMap.SelectNodes("AirConfigDetails");
            List<Row> upperRowsList = new List<Row>();
            List<Row> mainRowsList = new List<Row>();

            if (airConfigDetailsNodes != null)
            {
                foreach (XmlNode airConfigDetailsNode in airConfigDetailsNodes)
                {
                    List<Row> tempMainRowsList = new List<Row>();
                    List<Row> tempUpperRowsList = new List<Row>();

                    // This finds the first AirRowDetails after the config node and stops at the
                    // next AirConfigDetails, so each config owns the rows up to the next config.
                    XmlNode airRowDetailsNode = FindSiblingNodeUntil(airConfigDetailsNode, "AirRowDetails", "AirConfigDetails");

                    while (airRowDetailsNode != null)
                    {
                        // A row counts as upper deck when any of its RowType codes maps to
                        // "UpperDeck", which only code "U" does.
                        bool isUpperDeckRow = false;
                        Row row = new Row(airRowDetailsNode.ToInt("RowNum"));
                        var rowTypeNodes = airRowDetailsNode.SelectNodes("RowTypeAry/RowType");
                        if (rowTypeNodes != null)
                        {
                            Collection<Characteristic> rowTypeCharacteristic = new Collection<Characteristic>();
                            foreach (XmlNode rowTypeNode in rowTypeNodes)
                            {
                                var characteristic = new Characteristic(GetRowCharacteristic(rowTypeNode.InnerText));
                                rowTypeCharacteristic.Add(characteristic);
                                if (characteristic.Type == "UpperDeck")
                                {
                                    isUpperDeckRow = true;
                                }
                            }

                            row.AddCharacteristic(rowTypeCharacteristic);
                        }

                        // ColDef is read from the config node rather than the row, so every row
                        // under one config shares the same column layout.
                        XmlNode colDefNode = airConfigDetailsNode.SelectSingleNode("ColDef");
                        if (colDefNode != null)
                        {
                            string colDef = colDefNode.InnerText;
                            Collection<Seat> seats = new Collection<Seat>();

                            // Each ColDef character is one column: '=' gives an aisle placeholder,
                            // and any other character gives a seat named "row-column". Row 12 and
                            // 'C' give "12-C".
                            foreach (char c in colDef)
                            {
                                Seat seat;
                                if (c.ToString(CultureInfo.InvariantCulture) == "=")
                                {
                                    seat = new Seat(SeatType.Aisle);
                                }
                                else
                                {
                                    // A seat with no matching AirSeatDetails keeps the Occupied
                                    // default.
                                    seat = new Seat(SeatType.Seat)
                                    {
                                        Availability = SeatAvailabilityType.Occupied,
                                        Number = row.Number + "-" + c,
                                    };
                                    // The seat details are matched on SeatColID among the
                                    // AirSeatDetails siblings directly after this row.
                                    var seatDetailsNode = FindSeatDetailsNode(airRowDetailsNode, "AirSeatDetails", c.ToString(CultureInfo.InvariantCulture));
                                    if (seatDetailsNode != null)
                                    {
                                        seat.Availability = GetSeatAvailability(seatDetailsNode.ToString("SeatAvail"));
                                        var seatTypeNodes = seatDetailsNode.SelectNodes("SeatTypeAry/SeatType");
                                        if (seatTypeNodes != null)
                                        {
                                            Collection<Characteristic> seatTypeCharacteristic = new Collection<Characteristic>();
                                            foreach (XmlNode seatTypeNode in seatTypeNodes)
                                            {
                                                seatTypeCharacteristic.Add(new Characteristic(GetSeatCharacteristic(seatTypeNode.InnerText)));
                                            }

                                            seat.AddCharacteristic(seatTypeCharacteristic);
                                        }
                                    }
                                }

                                seats.Add(seat);
                            }

                            row.AddSeat(seats);
                        }

                        if (isUpperDeckRow)
                        {
                            tempUpperRowsList.Add(row);
                        }
                        else
                        {
                            tempMainRowsList.Add(row);
                        }

                        // The walk moves to the next row of the same config and ends when the next
                        // AirConfigDetails or the end of the siblings is reached.
                        airRowDetailsNode = FindSiblingNodeUntil(airRowDetailsNode, "AirRowDetails", "AirConfigDetails");
                    }

                    // With no passengers, the rows are added once without a traveler reference.
                    // Otherwise each passenger gets its own cloned copy tagged with its
                    // PassengerNumber, so 2 passengers and 30 main rows give 60 main-deck rows.
                    if (passengers.Count == 0)
                    {
                        upperRowsList.AddRange(tempUpperRowsList);
                        mainRowsList.AddRange(tempMainRowsList);
                    }

                    foreach (Person person in passengers)
                    {
                        if (tempUpperRowsList.Any())
                        {
                            upperRowsList.AddRange(CloneRows(tempUpperRowsList, Convert.ToString(person.PassengerNumber)));
                        }

                        if (tempMainRowsList.Any())
                        {
                            mainRowsList.AddRange(CloneRows(tempMainRowsList, Convert.ToString(person.PassengerNumber)));
                        }
                    }
                }
            }

            // The upper-deck map is added before the main-deck map, each only when it has rows,
            // and both carry the same segment number.
            if (upperRowsList.Any())
            {
                seatMapList.Add(new SeatMap(upperRowsList, segmentNumber.ToString(CultureInfo.InvariantCulture), "Upper Deck"));
            }

            if (mainRowsList.Any())
            {
                seatMapList.Add(new SeatMap(mainRowsList, segmentNumber.ToString(CultureInfo.InvariantCulture), "Main Deck"));
            }

            return seatMapList;
        }

        /// <summary>
        /// Clone rows for each passengers.
        /// </summary>
        /// <param name="objectToBeClone">Rows</param>
        /// <param name="travelerId">the TravelerId</param>
        /// <returns>Rows </returns>
        private static IEnumerable<Row> CloneRows(IEnumerable<Row> objectToBeClone, string travelerId)
        {
            var clonedRows = new List<Row>();
            foreach (Row row in objectToBeClone)
            {
                // Clone returns an object, and any result that is not a Row is skipped.
                var clonedRow = row.Clone() as Row;
                if (clonedRow != null)
                {
                    // The traveler reference is set on the clone, so the template rows built per
                    // config keep no reference.
                    clonedRow.TravelerReference = travelerId;
                    clonedRows.Add(clonedRow);
                }
            }

            return clonedRows;
        }

        /// <summary>
        /// Return characteristic.
        /// </summary>
        /// <param name="characteristicCode">SeatCharacteristic code</param>
        /// <returns>Characteristic</returns>
        private static string GetSeatCharacteristic(string characteristicCode)
        {
            // Codes are matched exactly and unknown codes give "Other"; "8" and "N" both give
            // "NoSeat".
            switch (characteristicCode)
            {
                case "BK":
                    return "Blocked";
                case "C":
                    return "Center";
                case "E":
                    return "ExitRow";
                case "GN":
                    return "Galley";
                case "H":
                    return "Handicapped";
                case "3A":
                    return "MovieScreen";
                case "8":
                case "N":
                    return "NoSeat";
                case "O":
                    return "Preferential";
                case "1":
                    return "RestrictedGeneral";
                case "1D":
                    return "RestrictedRecline";
                case "LA":
                    return "Toilet";
                case "OW":
                    return "Wing";
                case "J":
                    return "RearFacingSeat";
                default:
                    return "Other";
            }
        }

        /// <summary>
        /// Returns seat  availability code.
        /// </summary>
        /// <param name="seatAvailabilityCode">The seat availability code.</param>
        /// <returns>seat availability code.</returns>
        private static SeatAvailabilityType GetSeatAvailability(string seatAvailabilityCode)
        {
            // "A" and "C" give Available and "B" and "D" give Protected. Any other code, including
            // null or empty, falls to the default and gives Available.
            switch (seatAvailabilityCode)
            {
                case "A":
                    return SeatAvailabilityType.Available;
                case "B":
                    return SeatAvailabilityType.Protected;
                case "C":
                    return SeatAvailabilityType.Available;
                case "D":
                    return SeatAvailabilityType.Protected;
                case "N":
                    return SeatAvailabilityType.NoSeat;
                case "O":
                    return SeatAvailabilityType.Occupied;
                default:
                    return SeatAvailabilityType.Available;
            }
        }

        /// <summary>
        /// Return characteristic.
        /// </summary>
        /// <param name="characteristicCode">RowCharacteristic code</param>
        /// <returns>Characteristic</returns>
        private static string GetRowCharacteristic(string characteristicCode)
        {
            // "EL" and "ER" both give ExitRow; "U" is the only code that ParseSeatMapDetails
            // treats as upper deck.
            switch (characteristicCode)
            {
                case "EL":
                case "ER":
                    return "ExitRow";
                case "K":
                    return "Wing";
                case "U":
                    return "UpperDeck";
                default:
                    return "Other";
            }
        }

        /// <summary>
        /// Find the AirSeatDetails node based on the seat number.
        /// </summary>
        /// <param name="startNode">the start node</param>
        /// <param name="nodeName">the node name</param>
        /// <param name="requiredSeatNumber">the seat number</param>
        /// <returns>the seat details node</returns>
        private static XmlNode FindSeatDetailsNode(XmlNode startNode, string nodeName, string requiredSeatNumber)
        {
            // The scan stops at the first sibling with a different name, so the row's seat details
            // must follow it directly; an unrelated node between them ends the search with null.
            var currentNode = startNode.NextSibling;
            while (currentNode != null &&
                    currentNode.Name.Equals(nodeName, StringComparison.OrdinalIgnoreCase))
            {
                if (currentNode.ToString("SeatColID") == requiredSeatNumber)
                {
                    return currentNode;
                }

                currentNode = currentNode.NextSibling;
            }

            return null;
        }

        /// <summary>
        /// Move forwards throught the sibling nodes until we find on with an expected name, or we find a node 
        /// which we know indicates the end of the list we are interested in.
        /// </summary>
        /// <param name="startNode">The node from which to start the search.</param>
        /// <param name="nodeNameToMatch">The name of the node for which we are searching.</param>
        /// <param name="terminateOnNodeName">The name of the node that indicates that we should stop.</param>
        /// <returns>If found, the node otherwise null.</returns>
        private static XmlNode FindSiblingNodeUntil(XmlNode startNode, string nodeNameToMatch, string terminateOnNodeName)
        {
            // The terminator is tested before the match, so the walk never passes into the next
            // group; names are compared without regard to case.
            var currentNode = startNode.NextSibling;
            while (currentNode != null)
            {
                if (currentNode.Name.Equals(terminateOnNodeName, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }

                if (currentNode.Name.Equals(nodeNameToMatch, StringComparison.OrdinalIgnoreCase))
                {
                    return currentNode;
                }

                currentNode = currentNode.NextSibling;
            }

            return null;
        }

        /// <summary>
        /// Returns AirSegment.
        /// </summary>
        /// <param name="airRequestSegment">Air Requested segment</param>
        /// <returns>AirSegment</returns>
        internal static AirSegment ParseRequestSegementDetails(AirSegment airRequestSegment)
        {
            // New carrier and location objects are built from the request segment's codes, and
            // ClassOfService is set to Unknown.
            var airSegment = new AirSegment();
            airSegment.Carrier = new AirVendor(airRequestSegment.Carrier.Code);
            airSegment.FlightNumber = airRequestSegment.FlightNumber;
            airSegment.StartDateTime = airRequestSegment.StartDateTime;
            airSegment.EndDateTime = airRequestSegment.EndDateTime;
            airSegment.BookingClass = airRequestSegment.BookingClass;
            airSegment.Origin = new IataLocation(airRequestSegment.Origin.Code, LocationType.Airport);
            airSegment.Destination = new IataLocation(airRequestSegment.Destination.Code, LocationType.Airport);
            airSegment.Key = airRequestSegment.Key;
            airSegment.ClassOfService = ClassOfService.Unknown;
            return airSegment;
        }

        /// <summary>
        /// Return the Coach seatmap.
        /// </summary>
        /// <param name="xmlSeatMap">Seatmap xml</param>
        /// <param name="segmentNumber">Seatmap number</param>
        /// <param name="coachNumber">Coach number</param>
        /// <param name="coachType">Coach type</param>
        /// <returns>Seat Map</returns>
        private static SeatMap ParseCoachSeatMap(XmlNode xmlSeatMap, int segmentNumber, int coachNumber, string coachType)
        {
            // Rail rows are numbered 1, 2, 3 and so on in document order rather than from a value
            // in the XML.
            int rowNumber = 0;
            var rows = new List<Row>();
            // Only the first RailCoachDetails under SeatMap is read, and its rows are the
            // RailRowDetails siblings up to the next RailCoachDetails.
            var rowDetailNode = xmlSeatMap.SelectSingleNode("SeatMap/RailCoachDetails");
            var rowNode = FindSiblingNodeUntil(rowDetailNode, "RailRowDetails", "RailCoachDetails");
            // Seats for the first row are looked up before the loop; each later row looks up its
            // first seat after it advances.
            var seatNode = FindSiblingNodeUntil(rowNode, "RailSeatDetails", "RailRowDetails");
            while (rowNode != null)
            {
                rowNumber += 1;
                var row = new Row(rowNumber);
                row.AddCharacteristic(new Characteristic(coachType));
                while (seatNode != null)
                {
                    var seat = ParseRailSeatDetails(seatNode);
                    row.AddSeat(seat);

                    // Seats belong to a row until the next RailRowDetails, which ends this inner
                    // walk.
                    seatNode = FindSiblingNodeUntil(seatNode, "RailSeatDetails", "RailRowDetails");
                }

                rows.Add(row);

                rowNode = FindSiblingNodeUntil(rowNode, "RailRowDetails", "RailCoachDetails");
                if (rowNode != null)
                {
                    seatNode = FindSiblingNodeUntil(rowNode, "RailSeatDetails", "RailRowDetails");
                }
            }

            // The map name is the coach resource text and the coach number joined by a space.
            var seatMap = new SeatMap(rows, segmentNumber.ToString(CultureInfo.InvariantCulture), string.Format("{0} {1}", Resources.SEATMAP_TYPE_COACH, coachNumber));
            return seatMap;
        }

        /// <summary>
        /// Returns the seat object based on xml node for rail.
        /// </summary>
        /// <param name="railSeatDetailsNode">the seat details node</param>
        /// <returns>a seat</returns>
        private static Seat ParseRailSeatDetails(XmlNode railSeatDetailsNode)
        {
            var seat = new Seat(SeatType.Seat);
            seat.Number = railSeatDetailsNode.ToString("SeatNum");
            // Rail occupancy codes use the same availability table as air seats, so an unknown
            // code also gives Available.
            seat.Availability = GetSeatAvailability(railSeatDetailsNode.ToString("SeatOccuptn"));
            var seatTypeNodes = railSeatDetailsNode.SelectNodes("SeatTypeAry/SeatType");
            if (seatTypeNodes != null)
            {
                Collection<Characteristic> seatTypeCharacteristic = new Collection<Characteristic>();
                foreach (XmlNode seatTypeNode in seatTypeNodes)
                {
                    seatTypeCharacteristic.Add(new Characteristic(GetSeatCharacteristic(seatTypeNode.InnerText)));
                }

                seat.AddCharacteristic(seatTypeCharacteristic);
            }

            return seat;
        }
    }
}
