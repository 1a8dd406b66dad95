/*
 * Builds the XML request node used to sell air segments, in one of two message shapes.
 * GetSellRequest chooses the shape: a sell from shop gets a DLAQ node built from the segments and
 * the search criteria, and any other sell gets a PNRA node with one fixed-width string per
 * segment. Both builders group segments by Group and sort each group by SegmentNumber, and they
 * treat the first segment of a group differently from the rest. All members are static, and no
 * state is shared between calls.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Sell helper class for sell from shop and segment sell with a call to PNRA.
    /// </summary>
    /// <seealso cref="Fenvato.TravelData.Factory.Garrino.SegmentSellHelper" />
    internal static class SegmentSellHelper
    {
        /// <summary>
        /// Gets the sell request.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="numberOfSeats">The number of seats.</param>
        /// <param name="segmentPosition">The segment position.</param>
        /// <param name="segmentsToCancel">The segments to cancel.</param>
        /// <returns>Returns sell request XmlNode.</returns>
        internal static XmlNode GetSellRequest(Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, Collection<int> segmentsToCancel)
        {
            // Forwards with IsSellFromShop false and null criteria, so this overload always yields
            // the PNRA segment-sell request.
            return GetSellRequest(segments, numberOfSeats, segmentPosition, segmentsToCancel, false, null);
        }

        /// <summary>
        /// Gets the sell request.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="numberOfSeats">The number of seats.</param>
        /// <param name="segmentPosition">The segment position.</param>
        /// <param name="segmentsToCancel">The segments to cancel.</param>
        /// <param name="IsSellFromShop">if set to <c>true</c> [is sell from shop].</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>Returns sell request XmlNode.</returns>
        internal static XmlNode GetSellRequest(Collection<AirSegment> segments,
            int numberOfSeats,
            int? segmentPosition,
            Collection<int> segmentsToCancel,
            bool IsSellFromShop,
            AirfareSearchCriteria searchCriteria)
        {

            // searchCriteria is read only on the shop path, where GetDLAQRequest dereferences it
            // without a null check, so a shop sell needs non-null criteria.
            if (IsSellFromShop)
            {
                return GetDLAQRequest(segments, searchCriteria);
            }
            else
            {
                return GetDirLongRequest(segments, numberOfSeats);
            }
        }

        /// <summary>
        /// Gets the request code.
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        /// <returns>Returns the string for request code</returns>
        private static string GetRequestCode(AirSegment airSegment)
        {
            // A waitlisted segment always requests LL and ignores its own code. A null, empty or
            // HK code becomes NN, so a confirmed HK segment is requested as NN, while any other
            // code such as LL passes through unchanged.
            string requestCode = airSegment.RequestStatus == AirSegmentRequestStatus.Waitlist ?
                                 "LL" : airSegment.RequestCode;
            if (string.IsNullOrEmpty(requestCode) || requestCode.Equals("HK"))
            {
                return "NN";
            }

            return requestCode;
        }

        /// <summary>
        /// Gets the direct long request for segmant sell.
        /// </summary>
        /// <param name="segments">segments.</param>
        /// <param name="numberOfSeats">number of Seats.</param>
        /// <returns>XmlNode Request</returns>
        private static XmlNode GetDirLongRequest(Collection<AirSegment> segments, int numberOfSeats)
        {
            // The F and ITR nodes come before the B0B2A segment container, and PO and PN come
            // after it, in the order they are added here.
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRA");

            rootNode.AddNode("F", GenerateFNodeInformation());
            rootNode.AddNode("ITR", "YYNY");
            XmlNode b0B2ANode = rootNode.AddNode("B0B2A");
            // GroupBy keeps groups in the order their first member appears. The per-group sort
            // then fixes segment order: segments numbered 2 and 1 in the same group are sent as 1
            // then 2.
            var segmentGroups = segments.GroupBy(segment => segment.Group);
            foreach (IGrouping<string, AirSegment> segmentGroup in segmentGroups)
            {

                List<AirSegment> sortedSegmentGroup = segmentGroup.OrderBy(seg => seg.SegmentNumber).ToList();
                for (int index = 0; index < sortedSegmentGroup.Count; index++)
                {
                    // The first segment of each group is marked B and every later one is marked A.
                    // For a three-segment group that gives B, A, A.
                    string connectionInd = index == 0 ? "B" : "A";
                    b0B2ANode.AddNode("B0B2", GetSegmentInformation(sortedSegmentGroup[index], numberOfSeats, connectionInd));
                }
            }

            rootNode.AddNode("PO", "A");
            rootNode.AddNode("PN", "A");
            return rootNode;
        }

        /// <summary>
        /// Returns true only when the list is non-empty and every segment has at least one fare
        /// link whose FareInfo all report IsPrivateFare true. A null or empty list, or any segment
        /// without fare links, gives false.
        /// </summary>
        private static bool IsPrivateFaresOnlyRequested(Collection<AirSegment> segments)
        {
            bool isPrivateFaresOnly = false;
            if (segments == null || !segments.Any()) { return isPrivateFaresOnly; }

            isPrivateFaresOnly = true;
            foreach (AirSegment segment in segments)
            {
                if (segment.FareLinks != null && segment.FareLinks.Any())
                {
                    // A link with null FareInfo or an unset IsPrivateFare counts as not private,
                    // which makes the whole result false.
                    if (segment.FareLinks.All((fareLink) => { return (fareLink.FareInfo?.IsPrivateFare.HasValue == true) ? fareLink.FareInfo.IsPrivateFare.Value : false; }))
                    {
                        continue;
                    }
                }
                isPrivateFaresOnly = false; break;
            }
            return isPrivateFaresOnly;
        }

        /// <summary>
        /// Gets the DLAQ request.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>Returns XmlNode Request</returns>
        private static XmlNode GetDLAQRequest(Collection<AirSegment> segments, AirfareSearchCriteria searchCriteria)
        {
            XmlNode rootNode = GeneralHelper.CreateRootNode("DLAQ");
            rootNode.AddNode("ET", "B");
            rootNode.AddNode("ETI", "C");
            rootNode.AddNode("SC", "B");
            // The FTA node is created on the first qualifier that needs it and then reused, so
            // every FT entry ends up under a single FTA.
            XmlNode FTANode = null;
            if (IsPrivateFaresOnlyRequested(segments))
            {
                rootNode.AddNode("SR", "A");
                FTANode = rootNode.AddNode("FTA");
                FTANode.AddNode("FT", "SR");
            }

            // NP is added only when penalty conditions exist and an allowed penalty percentage is
            // also set.
            if (searchCriteria.PenaltyConditionsExist)
            {
                if (searchCriteria.AllowedFarePenaltyPercentage != null)
                {
                    if (FTANode == null)
                    {
                        FTANode = rootNode.AddNode("FTA");
                    }
                    FTANode.AddNode("FT", "NP");
                }
            }

            if (searchCriteria.DisallowMinimumStayRestrictions)
            {
                if (FTANode == null)
                {
                    FTANode = rootNode.AddNode("FTA");
                }
                FTANode.AddNode("FT", "NN");
            }

            if (searchCriteria.DisallowAdvancePurchaseRestrictions)
            {
                if (FTANode == null)
                {
                    FTANode = rootNode.AddNode("FTA");
                }
                FTANode.AddNode("FT", "NA");
            }

            if (searchCriteria.AllowNormalFarType)
            {
                if (FTANode == null)
                {
                    FTANode = rootNode.AddNode("FTA");
                }
                FTANode.AddNode("FT", "NL");
            }

            // An account code adds both the ACA/AC pair and the ACI indicator. With no code,
            // neither node is written.
            if (!string.IsNullOrEmpty(searchCriteria.PrivateFareAccountCode))
            {
                rootNode.AddNode("ACA").AddNode("AC", searchCriteria.PrivateFareAccountCode);
                rootNode.AddNode("ACI", "A");
            }

            // Runs after the fare-type qualifiers and the account code, so its FTA entry and CDP
            // nodes follow them.
            AddDiscountModifier(rootNode, FTANode, searchCriteria);

            XmlNode SANode = rootNode.AddNode("SA");
            var segmentGroups = segments.GroupBy(segment => segment.Group);
            // The item counter runs across all groups and is not reset per group. It is
            // zero-padded to two digits, so 1 becomes "01" and 12 stays "12".
            int count = 1;
            foreach (IGrouping<string, AirSegment> segmentGroup in segmentGroups)
            {
                List<AirSegment> sortedSegmentGroup = segmentGroup.OrderBy(seg => seg.SegmentNumber).ToList();
                for (int index = 0; index < sortedSegmentGroup.Count; index++)
                {
                    AirSegment airSegment = sortedSegmentGroup[index];
                    var SINode = SANode.AddNode("SI");
                    SINode.AddNode("CNT", count.ToString().PadLeft(2, '0'));
                    SINode.AddNode("DT", airSegment.StartDateTime.ToJulianDate());
                    SINode.AddNode("BRD", airSegment.Origin.Code);
                    SINode.AddNode("OFF", airSegment.Destination.Code);
                    // A one-letter class such as "Y" is padded to "Y " to fill two characters.
                    SINode.AddNode("COS", airSegment.BookingClass.PadRight(2, ' '));

                    // CI looks at the previous segment in the same sorted group: if that segment
                    // has Connection set, this one gets E. The first segment of each group always
                    // gets A.
                    if (index != 0 && sortedSegmentGroup[index - 1].Connection)
                    {
                        SINode.AddNode("CI", "E");
                    }
                    else
                    {
                        SINode.AddNode("CI", "A");
                    }

                    SINode.AddNode("VC", airSegment.Carrier.Code);
                    SINode.AddNode("FN", airSegment.FlightNumber);
                    count++;
                }
            }

            // Passengers are counted per pair of type and specific type code. Each PT value is the
            // count followed by the code from ToCode, so two passengers of one type give "2" plus
            // that code.
            var requestedPassengers = searchCriteria.Passengers.GroupBy(p => new { p.PassengerType, p.SpecificPassengerTypeCode });

            var PTNode = rootNode.AddNode("PTA");
            foreach (var key in requestedPassengers)
            {
                PTNode.AddNode("PT", key.Count().ToString() + key.Key.PassengerType.ToCode(key.Key.SpecificPassengerTypeCode));
            }

            return rootNode;
        }
        /// <summary>
        /// Uses only the first passenger whose DiscountCode and AmountOrPercent are both non-empty,
        /// and joins the two strings. It returns an empty string when no passenger qualifies, which
        /// makes AddDiscountModifier add nothing.
        /// </summary>
        private static string GetDiscountModifier(AirfareSearchCriteria search)
        {
            var passengerWithDiscount = search.Passengers.FirstOrDefault(
                                    p => !string.IsNullOrEmpty(p.DiscountCode) &&
                                    !string.IsNullOrEmpty(p.AmountOrPercent));

            if (passengerWithDiscount == null) return string.Empty;

            return passengerWithDiscount.DiscountCode + passengerWithDiscount.AmountOrPercent;
        }

        /// <summary>
        /// When a discount is present, adds an EX fare-type entry, creating FTA if none was passed
        /// in. It then adds a CDP node holding the mapped discount and a second CDP node holding
        /// TD.
        /// </summary>
        private static void AddDiscountModifier(XmlNode rootNode, XmlNode FTANode, AirfareSearchCriteria searchCriteria)
        {
            string discountModifier = GetDiscountModifier(searchCriteria);
            if (!string.IsNullOrEmpty(discountModifier))
            {
                if (FTANode == null)
                {
                    FTANode = rootNode.AddNode("FTA");
                }
                FTANode.AddNode("FT", "EX");

                var CDPNode = rootNode.AddNode("CDP");
                // Takes the first run of digits in the combined string. For "DP10" the match is
                // "10", so D becomes "A10".
                Match match = new Regex(@"\d+").Match(discountModifier);

                // The checks run in the order DP, DB, IF, and each matches anywhere in the
                // combined string. If none matches, the CDP node is left without a D child.
                if (discountModifier.Contains("DP"))
                {
                    CDPNode.AddNode("D", string.Format("{0}{1}", "A", match));
                }
                else if (discountModifier.Contains("DB"))
                {
                    CDPNode.AddNode("D", string.Format("{0}{1}", "B", match));
                }
                else if (discountModifier.Contains("IF"))
                {
                    CDPNode.AddNode("D", string.Format("{0}{1}", "C", match));
                }

                rootNode.AddNode("CDP").AddNode("TD", "TKTDES");
            }
        }

        /// <summary>
        /// Gets the segment information.
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        /// <param name="numberOfSeats">The number of seats.</param>
        /// <param name="connectionInd">The connection ind.</param>
        /// <returns>Returns segmenmt info string.</returns>
        private static string GetSegmentInformation(AirSegment airSegment, int numberOfSeats, string connectionInd)
        {
            var data = string.Empty;
            // The fields are fixed width: 2 seats become "002", carrier "AB" becomes "AB ", and
            // flight "123" becomes "00123". The output is carrier, Julian date, request code,
            // seats, flight, class, origin, destination, then the connection indicator, for
            // example "AB " + date + "NN002" + "00123Y " + origin + destination + "B".
            var seats = numberOfSeats.ToString().PadLeft(3, '0');
            var Carrier = airSegment.Carrier.Code.PadRight(3, ' ');
            var FlightNumber = airSegment.FlightNumber
                                         .ToString()
                                         .PadLeft(5, '0');
            var bookingClass = airSegment.BookingClass.PadRight(2, ' ');
            string requestCode = GetRequestCode(airSegment);
            data += string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}"
                                    , Carrier
                                    , airSegment.StartDateTime.ToJulianDate()
                                    , requestCode
                                    , seats
                                    , FlightNumber
                                    , bookingClass
                                    , airSegment.Origin.Code
                                    , airSegment.Destination.Code
                                    , connectionInd);
            return data;
        }

        /// <summary>
        /// Generates the F node information.
        /// </summary>
        /// <returns>
        /// Returns FNode Info .
        /// </returns>
        private static string GenerateFNodeInformation()
        {
            // The F value is two N flags followed by six spaces for the city pair routing, eight
            // characters in all.
            string CreateProfileInd = "N";
            string LargeGrouPind = "N";
            string cityPairRouting = "      ";
            string data = string.Format("{0}{1}{2}", CreateProfileInd, LargeGrouPind, cityPairRouting);
            return data;
        }
    }
}
