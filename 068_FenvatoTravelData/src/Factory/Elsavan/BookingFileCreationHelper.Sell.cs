/*
 * Builds the parts of PNRBFManagement XML requests that sell, cancel and rebook air, car and hotel
 * segments, store fares, and end, queue or search booking files, and reads the matching parts of
 * the host's answer into a BookingFileResponse. The Append and Create methods only add child nodes
 * to a request node the caller owns, so several of them can be combined into one request, as
 * CreateBookingRequest does. The Parse methods look up their own answer node anywhere under the
 * response and return quietly when it is absent. All error text goes through AddErrors, so errors
 * from every step gather in the same lists. Each Parse method that decides an outcome overwrites
 * Successful, so when several are called on one answer, the last one's result stands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Agency.BookingFile;
using Fenvato.TravelData.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Segment sells, cancels and rebooks, fare storing, booking file creation and ending, and
    /// the reading of their answers, in PNRBFManagement requests.
    /// </summary>
    /// <remarks>
    /// Answers read here: AirSegSell/AirSell (Status, one per segment sold, in the order sent),
    /// CarSegSell and HtlSegSell (Status, ConfNum), PassiveSegmentSell (Status), SegCancel/
    /// SegCancelAry/SegCancelInfo (Status XX when cancelled), FareFiling (FiledInd, the cause
    /// flags, and StoredFareNum), StorePriceMods (OutputMsg/Text, ErrText/Text), CAT5LastTktMods
    /// (UniqueKey, QuoteNum, LastTktDt, LastTktTm, TktCity, TktWithin, LastTktDtGMT, LastTktTmGMT)
    /// and EndTransaction (EndTransactResponse/RecLoc, EndTransactMessage/Text for the agency's
    /// own end checks, ErrText/Text). Each of them may also carry ErrText/Text; a request the host
    /// refuses whole is answered by its own ErrText/Text alone.
    /// </remarks>
    internal static partial class BookingFileCreationHelper
    {
        /// <summary>
        /// Statuses that count as sold for an air sell. Segment sells also accept BK and AK, but
        /// only in ParseSegmentSell; an air segment answered BK still counts as not sold.
        /// </summary>
        private static readonly string[] SoldStatuses = { "HK", "HS", "SS", "KK", "KL", "TK" };

        #region Air segments

        /// <summary>
        /// The sell without channel or NSCC ids; the empty strings make the full overload skip both
        /// nodes.
        /// </summary>
        internal static void AppendAirSegmentsRequest(Collection<AirSegment> segments, int numberOfSeats, XmlNode request, bool apolloMode)
        {
            AppendAirSegmentsRequest(segments, numberOfSeats, request, apolloMode, string.Empty, string.Empty);
        }

        /// <summary>
        /// A sell of each segment for the number of seats, with status NN unless the segment
        /// names another; the channel and NSCC ids of a sell from a shop go with it when given.
        /// </summary>
        internal static void AppendAirSegmentsRequest(Collection<AirSegment> segments, int numberOfSeats, XmlNode request, bool apolloMode, string channelID, string nsccID)
        {
            // Neither null nor empty adds anything, so no AirSegSellMods node exists.
            // AppendRebookCancelSegmentsRequest relies on that when it checks for the node before
            // adding RebookSrc.
            if (segments == null || segments.Count == 0)
            {
                return;
            }

            // One AirSegSellMods wraps every AirSegSell. The answer's AirSell entries are matched
            // to these by position, so the order of the collection is the order the answers are
            // read back in.
            XmlNode sellModsNode = request.AddNode("AirSegSellMods");
            foreach (AirSegment segment in segments)
            {
                XmlNode sellNode = sellModsNode.AddNode("AirSegSell");
                sellNode.AddNode("Vnd", segment.Carrier.Code);
                sellNode.AddNode("FltNum", segment.FlightNumber);
                sellNode.AddNode("Class", segment.BookingClass);
                sellNode.AddNode("StartDt", segment.StartDateTime.ToWebServiceDateString());
                sellNode.AddNode("StartAirp", segment.Origin.Code);
                sellNode.AddNode("EndAirp", segment.Destination.Code);
                // Every segment is sent with NN, whatever status the segment object carries.
                sellNode.AddNode("Status", "NN");
                sellNode.AddNode("NumPsgrs", numberOfSeats);
                sellNode.AddNode("StartTm", segment.StartDateTime.ToWebServiceTimeString());
                // MinValue marks an unknown arrival. Then neither end time nor day change is sent.
                if (segment.EndDateTime != DateTime.MinValue)
                {
                    sellNode.AddNode("EndTm", segment.EndDateTime.ToWebServiceTimeString());
                    // Days between the calendar dates, not elapsed hours. For example, a departure
                    // on the 10th at 23:00 and an arrival on the 11th at 01:00 give 1. An arrival
                    // on the same date gives 0.
                    sellNode.AddNode("DtChg", (segment.EndDateTime.Date - segment.StartDateTime.Date).Days);
                }

                // Apollo takes a married segment group as one journey.
                sellNode.AddNode("AvailDispType", apolloMode ? "J" : "G");
                // Null and empty ids are both left out, so a sell that does not come from a shop
                // carries neither node.
                if (!string.IsNullOrEmpty(channelID))
                {
                    sellNode.AddNode("ChannelID", channelID);
                }

                if (!string.IsNullOrEmpty(nsccID))
                {
                    sellNode.AddNode("NSCCID", nsccID);
                }
            }
        }

        /// <summary>The segments a fee request is asked for, one SegInfo each.</summary>
        internal static void AppendAirSegmentsRequest(Collection<AirSegment> segments, XmlNode parentNode)
        {
            foreach (AirSegment segment in segments)
            {
                XmlNode segmentNode = parentNode.AddNode("SegInfo");
                segmentNode.AddNode("AirV", segment.Carrier.Code);
                segmentNode.AddNode("FltNum", segment.FlightNumber);
                segmentNode.AddNode("Dt", segment.StartDateTime.ToWebServiceDateString());
                segmentNode.AddNode("StartAirp", segment.Origin.Code);
                segmentNode.AddNode("EndAirp", segment.Destination.Code);
                segmentNode.AddNode("BIC", segment.BookingClass);
            }
        }

        /// <summary>
        /// Reads the sell of air segments: each AirSell answers the segment sent in the same
        /// place; the sell succeeds when every segment came back with a sold status.
        /// </summary>
        internal static void ParseAirSegmentSellResponse(XmlNode response, Collection<AirSegment> segments, BookingFileResponse bookingFileResponse)
        {
            // The first AirSegSell anywhere in the answer is read. With no such node, no segments,
            // or no response, the BookingFileResponse is left untouched, including Successful.
            XmlNode sellNode = response == null ? null : response.SelectSingleNode("//AirSegSell");
            if (sellNode == null || segments == null || segments.Count == 0)
            {
                return;
            }

            // Any error text under the sell already makes it fail. The loop below still records
            // each segment's answer, so the caller can see which one failed.
            bool sold = AddErrors("AirSegSell", sellNode, bookingFileResponse) == 0;
            XmlNodeList answers = sellNode.SelectNodes("AirSell");
            // The loop runs over the segments sent, not the answers received. If the host answers
            // fewer entries than segments were sent, the missing ones fail the sell.
            for (int i = 0; i < segments.Count; i++)
            {
                // Answers are paired by index. For example, three segments and two AirSell nodes
                // leave the third without an answer, so its SellResponse is an empty list and its
                // status is not a sold one.
                XmlNode answer = i < answers.Count ? answers[i] : null;
                string status = answer == null ? string.Empty : answer.ToString("Status");
                var sellResponse = new List<string>();
                if (answer != null)
                {
                    sellResponse.Add(status);
                    // SellResponse holds the status first, then the answer's own Text lines and
                    // ErrText lines, trimmed, in document order.
                    sellResponse.AddRange(answer.SelectNodes("Text | ErrText/Text").Cast<XmlNode>().Select(n => n.InnerText.Trim()));
                }

                segments[i].SellResponse = sellResponse.AsReadOnly();
                // A single segment outside SoldStatuses, such as UC or a missing status, makes the
                // whole sell unsuccessful.
                sold &= SoldStatuses.Contains(status);
            }

            // Successful is set from the air sell alone. A caller that also parses a cancel, as
            // ParseRebookCancelResponse does, overwrites it afterwards.
            bookingFileResponse.AirSegmentSellSucceeded = sold;
            bookingFileResponse.Successful = sold;
        }

        /// <summary>Cancels the segments by their numbers.</summary>
        internal static void AppendCancelSegmentsRequest(Collection<Segment> segments, XmlNode request)
        {
            // Only SegmentNumber is used, so any Segment subtype can be cancelled.
            AppendCancelSegments(segments.Select(s => s.SegmentNumber), request);
        }

        private static void AppendCancelSegments(IEnumerable<int> segmentNumbers, XmlNode request)
        {
            // A single SegCancelMods/CancelSegAry is created per call, even for an empty sequence.
            // An empty sequence gives an array with no CancelSeg.
            XmlNode cancelSegAryNode = request.AddNode("SegCancelMods").AddNode("CancelSegAry");
            foreach (int segmentNumber in segmentNumbers)
            {
                XmlNode cancelSegmentNode = cancelSegAryNode.AddNode("CancelSeg");
                // Tok and SegNum are both built from the same segment number.
                cancelSegmentNode.AddNode("Tok", TwoDigits(segmentNumber));
                cancelSegmentNode.AddNode("SegNum", TwoDigits(segmentNumber));
            }
        }

        /// <summary>
        /// Cancels the segments of the existing itinerary and sells the new ones in their place,
        /// in one request; the rebook source code goes with the sell when given.
        /// </summary>
        internal static void AppendRebookCancelSegmentsRequest(Collection<AirSegment> existingItinerary, Collection<AirSegment> airSegments, XmlNode request, int numberOfSeats, string rebookSource, string channelID, string nsccID)
        {
            // The cancel is added first so it comes before the sell in the request. Without an
            // existing itinerary, only the sell is sent.
            if (existingItinerary != null && existingItinerary.Count > 0)
            {
                AppendCancelSegments(existingItinerary.Select(s => s.SegmentNumber), request);
            }

            // Rebooks always sell with the non-Apollo display type (G), whatever host is in use.
            AppendAirSegmentsRequest(airSegments, numberOfSeats, request, false, channelID, nsccID);
            // The sell may add nothing when airSegments is null or empty. The node check keeps
            // RebookSrc from being added with no sell to attach it to.
            if (!string.IsNullOrEmpty(rebookSource) && request.SelectSingleNode("AirSegSellMods") != null)
            {
                request.SelectSingleNode("AirSegSellMods").AddNode("RebookSrc", rebookSource);
            }
        }

        /// <summary>Reads the cancel (SegCancel) and the sell of a cancel and rebook.</summary>
        internal static void ParseRebookCancelResponse(XmlNode response, Collection<AirSegment> airSegments, BookingFileResponse bookingFileResponse)
        {
            // Without a SegCancel answer, cancelled stays true and SegmentCancellationSucceeded is
            // not set, so only the sell decides the outcome.
            XmlNode cancelNode = response == null ? null : response.SelectSingleNode("//SegCancel");
            bool cancelled = true;
            if (cancelNode != null)
            {
                // The cancel fails on any error text, or when a single SegCancelInfo has a status
                // other than XX. For example, two entries answered XX and HK give a count of 1, so
                // cancelled is false.
                cancelled = AddErrors("SegCancel", cancelNode, bookingFileResponse) == 0
                            && cancelNode.SelectNodes("SegCancelAry/SegCancelInfo[Status!='XX']").Count == 0;
                bookingFileResponse.SegmentCancellationSucceeded = cancelled;
            }

            // This also sets Successful, but only from the sell. The next line replaces it with
            // the combined result.
            ParseAirSegmentSellResponse(response, airSegments, bookingFileResponse);
            // AirSegmentSellSucceeded keeps its earlier value if the sell parse returned early,
            // for example when the answer held no AirSegSell.
            bookingFileResponse.Successful = cancelled && bookingFileResponse.AirSegmentSellSucceeded;
        }

        /// <summary>
        /// A date and class change of one segment (DateClassMods); a null class keeps the
        /// segment's class and changes only the date.
        /// </summary>
        internal static void AppendRebookSegmentRequest(int segmentNumber, DateTime segmentDate, string newBookingClass, XmlNode request)
        {
            // A single Seg under a new DateClassMods/SegAry. A date is always sent; BIC only when
            // a class is given, so an empty class behaves like null.
            XmlNode dateClassNode = request.AddNode("DateClassMods").AddNode("SegAry").AddNode("Seg");
            dateClassNode.AddNode("SegNum", TwoDigits(segmentNumber));
            dateClassNode.AddNode("Dt", segmentDate.ToWebServiceDateString());
            // Empty and null both keep the segment's current class.
            if (!string.IsNullOrEmpty(newBookingClass))
            {
                dateClassNode.AddNode("BIC", newBookingClass);
            }
        }

        /// <summary>A class change of the segments to each one's booking class.</summary>
        internal static void AppendRebookClassesForSegmentsRequest(Collection<AirSegment> segments, XmlNode request)
        {
            // Only numbers and classes are sent, with no date, so each segment keeps its date.
            XmlNode segmentArrayNode = request.AddNode("DateClassMods").AddNode("SegAry");
            foreach (AirSegment segment in segments)
            {
                XmlNode segmentNode = segmentArrayNode.AddNode("Seg");
                segmentNode.AddNode("SegNum", TwoDigits(segment.SegmentNumber));
                segmentNode.AddNode("BIC", segment.BookingClass);
            }
        }

        /// <summary>A date change of the segments to the new departure date.</summary>
        internal static void AppendRebookDepartureDateForSegmentsRequest(Collection<AirSegment> segments, DateTime newDepartureTime, XmlNode request)
        {
            // Every segment gets the same new date, taken from the date part of newDepartureTime.
            // No class is sent.
            XmlNode segmentArrayNode = request.AddNode("DateClassMods").AddNode("SegAry");
            foreach (AirSegment segment in segments)
            {
                XmlNode segmentNode = segmentArrayNode.AddNode("Seg");
                segmentNode.AddNode("SegNum", TwoDigits(segment.SegmentNumber));
                segmentNode.AddNode("Dt", newDepartureTime.ToWebServiceDateString());
            }
        }

        /// <summary>A status change of one air segment (AirChangeSegmentStatus request).</summary>
        internal static void UpdateAirSegmentStatus(int segmentNumber, string newSegmentStatusCode, XmlNode request)
        {
            // One segment per call. The status code is sent as given, without checking it.
            XmlNode segmentNode = request.AddNode("SegmentDetailMods").AddNode("SegAry").AddNode("Seg");
            segmentNode.AddNode("SegNum", TwoDigits(segmentNumber));
            segmentNode.AddNode("Status", newSegmentStatusCode);
        }

        #endregion

        #region Car and hotel segments

        /// <summary>
        /// The OptFldIDAry node is always added, so a sell without booking parameters still carries
        /// an empty optional field array.
        /// </summary>
        internal static void AppendCarSegmentRequest(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, XmlNode request)
        {
            XmlNode sellNode = request.AddNode("CarSegSellMods").AddNode("CarSegSell");
            AppendCarSegment(carRentalSegment, sellNode);
            // AddCarOptionalData fills this array. Its last argument is false here and in the
            // passive sell, and true in AppendCarModifyRequest.
            XmlNode optionalNode = sellNode.AddNode("OptFldIDAry");
            if (bookingParameters != null)
            {
                AddCarOptionalData(bookingParameters, carRentalSegment, optionalNode, false);
            }
        }

        /// <summary>A passive car segment: the segment, then the booking details as free text.</summary>
        internal static void AppendCarPassiveSegmentRequest(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, XmlNode request)
        {
            XmlNode passiveModsNode = request.AddNode("PassiveSegmentSellMods");
            XmlNode passiveNode = passiveModsNode.AddNode("PassiveSegmentSellRequest");
            passiveNode.AddNode("SegType", "CAR");
            // A car segment with no status of its own is sold passive as BK.
            passiveNode.AddNode("Status", string.IsNullOrEmpty(carRentalSegment.SegmentStatus) ? "BK" : carRentalSegment.SegmentStatus);
            AppendCarSegment(carRentalSegment, passiveNode);
            string rateType = carRentalSegment.RateType.ToPassiveSellCodes();
            // The rate free text is added when either part is present. The text is the rate code
            // followed directly by the rate type codes; a null rate code contributes nothing.
            if (!string.IsNullOrEmpty(carRentalSegment.RateCode) || !string.IsNullOrEmpty(rateType))
            {
                XmlNode rateNode = passiveModsNode.AddNode("PassiveSegmentSellFreeformRequest");
                rateNode.AddNode("PropAddrInd", "R");
                // For example, a rate code with no rate type codes sends just the rate code, and a
                // rate type alone sends just its codes.
                rateNode.AddNode("Text", (carRentalSegment.RateCode ?? string.Empty) + rateType);
            }

            // The confirmation number goes in a separate free text request marked CF, after the
            // rate text, under the same PassiveSegmentSellMods.
            if (!string.IsNullOrEmpty(carRentalSegment.ConfirmationNumber))
            {
                XmlNode confirmationNode = passiveModsNode.AddNode("PassiveSegmentSellFreeformRequest");
                confirmationNode.AddNode("PropAddrInd", "CF");
                confirmationNode.AddNode("Text", carRentalSegment.ConfirmationNumber);
            }

            if (bookingParameters != null)
            {
                // Unlike the active sell, the optional field array here is only added when booking
                // parameters exist.
                AddCarOptionalData(bookingParameters, carRentalSegment, passiveNode.AddNode("OptFldIDAry"), false);
            }
        }

        /// <summary>
        /// A change of the car segment at the position: new dates, a new car type, optional fields
        /// set again, or optional fields (their two-letter ids, separated by "/") removed.
        /// </summary>
        internal static void AppendCarModifyRequest(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, XmlNode request, int segmentPosition, Dictionary<HotelAndCarModifyType, string> modifications)
        {
            // segmentPosition is the segment's number in the booking file, as used by the host. It
            // is not an index into any collection here.
            XmlNode modifyNode = request.AddNode("CarSegModifyMods").AddNode("CarSegModify");
            modifyNode.AddNode("SegNum", TwoDigits(segmentPosition));
            // The optional data callback runs only for a ModifyOptionalInfo entry, so OptFldAry
            // appears only when that kind of change is asked for.
            AppendModifications(modifications, modifyNode, () => AddCarOptionalData(bookingParameters, carRentalSegment, modifyNode.AddNode("OptFldAry"), true));
        }

        /// <summary>
        /// Shared by active and passive car sells, so both send the same segment fields in the same
        /// order.
        /// </summary>
        private static void AppendCarSegment(CarRentalSegment carRentalSegment, XmlNode segmentNode)
        {
            segmentNode.AddNode("Vnd", carRentalSegment.Vendor.Code);
            segmentNode.AddNode("Airp", carRentalSegment.Location.Code);
            segmentNode.AddNode("StartDt", carRentalSegment.StartDateTime.ToWebServiceDateString());
            segmentNode.AddNode("StartTm", carRentalSegment.StartDateTime.ToWebServiceTimeString());
            segmentNode.AddNode("EndDt", carRentalSegment.EndDateTime.ToWebServiceDateString());
            segmentNode.AddNode("EndTm", carRentalSegment.EndDateTime.ToWebServiceTimeString());
            segmentNode.AddNode("Type", carRentalSegment.CarType.ToCode());
            // At least one car is always sent. Zero or a negative count becomes 1.
            segmentNode.AddNode("NumCars", Math.Max(1, carRentalSegment.SegmentNumberOfCars));
            if (!string.IsNullOrEmpty(carRentalSegment.RateCode))
            {
                segmentNode.AddNode("RateCode", carRentalSegment.RateCode);
            }
        }

        /// <summary>
        /// Unlike the car sell, the field array is only added when booking parameters are given.
        /// </summary>
        internal static void AppendHotelSegmentRequest(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, XmlNode request)
        {
            XmlNode sellNode = request.AddNode("HtlSegSellMods").AddNode("HtlSegSell");
            AppendHotelSegment(hotelRoom, bookingParameters, sellNode);
            if (bookingParameters != null)
            {
                // The parameters are also read by AppendHotelSegment for the room count, so the
                // same object feeds both parts of the sell.
                AddHotelOptionalData(bookingParameters, sellNode.AddNode("FldAry"));
            }
        }

        /// <summary>
        /// A passive hotel segment; its details are sent as separate free text requests, or for
        /// a confirmed (AK) segment as one free text.
        /// </summary>
        internal static void AppendHotelPassiveSegmentRequest(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, XmlNode request, bool isApolloMode)
        {
            XmlNode passiveModsNode = request.AddNode("PassiveSegmentSellMods");
            XmlNode passiveNode = passiveModsNode.AddNode("PassiveSegmentSellRequest");
            // The status defaults to BK like the car passive sell. The same value chooses which
            // free text builder runs below.
            string status = string.IsNullOrEmpty(hotelRoom.StatusCode) ? "BK" : hotelRoom.StatusCode;
            passiveNode.AddNode("SegType", "HTL");
            passiveNode.AddNode("Status", status);
            AppendHotelSegment(hotelRoom, bookingParameters, passiveNode);
            // An exact, case-sensitive match. A segment with status ak goes through the general
            // free text path.
            if (status == "AK")
            {
                ProcessHotelPassiveSellModifiersInStatusAK(hotelRoom, bookingParameters, passiveModsNode);
            }
            else
            {
                ProcessHotelPassiveSellModifiers(hotelRoom, bookingParameters, passiveModsNode, isApolloMode);
            }
        }

        /// <summary>
        /// Same form as the car modify; the optional data here goes to FldAry instead of OptFldAry.
        /// </summary>
        internal static void AppendHotelModifyRequest(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, XmlNode request, int segmentPosition, Dictionary<HotelAndCarModifyType, string> modifications)
        {
            XmlNode modifyNode = request.AddNode("HtlSegModifyMods").AddNode("HtlSegModify");
            modifyNode.AddNode("SegNum", TwoDigits(segmentPosition));
            // As in the car case, AddHotelOptionalData runs only when a ModifyOptionalInfo entry
            // is present.
            AppendModifications(modifications, modifyNode, () => AddHotelOptionalData(bookingParameters, modifyNode.AddNode("FldAry")));
        }

        /// <summary>
        /// Used by active and passive hotel sells alike. Dates and guest count come from the
        /// property, the room count from the booking parameters.
        /// </summary>
        private static void AppendHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, XmlNode segmentNode)
        {
            HotelProperty property = hotelRoom.HotelProperty;
            segmentNode.AddNode("Vnd", property.Vendor.Code);
            segmentNode.AddNode("PropNum", property.PropertyIdentifier);
            // The airport code is optional, so a property without a location is sold by vendor and
            // property number alone.
            if (property.Location != null)
            {
                segmentNode.AddNode("Airp", property.Location.Code);
            }

            segmentNode.AddNode("StartDt", property.CheckInDate.ToWebServiceDateString());
            segmentNode.AddNode("EndDt", property.CheckOutDate.ToWebServiceDateString());
            // Booking parameters that are null, or have no positive room count, fall back to one
            // room.
            segmentNode.AddNode("NumRooms", bookingParameters != null && bookingParameters.NumberOfRooms > 0 ? bookingParameters.NumberOfRooms : 1);
            // At least one person is sent. A property with zero adults still books for 1.
            segmentNode.AddNode("NumPersons", Math.Max(1, property.NumberOfAdults));
            segmentNode.AddNode("RateCode", hotelRoom.RateCode);
        }

        /// <summary>
        /// Shared by car and hotel modifies. Each dictionary entry adds its own node to the modify
        /// node, in the dictionary's enumeration order.
        /// </summary>
        private static void AppendModifications(Dictionary<HotelAndCarModifyType, string> modifications, XmlNode modifyNode, Action appendOptionalData)
        {
            // Without modifications, the modify carries only its segment number.
            if (modifications == null)
            {
                return;
            }

            // Key kinds not handled in the switch add nothing.
            foreach (KeyValuePair<HotelAndCarModifyType, string> modification in modifications)
            {
                switch (modification.Key)
                {
                    case HotelAndCarModifyType.Date:
                        modifyNode.AddNode("NewDt", modification.Value);
                        break;
                    case HotelAndCarModifyType.Type:
                        modifyNode.AddNode("NewType", modification.Value);
                        break;
                    case HotelAndCarModifyType.ModifyOptionalInfo:
                        // The callback adds a new optional field array each time it runs. Each
                        // caller passes one built for its own segment type.
                        appendOptionalData();
                        break;
                    case HotelAndCarModifyType.DeleteOptionalInfo:
                        XmlNode deleteNode = modifyNode.AddNode("OptFldDelAry");
                        // The value is split on "/", with empty pieces dropped and each id
                        // trimmed. For example, "CF/ RG//" gives CF and RG. A null value gives an
                        // empty OptFldDelAry.
                        foreach (string id in (modification.Value ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            deleteNode.AddNode("ID", id.Trim());
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// A null result means no car sell answer and no host refusal, so neither the car flag nor
        /// Successful is changed.
        /// </summary>
        internal static void ParseCarSegmentSellResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            bool? sold = ParseSegmentSell("CarSegSell", response, bookingFileResponse);
            if (sold.HasValue)
            {
                bookingFileResponse.CarSegmentSellSucceeded = sold.Value;
                // Successful follows the car sell alone, replacing whatever an earlier parse of
                // the same answer set.
                bookingFileResponse.Successful = sold.Value;
            }
        }

        internal static void ParseHotelSegmentSellResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            bool? sold = ParseSegmentSell("HtlSegSell", response, bookingFileResponse);
            if (sold.HasValue)
            {
                bookingFileResponse.HotelSegmentSellSucceeded = sold.Value;
                bookingFileResponse.Successful = sold.Value;
            }
        }

        /// <summary>
        /// Passive sells have no flag of their own, so only Successful reflects the result.
        /// </summary>
        internal static void ParsePassiveSegmentSellResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            bool? sold = ParseSegmentSell("PassiveSegmentSell", response, bookingFileResponse);
            if (sold.HasValue)
            {
                // Null again leaves Successful as it was.
                bookingFileResponse.Successful = sold.Value;
            }
        }

        /// <summary>
        /// Whether the sell came back without error text and, when it names a status, with a sold
        /// (or passive BK) one. An answer without the sell is a refusal when it holds the host's
        /// own ErrText (given once where one answer is read for several sells); else null.
        /// </summary>
        private static bool? ParseSegmentSell(string nodeName, XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // The first node of the given name anywhere in the answer is used. A car or hotel
            // answer with several segments is judged by its first sell node only.
            XmlNode sellNode = response == null ? null : response.SelectSingleNode("//" + nodeName);
            if (sellNode == null)
            {
                // Only the response node's direct ErrText/Text children are taken here, which is
                // where a request the host refused as a whole carries its text.
                XmlNodeList refusal = response == null ? null : response.SelectNodes("ErrText/Text");
                if (refusal == null || refusal.Count == 0)
                {
                    return null;
                }

                // Except removes texts already recorded, and duplicates among the new ones.
                // Parsing car, hotel and passive sells from the same refused answer therefore
                // records the host's text once, while each call still returns false.
                foreach (string text in refusal.Cast<XmlNode>().Select(n => n.InnerText.Trim()).Except(bookingFileResponse.ErrorMessageList).ToList())
                {
                    bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Error, nodeName, text));
                    bookingFileResponse.ErrorMessageList.Add(text);
                }

                // A refusal is always a failure, even when every text was already recorded and
                // nothing new was added.
                return false;
            }

            // Error text under the sell node, or one level deeper, fails the sell whatever its
            // status.
            bool sold = AddErrors(nodeName, sellNode, bookingFileResponse) == 0;
            string status = sellNode.ToString("Status");
            if (!string.IsNullOrEmpty(status))
            {
                // A sell without a status is judged by its errors alone. When a status is present,
                // it must be a sold status, or BK or AK, which passive sells return.
                sold &= SoldStatuses.Contains(status) || status == "BK" || status == "AK";
            }

            // The confirmation number becomes an information message prefixed with CONF. It is
            // recorded even when the sell failed.
            string confirmation = sellNode.ToString("ConfNum");
            if (!string.IsNullOrEmpty(confirmation))
            {
                bookingFileResponse.InformationMessageList.Add("CONF " + confirmation);
            }

            return sold;
        }

        #endregion

        #region Fares

        /// <summary>
        /// Stores the price of the segments (StorePriceMods) for the passengers: one selection
        /// range per fare (by fare component when brand data is given), the fare basis codes and
        /// private fare restrictions, tax exemptions and the currency of sale.
        /// </summary>
        internal static void AppendStorePriceRequest(
            Collection<int> segmentNumbers,
            Collection<Person> passengers,
            Dictionary<int, string> fareBasisCodes,
            ReadOnlyCollection<HostToken> hostTokens,
            bool includeAgencyPrivateFares,
            bool includeAirlinePrivateFares,
            string privateFarePcc,
            string privateFareAccountCode,
            string privateFareContractCode,
            bool includePublishedFares,
            bool includeOnlyFaresWithAccountCodeMatch,
            bool exemptAllTaxes,
            Collection<string> exemptTaxCodes,
            Collection<string> exemptTaxCountryCodes,
            Gds gds,
            XmlNode request,
            string currencyOfSale,
            bool includeNetFaresOnly,
            AirfareSearchCriteria searchCriteria,
            List<BrandMetadata> brandMetadata = null)
        {
            // All store price data goes under one StorePriceMods node, added to the caller's
            // request after whatever it already holds.
            XmlNode storePriceNode = request.AddNode("StorePriceMods");
            // A null list becomes empty so the selection and associated-segment builders never
            // receive null.
            segmentNumbers = segmentNumbers ?? new Collection<int>();

            // With brand data, segments are selected by fare component and fareBasisCodes is not
            // passed to the selection. Brand data is ordered by segment number first, so the
            // selection follows itinerary order whatever order the caller gave.
            if (brandMetadata != null && brandMetadata.Count > 0)
            {
                AppendStorePriceSegmentSelectionByFareComponent(storePriceNode, brandMetadata.OrderBy(b => b.SegmentNumber).ToList(),
                    privateFarePcc, privateFareAccountCode, privateFareContractCode, includePublishedFares,
                    includeAgencyPrivateFares, includeAirlinePrivateFares, includeOnlyFaresWithAccountCodeMatch, gds);
            }
            else
            {
                AppendStorePriceSegmentSelection(storePriceNode, segmentNumbers, fareBasisCodes,
                    privateFarePcc, privateFareAccountCode, privateFareContractCode, includePublishedFares,
                    includeAgencyPrivateFares, includeAirlinePrivateFares, includeOnlyFaresWithAccountCodeMatch, gds, true);
            }

            // Passenger types are only sent when there are passengers. Without them, the host
            // prices for the booking file's passengers as it holds them.
            if (passengers != null && passengers.Count > 0)
            {
                LowFareHelper.AddPassengerRequest(passengers, storePriceNode.AddNode("PassengerType").AddNode("PsgrAry"), gds);
            }

            if (searchCriteria != null)
            {
                // The first non-empty brand tier per segment number. For example, entries for
                // segment 1 with tiers "" and T2 give 1 → T2; a segment whose entries have no tier
                // gets no entry.
                Dictionary<int, string> brandTiers = brandMetadata == null
                    ? null
                    : brandMetadata.Where(b => !string.IsNullOrEmpty(b.BrandTier)).GroupBy(b => b.SegmentNumber).ToDictionary(g => g.Key, g => g.First().BrandTier);
                // Associated segments and document fare type are only built with search criteria.
                // fareBasisCodes and brand tiers reach the request here even when the brand path
                // chose the selection above.
                AppendStorePriceAssociatedSegments(storePriceNode, segmentNumbers, fareBasisCodes, searchCriteria, brandTiers, gds);
                AddDocProdFareTypeNode(storePriceNode, searchCriteria);
            }
            else if (includeNetFaresOnly)
            {
                // The net fares only flag is used only when no search criteria are given. With
                // criteria, AddDocProdFareTypeNode decides the document fare type instead.
                storePriceNode.AddNode("DocProdFareType").AddNode("Type", "C");
            }

            // An empty token collection still adds an empty HostTokenAry; only null leaves it out.
            if (hostTokens != null)
            {
                XmlNode tokenArrayNode = storePriceNode.AddNode("HostTokenAry");
                foreach (HostToken hostToken in hostTokens)
                {
                    XmlNode tokenNode = tokenArrayNode.AddNode("HostToken");
                    tokenNode.AddNode("Key", hostToken.Key);
                    tokenNode.AddNode("Value", hostToken.Value);
                }
            }

            // Exempting all taxes takes precedence. Tax and country codes are then ignored, even
            // when given.
            if (exemptAllTaxes)
            {
                storePriceNode.AddNode("TaxExempt").AddNode("AllInd", "Y");
            }
            else if ((exemptTaxCodes != null && exemptTaxCodes.Count > 0) || (exemptTaxCountryCodes != null && exemptTaxCountryCodes.Count > 0))
            {
                XmlNode taxExemptNode = storePriceNode.AddNode("TaxExempt");
                // Either list may be null while the other has entries. The null one is read as
                // empty, so only the given codes are sent.
                foreach (string code in exemptTaxCodes ?? new Collection<string>())
                {
                    taxExemptNode.AddNode("TaxCode", code);
                }

                foreach (string country in exemptTaxCountryCodes ?? new Collection<string>())
                {
                    taxExemptNode.AddNode("CountryCode", country);
                }
            }

            // Without a currency of sale, no EquivCurrency is sent and the host uses its default.
            if (!string.IsNullOrEmpty(currencyOfSale))
            {
                storePriceNode.AddNode("EquivCurrency", currencyOfSale);
            }
        }

        /// <summary>
        /// The private fare qualifier of a segment range: CRS, PCC, account and contract code,
        /// whether published fares are wanted too, and which kinds of private fare are left out.
        /// </summary>
        private static void AddPrivateFareRestrictions(XmlNode privateFareNode, string privateFarePcc, string privateFareAccountCode,
            string privateFareContractCode, bool includePublishedFares, bool includeAgencyPrivateFares, bool includeAirlinePrivateFares,
            bool includeOnlyFaresWithAccountCodeMatch, Gds gds)
        {
            // Apollo gets 1V and every other host 1G; the same choice is made for the CRS of a
            // booking file search.
            privateFareNode.AddNode("CRSInd", gds == Gds.Apollo ? "1V" : "1G");
            privateFareNode.AddNode("PCC", privateFarePcc);
            if (!string.IsNullOrEmpty(privateFareAccountCode))
            {
                privateFareNode.AddNode("Acct", privateFareAccountCode);
            }

            if (!string.IsNullOrEmpty(privateFareContractCode))
            {
                privateFareNode.AddNode("Contract", privateFareContractCode);
            }

            // Published fares are always stated, as Y or N, so leaving them out is explicit rather
            // than left to the host.
            privateFareNode.AddNode("PublishedFaresInd", includePublishedFares ? "Y" : "N");
            privateFareNode.AddNode("Type", "A");
            // The include flags work in reverse: each kind left out adds a PFTypeRestrict entry.
            // With both false, both A and G are sent.
            if (!includeAgencyPrivateFares)
            {
                privateFareNode.AddNode("PFTypeRestrict", "A");
            }

            if (!includeAirlinePrivateFares)
            {
                privateFareNode.AddNode("PFTypeRestrict", "G");
            }

            if (includeOnlyFaresWithAccountCodeMatch)
            {
                privateFareNode.AddNode("AcctCodeRestrict", "Y");
            }
        }

        /// <summary>
        /// Reads the FareFiling answer: filed (FiledInd Y) or the causes flagged Y; the numbers of
        /// the stored fares go to the information messages.
        /// </summary>
        internal static void ParseFareFiling(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // Without a FareFiling node, neither FareFilingSucceeded nor Successful changes, so a
            // ParseStorePriceMods failure from the same answer stands.
            XmlNode filingNode = response == null ? null : response.SelectSingleNode("//FareFiling");
            if (filingNode == null)
            {
                return;
            }

            // Each flag's text is handed to AddFareFilingError with its cause. The collected list
            // is stored before the error text is read, so causes are kept even when the filing
            // also has error text.
            var causes = new List<FareFilingCauseOfError>();
            AddFareFilingError(filingNode.ToString("PsgrMismatch"), FareFilingCauseOfError.PassengersDoesNotMatchPassengerInBookingFile, causes);
            AddFareFilingError(filingNode.ToString("NeedPlatingCarrier"), FareFilingCauseOfError.NeedPlatingCarrier, causes);
            AddFareFilingError(filingNode.ToString("NeedNames"), FareFilingCauseOfError.NoNamesInBookingFile, causes);
            AddFareFilingError(filingNode.ToString("OpenSeg"), FareFilingCauseOfError.OpenSegment, causes);
            bookingFileResponse.FareFilingErrors = causes.AsReadOnly();

            // The error count is kept only for the result below; the texts themselves go to the
            // error lists.
            int errors = AddErrors("FareFiling", filingNode, bookingFileResponse);
            foreach (XmlNode numberNode in filingNode.SelectNodes("StoredFareNum"))
            {
                bookingFileResponse.InformationMessageList.Add("FareFiling STORED FARE " + numberNode.InnerText.Trim());
            }

            // Filed needs no causes, no error text and a FiledInd other than N. An answer with no
            // FiledInd and no causes or errors therefore counts as filed.
            bool filed = causes.Count == 0 && errors == 0 && filingNode.ToString("FiledInd") != "N";
            bookingFileResponse.FareFilingSucceeded = filed;
            bookingFileResponse.Successful = filed;
        }

        /// <summary>The store price answer: output lines are information, error text fails the filing.</summary>
        internal static void ParseStorePriceMods(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // Without a StorePriceMods answer, nothing changes.
            XmlNode storeNode = response == null ? null : response.SelectSingleNode("//StorePriceMods");
            if (storeNode == null)
            {
                return;
            }

            // Output lines are recorded before the errors are checked, so they are kept for a
            // failed store as well.
            foreach (XmlNode message in storeNode.SelectNodes("OutputMsg/Text"))
            {
                bookingFileResponse.InformationMessageList.Add(message.InnerText.Trim());
            }

            // This only ever sets failure. Success is left for ParseFareFiling to decide, so it
            // must run after this on the same answer for a failure here to be overwritten.
            if (AddErrors("StorePriceMods", storeNode, bookingFileResponse) > 0)
            {
                bookingFileResponse.FareFilingSucceeded = false;
                bookingFileResponse.Successful = false;
            }
        }

        /// <summary>The last ticketing date of the stored fare (category 5 rule), when the answer has one.</summary>
        internal static void ParseCAT5LastTktMods(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // An answer without CAT5LastTktMods leaves BookingFileCat5LastTkt and
            // LastDateToPurchaseTicket as they were.
            XmlNode lastTicketNode = response == null ? null : response.SelectSingleNode("//CAT5LastTktMods");
            if (lastTicketNode == null)
            {
                return;
            }

            // The string fields are copied as the host sent them. Only the two dates below are
            // converted, and only when present.
            var lastTicket = new BookingFileCat5LastTicket
            {
                UniqueKey = lastTicketNode.ToString("UniqueKey"),
                QuoteNum = lastTicketNode.ToString("QuoteNum"),
                LastTimetoTkt = lastTicketNode.ToString("LastTktTm"),
                TktCityCode = lastTicketNode.ToString("TktCity"),
                TktWithinCode = lastTicketNode.ToString("TktWithin"),
                LastTimetoTktGMT = lastTicketNode.ToString("LastTktTmGMT")
            };
            // ToDate is only called when the field has text, so a missing last ticketing date
            // leaves LastDateToTkt at its default. The raw text is also kept as
            // LastDateToPurchaseTicket.
            if (!string.IsNullOrEmpty(lastTicketNode.ToString("LastTktDt")))
            {
                lastTicket.LastDateToTkt = lastTicketNode.ToDate("LastTktDt");
                bookingFileResponse.LastDateToPurchaseTicket = lastTicketNode.ToString("LastTktDt");
            }

            if (!string.IsNullOrEmpty(lastTicketNode.ToString("LastTktDtGMT")))
            {
                lastTicket.LastDatetoTktGMT = lastTicketNode.ToDate("LastTktDtGMT");
            }

            bookingFileResponse.BookingFileCat5LastTkt = lastTicket;
            // Errors are recorded but do not change Successful or any fare flag, and the last
            // ticket data is stored even when error text is present.
            AddErrors("CAT5LastTktMods", lastTicketNode, bookingFileResponse);
        }

        #endregion

        #region Booking file creation, search and end

        /// <summary>
        /// The whole new booking file in one request: the sells, the primary and secondary items,
        /// the stored fare when asked for, and the end of the booking file (or its queueing) when
        /// asked for.
        /// </summary>
        internal static XmlNode CreateBookingRequest(NewBookingFile newBookingFile, string receivedFrom, XmlNode request, bool endBookingFile, EndTransactEmailAction endTransactEmailAction, bool ptcsOnly, bool apolloMode)
        {
            // An explicit seat count wins. Otherwise every passenger who is not an infant takes a
            // seat, with at least one. For example, two adults and an infant give 2; no passengers
            // give 1.
            int seats = newBookingFile.SeatCount > 0
                ? newBookingFile.SeatCount
                : Math.Max(1, newBookingFile.Passengers.Count(p => p.PassengerType != PassengerType.Infant));
            // Air sells come first, then car and hotel sells, then names and other items. The
            // request nodes are built in this order.
            AppendAirSegmentsRequest(newBookingFile.AirSegments, seats, request, apolloMode);

            if (newBookingFile.CarSegments != null)
            {
                foreach (CarRentalSegment carSegment in newBookingFile.CarSegments)
                {
                    AppendCarSegmentRequest(carSegment, newBookingFile.CarBookingParameters, request);
                }
            }

            if (newBookingFile.HotelRooms != null)
            {
                foreach (HotelRoom hotelRoom in newBookingFile.HotelRooms)
                {
                    AppendHotelSegmentRequest(hotelRoom, newBookingFile.HotelBookingParameters, request);
                }
            }

            // Primary items hold names, phones and mileage. AppendEndPrimarySecondaryNode closes
            // each group before the next starts; its flag here is true for the primary group and
            // false for the secondary.
            XmlNode primary = AddPrimaryNode(request);
            AppendCustomerName(newBookingFile.Passengers, primary, apolloMode);
            if (newBookingFile.PhoneNumbers != null)
            {
                AppendCustomerPhone(newBookingFile.PhoneNumbers, primary);
            }

            // The ptcsOnly flag leaves out frequent flyer numbers. Names and phones are still
            // sent.
            if (!ptcsOnly)
            {
                AppendCustomerMileage(newBookingFile.Passengers, primary, apolloMode);
            }

            // The closing node must follow the last primary item; items added after it would fall
            // outside the primary group.
            AppendEndPrimarySecondaryNode(primary, true);

            // Secondary items are e-mail, form of payment, remarks, OSIs and SSRs, added in that
            // order. Null collections are read as empty so they add nothing.
            XmlNode secondary = AddSecondaryNode(request);
            if (newBookingFile.EmailAddresses != null)
            {
                AppendCustomerEmailAddress(newBookingFile.EmailAddresses, secondary);
            }

            if (newBookingFile.FormOfPayment != null)
            {
                AppendCustomerFormOfPayment(newBookingFile.FormOfPayment, secondary);
            }

            foreach (BookingFileRemark remark in newBookingFile.NotepadRemarks ?? new Collection<BookingFileRemark>())
            {
                AppendNotepadRemark(remark, secondary);
            }

            foreach (BookingFileRemark remark in newBookingFile.UnassociatedRemarks ?? new Collection<BookingFileRemark>())
            {
                AppendUnassociatedRemark(remark, secondary);
            }

            foreach (BookingFileInvoiceRemark remark in newBookingFile.InvoiceRemarks ?? new Collection<BookingFileInvoiceRemark>())
            {
                AppendBookingFileInvoiceRemark(remark, secondary);
            }

            foreach (BookingFileOtherSupplementaryInformation osi in newBookingFile.OsiRemarks ?? new Collection<BookingFileOtherSupplementaryInformation>())
            {
                AppendOsiRemark(osi, secondary);
            }

            foreach (BookingFileProgrammaticSsr ssr in newBookingFile.Ssrs ?? new Collection<BookingFileProgrammaticSsr>())
            {
                AppendSsr(ssr, secondary, apolloMode);
            }

            // Closes the secondary group before the fare store and end transaction nodes are
            // added.
            AppendEndPrimarySecondaryNode(secondary, false);

            // Fares are only stored when there are air segments. A booking file with only car or
            // hotel segments skips the store even when StoreFares is set.
            if (newBookingFile.StoreFares && newBookingFile.AirSegments.Count > 0)
            {
                var segmentNumbers = new Collection<int>();
                // Every number from the first to the last store segment, inclusive. For example, 1
                // to 3 gives 1, 2, 3; a first number greater than the last gives an empty list.
                for (int i = newBookingFile.StoreFaresFromSegment; i <= newBookingFile.StoreFaresToSegment; i++)
                {
                    segmentNumbers.Add(i);
                }

                AppendStorePriceRequest(segmentNumbers, newBookingFile.Passengers, null, null,
                    newBookingFile.SearchAgencyPrivateFares, newBookingFile.SearchAirlinePrivateFares,
                    newBookingFile.PrivateFaresPcc, newBookingFile.PrivateFaresAccountCode, newBookingFile.PrivateFaresContractCode,
                    newBookingFile.SearchPublishedFares, newBookingFile.IncludeOnlyFaresWithAccountCodeMatch,
                    newBookingFile.ExemptAllTaxes, newBookingFile.ExemptTaxCodes, newBookingFile.ExemptTaxCountryCodes,
                    newBookingFile.Gds, request, null, false, null);
            }

            // Queueing takes precedence over ending. The queue path ends the booking file with E
            // and no e-mail action, whatever endTransactEmailAction is.
            if (newBookingFile.QueueBookingFile)
            {
                var queue = new QueueInfo { QueueNumber = newBookingFile.QueueNumber, QueueCategory = newBookingFile.QueueCategory, Pcc = newBookingFile.QueuePcc };
                CreateEndBookingRequest(receivedFrom, request, new List<QueueInfo> { queue });
            }
            else if (endBookingFile)
            {
                // With neither queue nor end requested, the request only sells and adds items,
                // leaving the booking file open in the session.
                AppendEndTransaction(receivedFrom, endTransactEmailAction, request, false, string.Empty);
            }

            return request;
        }

        /// <summary>The booking file search by name (PNRBFSearchMods).</summary>
        internal static XmlNode CreateBookingFileSearchRequest(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, DateTime departureDate, bool searchBranches, string branchPcc, Gds host, string version)
        {
            // Unlike the other builders, this one creates its own request root, so a search is
            // always sent as a separate request.
            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", version);
            XmlNode searchNode = request.AddNode("PNRBFSearchMods");
            // The name is sent upper-cased with the invariant culture, so the result does not
            // depend on the machine's culture.
            searchNode.AddNode("Name", passengerName.ToUpper(CultureInfo.InvariantCulture));
            searchNode.AddNode("InfantInd", nameRelatesToInfant ? "Y" : "N");
            searchNode.AddNode("GroupInd", nameRelatesToGroup ? "Y" : "N");
            // MinValue means no departure date filter, so the search covers all dates.
            if (departureDate != DateTime.MinValue)
            {
                searchNode.AddNode("Dt", departureDate.ToWebServiceDateString());
            }

            searchNode.AddNode("SearchBranchesInd", searchBranches ? "Y" : "N");
            if (!string.IsNullOrEmpty(branchPcc))
            {
                searchNode.AddNode("BranchPCC", branchPcc);
            }

            searchNode.AddNode("CRS", host == Gds.Apollo ? "1V" : "1G");
            return request;
        }

        /// <summary>
        /// An end with no e-mail action; ETInd is R when the booking file is to be returned.
        /// </summary>
        internal static XmlNode CreateEndBookingRequest(string receivedFrom, XmlNode request, bool retrieveBookingFile, string pcc)
        {
            AppendEndTransaction(receivedFrom, EndTransactEmailAction.None, request, retrieveBookingFile, pcc);
            return request;
        }

        /// <summary>
        /// Same as above with an e-mail action; both return the caller's request node.
        /// </summary>
        internal static XmlNode CreateEndBookingRequest(string receivedFrom, EndTransactEmailAction endTransactEmailAction, XmlNode request, bool retrieveBookingFile, string pcc)
        {
            AppendEndTransaction(receivedFrom, endTransactEmailAction, request, retrieveBookingFile, pcc);
            return request;
        }

        /// <summary>Ends the booking file and places it on each queue.</summary>
        internal static XmlNode CreateEndBookingRequest(string receivedFrom, XmlNode request, List<QueueInfo> queueInfo)
        {
            // The queue array goes under the end request node, not the request root, so the queue
            // travels with the end of the booking file.
            XmlNode endRequestNode = AppendEndTransaction(receivedFrom, EndTransactEmailAction.None, request, false, string.Empty);
            XmlNode queueArrayNode = endRequestNode.AddNode("QueueInfoAry");
            foreach (QueueInfo queue in queueInfo ?? new List<QueueInfo>())
            {
                XmlNode queueNode = queueArrayNode.AddNode("QueueInfo");
                if (!string.IsNullOrEmpty(queue.Pcc))
                {
                    queueNode.AddNode("PCC", queue.Pcc);
                }

                // A queue without a number still gets an empty QNum.
                queueNode.AddNode("QNum", queue.QueueNumber.HasValue ? TwoDigits(queue.QueueNumber.Value) : string.Empty);
                if (!string.IsNullOrEmpty(queue.QueueCategory))
                {
                    queueNode.AddNode("QCat", queue.QueueCategory);
                }

                if (queue.DateRange.HasValue)
                {
                    queueNode.AddNode("DtRange", queue.DateRange.Value);
                }
            }

            return request;
        }

        /// <summary>
        /// ETInd E ends the booking file, R ends and shows it again. A null or empty received
        /// from sends none, so the host keeps the one of the session; the e-mail action is A (all
        /// addresses), D (default) or S (the addresses marked for it).
        /// </summary>
        private static XmlNode AppendEndTransaction(string receivedFrom, EndTransactEmailAction endTransactEmailAction, XmlNode request, bool retrieveBookingFile, string pcc)
        {
            // A new EndTransactionMods is added on every call, so it should be called once per
            // request.
            XmlNode endRequestNode = request.AddNode("EndTransactionMods").AddNode("EndTransactRequest");
            // R asks for the booking file again in the answer. ParseBookingEndResponse only reads
            // it back when told the same.
            endRequestNode.AddNode("ETInd", retrieveBookingFile ? "R" : "E");
            if (!string.IsNullOrEmpty(receivedFrom))
            {
                endRequestNode.AddNode("RcvdFrom", receivedFrom.ToUpper(CultureInfo.InvariantCulture));
            }

            if (!string.IsNullOrEmpty(pcc))
            {
                endRequestNode.AddNode("PCC", pcc);
            }

            // None, and any value not listed, adds no EmailInd, so no e-mail is sent.
            switch (endTransactEmailAction)
            {
                case EndTransactEmailAction.SendToAllAddresses:
                    endRequestNode.AddNode("EmailInd", "A");
                    break;
                case EndTransactEmailAction.SendToDefaultAddresses:
                    endRequestNode.AddNode("EmailInd", "D");
                    break;
                case EndTransactEmailAction.SendToSpecificAddresses:
                    endRequestNode.AddNode("EmailInd", "S");
                    break;
            }

            return endRequestNode;
        }

        /// <summary>
        /// Reads the end of the booking file: the record locator it was stored under, or the
        /// host's refusal; an end check message of the agency is shown line by line. When the
        /// booking file was asked for again it is read from the answer and returned.
        /// </summary>
        internal static BookingFile ParseBookingEndResponse(XmlNode response, BookingFileResponse bookingFileResponse, string somCharacter, string tabStopCharacter, bool retrieveBookingFile)
        {
            // Without an EndTransaction node, no flag, locator or message is changed and null is
            // returned.
            XmlNode endNode = response == null ? null : response.SelectSingleNode("//EndTransaction");
            if (endNode == null)
            {
                return null;
            }

            // Error text and the agency's end check messages both count against storing. Each
            // message also becomes an error entry.
            int errors = AddErrors("EndTransaction", endNode, bookingFileResponse);
            // Messages are formatted with the caller's SOM and tab stop characters before they are
            // recorded.
            foreach (XmlNode message in endNode.SelectNodes("EndTransactMessage/Text"))
            {
                string text = FormatCustomRuleMessage(message, somCharacter, tabStopCharacter);
                bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Error, "EndTransaction", text));
                bookingFileResponse.ErrorMessageList.Add(text);
                errors++;
            }

            string recordLocator = endNode.ToString("EndTransactResponse/RecLoc");
            bookingFileResponse.RecordLocator = recordLocator;
            // Stored needs no errors and a record locator. The locator is set on the response even
            // when the end failed with errors.
            bookingFileResponse.BookingFileStored = errors == 0 && !string.IsNullOrEmpty(recordLocator);
            bookingFileResponse.Successful = bookingFileResponse.BookingFileStored;

            // The booking file is returned only when it was asked for and the answer holds
            // PNRBFRetrieve. An end that failed to store may therefore still return it.
            if (retrieveBookingFile && response.SelectSingleNode("//PNRBFRetrieve") != null)
            {
                return BookingFileRetrievalHelper.ParseBookingFileResponse(response, false);
            }

            return null;
        }

        /// <summary>Adds the ErrText/Text lines of an answer as errors and returns how many there were.</summary>
        private static int AddErrors(string nodeName, XmlNode node, BookingFileResponse bookingFileResponse)
        {
            // The count lets each caller decide success without reading the lists again.
            int count = 0;
            // Error text of the node itself and of its direct children, in document order; deeper
            // ErrText is not read. Text found in both places is recorded once per node, since the
            // union has no duplicate nodes.
            foreach (XmlNode errorNode in node.SelectNodes("ErrText/Text | */ErrText/Text"))
            {
                string text = errorNode.InnerText.Trim();
                bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Error, nodeName, text));
                bookingFileResponse.ErrorMessageList.Add(text);
                count++;
            }

            return count;
        }

        #endregion
    }
}
