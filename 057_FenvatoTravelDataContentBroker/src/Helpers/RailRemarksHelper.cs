/*
 * Builds rail segment data for a GDS booking from rail remarks held in a RemarksInformationModel,
 * which GetRemarksInformationModelFromXml deserializes from XML. CreateRailTurSegmentsToSend walks
 * the journeys and hands each one to CreateRailTurSegmentsFromJourney, which builds OtherSegment
 * objects whose descriptions come from GetSegmentDescription and GetStringCroppedToFit.
 * CreateRailTurSegmentsFromBookResponse takes a different path: it resolves station names from
 * reference data, formats each leg into a 0TUR terminal command and sends it through the given
 * factory as it goes. Both paths map the Apollo status BN to BK, number legs from 1 within a
 * journey, and write their result back onto the RailSegmentModel they came from.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Fenvato.TravelData.ContentBroker.Properties;
using Fenvato.TravelData.Factory;

using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    /// <summary>
    /// All members are static and the class keeps no state of its own, but several methods call
    /// shared singletons (RailHelper, RCHReferenceDataHelper, RailStationsHelper) or send commands
    /// through the factory they are given.
    /// </summary>
    public class RailRemarksHelper
    {
        /// <summary>
        /// Uses on hold id to get the corresponding train segments.
        /// </summary>
        /// <param name="bookingFile"></param>
        /// <param name="onHoldId"></param>
        /// <returns></returns>
        public static List<Segment> GetMatchingOnHoldRailSegments(BookingFile bookingFile, string onHoldId)
        {
            List<Segment> railSegments = new List<Segment>();
            // Only OtherSegment entries are checked, so other segment types in the booking file
            // are skipped, and matches keep their booking-file order.
            foreach (OtherSegment railSegment in bookingFile.Segments.OfType<OtherSegment>())
            {
                if (RailHelper.Instance.GetRailSegmentBookingRef(railSegment).Equals(onHoldId))
                {
                    railSegments.Add(railSegment);
                }
            }

            return railSegments;
        }

        /// <summary>
        /// Gets the Models.Rail.RemarksInformationModel instance from raw RAIL_FARE_DETAILS of the booking file.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Models.Rail.RemarksInformationModel GetRemarksInformationModelFromXml(XElement obj)
        {
            XmlReader reader = obj.CreateReader();
            // The serializer maps the element by its name, so the element's root name and
            // namespace must match what RemarksInformationModel declares, or Deserialize throws an
            // InvalidOperationException. A namespaced element can first be stripped with
            // RemoveAllNamespacesPreserveAttributes.
            XmlSerializer serializer = new XmlSerializer(typeof(Models.Rail.RemarksInformationModel));

            return (Models.Rail.RemarksInformationModel)serializer.Deserialize(reader);
        }

        /// <summary>
        /// To remove namespace from XML
        /// </summary>
        /// <param name="xelement"></param>
        /// <returns></returns>
        public static XElement RemoveAllNamespacesPreserveAttributes(XElement xelement)
        {
            // The root is rebuilt from its local name only. Its own attributes and any text
            // directly under it are not copied; only its child elements are, each through
            // GetNewXElement.
            XElement resultXml = new XElement(xelement.Name.LocalName);

            foreach (XElement childXml in xelement.Elements())
            {
                XElement newChildXml = GetNewXElement(childXml);
                resultXml.Add(newChildXml);
            }
            return resultXml;
        }

        /// <summary>
        /// Creates the Rail TUR segments to send.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="segmentNumber">The segment number.</param>
        /// <param name="confirmationNumber">The confirmation number.</param>
        /// <param name="status">The status.</param>
        /// <param name="remarksInformation">The remarks information.</param>
        /// <returns></returns>
        public static List<OtherSegment> CreateRailTurSegmentsToSend(Gds host, int segmentNumber, string confirmationNumber, string status,
                                                               RemarksInformationModel remarksInformation)
        {
            List<OtherSegment> newSegments = new List<OtherSegment>();
            // direction stays fixed at the outward value for the whole loop, so every journey that
            // is not outward, compared without case, moves segmentNumber up by one. Example:
            // starting at 4 with Outward, Return, Return, the journeys get 4, 5 and 6.
            string direction = NonLocalizableResources.RAIL_SEGMENT_DIRECTION_OUTWARD;

            // Apollo gets BK where the status BN is given, compared without case; other hosts and
            // statuses pass through unchanged.
            if (host == Gds.Apollo && status.Equals("BN", StringComparison.InvariantCultureIgnoreCase))
            {
                status = "BK";
            }

            int journeyIndex = 0;
             // Journeys with no Direction are skipped entirely. journeyIndex counts only the kept
             // journeys, starting at 1, so it can differ from a journey's position in Journeys.
             remarksInformation.Journeys.Where(j => j.Direction != null).ToList().ForEach((journey) => 
                    {
                        journeyIndex++;
            
                        if (!journey.Direction.Equals(direction, StringComparison.InvariantCultureIgnoreCase))
                        {
                            segmentNumber++;
                        }
                         
                        // Every leg of the journey shares the current segmentNumber; the called
                        // method numbers the legs themselves.
                        newSegments.AddRange(CreateRailTurSegmentsFromJourney(host, segmentNumber, confirmationNumber,
                                                                                status, journey, remarksInformation,journeyIndex));
                    });


            return newSegments;
        }

        /// <summary>
        /// Convert date to string in dd-mmm format.
        /// </summary>
        /// <returns></returns>
        public static string DateToDDMMMString(DateTime date)
        {
            return date.ToDDMMMFormatString();
        }

        /// <summary>
        /// To support conversion from Journey to RailSegments
        /// </summary>
        /// <param name="host"></param>
        /// <param name="segmentNumber"></param>
        /// <param name="confirmationNumber"></param>
        /// <param name="status"></param>
        /// <param name="journey"></param>
        /// <param name="remarksInformation"></param>
        /// <param name="journeyIndex"></param>
        /// <returns></returns>
        public static List<OtherSegment> CreateRailTurSegmentsFromJourney(Gds host, int segmentNumber, string confirmationNumber,
                                                               string status, JourneyModel journey, RemarksInformationModel remarksInformation,
                                                               int journeyIndex = 0)
        {
            List<OtherSegment> newSegments = new List<OtherSegment>();
            int origSegmentNumber = segmentNumber;
            int legIndex = 1;

            journeyIndex = (journeyIndex == 0) ? remarksInformation.Journeys.IndexOf(journey) : journeyIndex;

            foreach (RailSegmentModel trainSegment in journey.Segments)
            {
                // Missing or empty station names fall back to fixed placeholder text instead of
                // stopping the build.
                string origin = trainSegment.Origin != null && !string.IsNullOrEmpty(trainSegment.Origin.Name)
                                    ? trainSegment.Origin.Name
                                    : "ORIGIN STATION";
                string arrival = trainSegment.Destination != null && !string.IsNullOrEmpty(trainSegment.Destination.Name)
                                     ? trainSegment.Destination.Name
                                     : "RETURN STATION";
                string departureTime = trainSegment.Departure.ToHHMMFormatString();
                string arrivalDate = trainSegment.Arrival.ToDDMMMFormatString();
                string arrivalTime = trainSegment.Arrival.ToHHMMFormatString();
                // The tag starts with '/' here; GetSegmentDescription trims it off and adds its
                // own separator.
                string confirmationNumberTag = (string.IsNullOrEmpty(confirmationNumber))
                                   ? String.Empty
                                   : string.Format("/CF-{0}", confirmationNumber);

                // On this path the domestic or international key comes straight from the
                // CrossBorder flag, with no station lookup.
                var domesticInternational = trainSegment.CrossBorder ? "I" : "D";
                object ticketImageTag = GetTicketImageTag(remarksInformation, trainSegment);

                var serviceClass = trainSegment.CabinClassCode;

                var arrivalDateKey = String.Empty;
                arrivalDateKey = "/DTA-" + arrivalDate;

                // S marks a booking with a single journey. With more than one journey, each leg is
                // O when its journey is outward, ignoring case, and R for any other direction.
                string journeyType = "S";
                if (remarksInformation.Journeys.Count > 1)
                {
                    journeyType = (journey.Direction.Equals(NonLocalizableResources.RAIL_SEGMENT_DIRECTION_OUTWARD, StringComparison.InvariantCultureIgnoreCase))
                                    ? "O"
                                    : "R";
                }

                // Every leg uses origSegmentNumber with a rising legIndex, so the legs of one
                // journey read S4L1, S4L2 and so on.
                string segmentDescription =
                    GetSegmentDescription(origSegmentNumber, legIndex, origin, arrival, departureTime, arrivalTime,
                                          confirmationNumberTag, domesticInternational, ticketImageTag,
                                          serviceClass, arrivalDateKey, journeyType);

                #region Set properties of OtherSegment

                var newSegment = new OtherSegment();
                // The segment itself is generic: vendor ZZ and city ZZZ are fixed, and the rail
                // details travel in the description text.
                newSegment.VendorCode = "ZZ";
                newSegment.SegmentStatusCode = status;
                // NumberOfPersons is 0 when the model has no passenger list.
                newSegment.NumberOfPersons = remarksInformation.Passengers != null ? remarksInformation.Passengers.Count() : 0;
                newSegment.StartLocation = new IataLocation("ZZZ", LocationType.City);
                ((Segment)newSegment).StartDateTime = trainSegment.Departure;
                newSegment.Description = segmentDescription;
                #endregion

                newSegments.Add(newSegment);
                // Links the rail model to the segment just built, so code that holds the model can
                // reach the created segment.
                trainSegment.Segment = newSegment;
                legIndex++;
            }

            return newSegments;
        }

        /// <summary>
        /// Generates the description string for the segments.
        /// </summary>
        /// <param name="segmentIndex"></param>
        /// <param name="legIndex"></param>
        /// <param name="origin"></param>
        /// <param name="arrival"></param>
        /// <param name="departureTime"></param>
        /// <param name="arrivalTime"></param>
        /// <param name="confirmationNumberTag"></param>
        /// <param name="domesticInternational"></param>
        /// <param name="ticketImageTag"></param>
        /// <param name="serviceClass"></param>
        /// <param name="arrivalDateKey"></param>
        /// <param name="journeyType"></param>
        /// <returns></returns>
        public static string GetSegmentDescription(int segmentIndex, int legIndex, string origin, string arrival,
                                                   string departureTime, string arrivalTime,
                                                   string confirmationNumberTag, string domesticInternational, object ticketImageTag,
                                                   string serviceClass, string arrivalDateKey, string journeyType)
        {
            // The description is made of three fixed parts with the two station names placed
            // between them: type, segment, leg, journey type, domestic key and class up to DEP-;
            // then times and arrival date up to ARR-; then confirmation and ticket image tag.
            string description = string.Format("/TYP-TRN/S{0}L{1}{2}{3}/CL-{4}/DEP-",
                                               segmentIndex, legIndex, journeyType, domesticInternational, serviceClass);
            string description2 = string.Format("/TD-{0}{1}/TA-{2}/ARR-", departureTime, arrivalDateKey, arrivalTime);
            // TrimStart drops the tag's leading '/' so it is not doubled. With no confirmation
            // number, this part reads '//' followed by the ticket image tag.
            string description3 = string.Format("/{0}/{1}", confirmationNumberTag.TrimStart('/'), ticketImageTag);

            int bookingOfferDescriptionCount =
              description.Length + description2.Length + description3.Length;

            // The 111-character limit covers the whole description, and the two station names
            // share whatever the three fixed parts leave. Example: if the fixed parts total 71
            // characters, 40 remain; names of 25 and 10 characters fit whole, while names of 30
            // and 30 are each cut to 20.
            var allowedSpaceLength = 111 - bookingOfferDescriptionCount;

            // Names are cleaned before cropping so that the lengths measured match the text that
            // is emitted.
            origin = ReplaceOddCharactersInStationNames(origin.Trim());
            arrival = ReplaceOddCharactersInStationNames(arrival.Trim());

            // Each name is cropped against the other's length, so the two calls split the space
            // between them consistently.
            var firstLocationCroppedToSpace = GetStringCroppedToFit(allowedSpaceLength, origin,
                                                                    arrival);
            var secondLocationCroppedToSpace = GetStringCroppedToFit(allowedSpaceLength, arrival,
                                                                    origin);


            // In this final cleaning, parentheses become spaces and apostrophes are removed, so
            // the result is never longer than the cropped text; then everything is upper-cased.
            // The class, confirmation and ticket tag are cleaned only here.
            return
                ReplaceOddCharacters(description + firstLocationCroppedToSpace.Trim() + (description2 +
                                               secondLocationCroppedToSpace.Trim()) + description3)
                                               .ToUpperInvariant();
        }

        /// <summary>
        /// Gets the string cropped to fit.
        /// </summary>
        /// <param name="allowedSpaceLength">Length of the allowed space.</param>
        /// <param name="firstString">The first string.</param>
        /// <param name="secondString">The second string.</param>
        /// <returns></returns>
        public static string GetStringCroppedToFit(int allowedSpaceLength, string firstString, string secondString)
        {
            // Lengths are taken from trimmed strings, but the cut is applied to firstString as
            // given, so callers pass text that is already trimmed.
            var firstLocationLength = firstString.Trim().Length;
            var secondLocationLength = secondString.Trim().Length;

            var substringLength = 0;

            /* If there is space to accommodate both locations then return
             * the entire first string
             */
            if (allowedSpaceLength >= (firstLocationLength + secondLocationLength))
            {
                substringLength = firstLocationLength;
            }
            else if (allowedSpaceLength < firstLocationLength + secondLocationLength)
            {
                // Otherwise the space is halved with integer division. When both names are longer
                // than half, the first gets half. A short first name keeps its full length, and a
                // long first name paired with a short second one takes whatever the second leaves.
                // Example with 40 allowed: 30 and 30 give 20; 12 and 35 give 12; 35 and 12 give
                // 28.
                var halfOfAllowedSpaceLength = allowedSpaceLength / 2;

                if (firstLocationLength > halfOfAllowedSpaceLength && secondLocationLength > halfOfAllowedSpaceLength)
                {
                    substringLength = halfOfAllowedSpaceLength;
                }
                else if (firstLocationLength <= halfOfAllowedSpaceLength)
                {
                    substringLength = firstLocationLength;
                }
                else if (firstLocationLength > halfOfAllowedSpaceLength && secondLocationLength <= halfOfAllowedSpaceLength)
                {
                    substringLength = allowedSpaceLength - secondLocationLength;
                }
            }

            return firstString.Substring(0, substringLength);
        }

        /// <summary>
        /// Creates rail TUR segments using the Book response obtained for Elsavan/Apollo GetBooking call.
        /// </summary>
        /// <param name="host"></param>
        /// <param name="factory"></param>
        /// <param name="numberOfSeats"></param>
        /// <param name="confirmationNumber"></param>
        /// <param name="status"></param>
        /// <param name="numberOfLegs"></param>
        /// <param name="remarksInformation"></param>
        /// <param name="segmentNumber">The segment number.</param>
        public static List<RailSegmentModel> CreateRailTurSegmentsFromBookResponse(Gds host, CommunicationFactory factory, int segmentNumber, int numberOfSeats, string confirmationNumber, string status, int numberOfLegs,
                                                               RemarksInformationModel remarksInformation)
        {
            List<string> railSegmentDescriptions = new List<string>();
            List<RailSegmentModel> railSegments = new List<RailSegmentModel>();

            List<JourneyModel> railVendorJourneys = remarksInformation.Journeys;

            string direction = NonLocalizableResources.RAIL_SEGMENT_DIRECTION_OUTWARD;

            if (host == Gds.Apollo && status.Equals("BN", StringComparison.InvariantCultureIgnoreCase))
            {
                status = "BK";
            }

            // Here direction follows the previous journey and the comparison is case-sensitive, so
            // segmentIndex rises only when the direction changes. Example: starting at 4 with
            // Outward, Return, Return, the journeys get 5 and 5 after the first's 4; with Outward,
            // Return, Outward they get 4, 5 and 6. A first journey that does not match the outward
            // value exactly already moves the index to 5.
            int segmentIndex = segmentNumber;
            int journeyIndex = 0;
            foreach (JourneyModel journey in railVendorJourneys)
            {
                // journeyIndex counts from 1 and is used only to pick a fare when a leg has no
                // class code.
                journeyIndex++;

                if (!journey.Direction.Equals(direction))
                {
                    segmentIndex++;
                    direction = journey.Direction;
                }

                int legIndex = 1; 
                foreach (RailSegmentModel trainSegment in journey.Segments)
                {
                    // Stations are found by comparing each reference RailLocationCode with the
                    // leg's origin or destination Name, case-sensitively. The first match wins,
                    // and no match gives null, which is handled further down.
                    var originStation =
                        RCHReferenceDataHelper.Instance.IataStationLocations.FirstOrDefault(
                            s => s.RailLocationCode.Equals(trainSegment.Origin.Name));

                    var destinationStation =
                        RCHReferenceDataHelper.Instance.IataStationLocations.FirstOrDefault(
                            s => s.RailLocationCode.Equals(trainSegment.Destination.Name));

                    var departureDate = trainSegment.Departure.ToDDMMMFormatString();
                    var departureTime = trainSegment.Departure.ToHHMMFormatString();
                    var arrivalDate = trainSegment.Arrival.ToDDMMMFormatString();
                    var arrivalTime = trainSegment.Arrival.ToHHMMFormatString();

                    var confirmationNumberTag = (string.IsNullOrEmpty(confirmationNumber))
                                                    ? String.Empty
                                                    : string.Format("/CF-{0}", confirmationNumber);

                    // The first class code is used when the leg has any; otherwise the class is
                    // taken from the journey's fare below.
                    var serviceClass = ((trainSegment.ClassCodes != null) && (trainSegment.ClassCodes.Any()))
                                           ? trainSegment.ClassCodes.FirstOrDefault().Code
                                           : string.Empty;

                    // This makes two station service requests per leg, one for each end.
                    var domesticInternational = GetDomesticInternationalKey(trainSegment.Origin, trainSegment.Destination,
                                                                            remarksInformation.Vendor);
                    object ticketImageTag = GetTicketImageTag(remarksInformation, trainSegment);


                    if (string.IsNullOrEmpty(serviceClass))
                    {
                        // Fares are picked by journey position, falling back to the last fare when
                        // there are fewer fares than journeys. Example: three journeys and two
                        // fares use fares 1, 2 and 2. The class text is checked for SECOND, FIRST
                        // and BUSI in that order, case-sensitively; anything else leaves the class
                        // empty.
                        var fare = remarksInformation.Fares.Count() >= journeyIndex
                                      ? remarksInformation.Fares.ElementAt(journeyIndex-1)
                                      : remarksInformation.Fares.Last();
                        if(fare.Class.Contains("SECOND"))
                            serviceClass = "B";
                        else if (fare.Class.Contains("FIRST"))
                            serviceClass = "A";
                        else if (fare.Class.Contains("BUSI"))
                            serviceClass = "H";
                    }
                    
                    var arrivalDateKey = String.Empty;
                    arrivalDateKey = "/DTA-" + arrivalDate;

                    string journeyType = "S";
                    if (railVendorJourneys.Count > 1)
                    {
                        journeyType = (journey.Direction.Equals(NonLocalizableResources.RAIL_SEGMENT_DIRECTION_OUTWARD,StringComparison.InvariantCultureIgnoreCase))
                                      ? "O"
                                      : "R";
                    }


                    // As on the other path, a missing station or empty name is replaced by
                    // placeholder text.
                    if (originStation == null || originStation != null && string.IsNullOrEmpty(originStation.RailLocationName))
                    {
                        originStation = new IataStationModel
                                          {
                                              RailLocationName = "ORIGIN STATION"
                                          };
                    }

                    if (destinationStation == null || destinationStation != null && string.IsNullOrEmpty(destinationStation.RailLocationName))
                    {
                        destinationStation = new IataStationModel
                                          {
                                              RailLocationName = "RETURN STATION"
                                          };
                    }

                    // No length cropping is done here. Station names are used as found in the
                    // reference data, trimmed, and only parentheses and apostrophes are cleaned.
                    var description =
                        string.Format(
                            "/TYP-TRN/S{0}L{1}{2}{3}/CL-{4}/DEP-{5}/TD-{6}{7}/TA-{8}/ARR-{9}",
                                      segmentIndex, legIndex, journeyType,
                                      domesticInternational, serviceClass, originStation.RailLocationName.Trim(), departureTime,
                                      arrivalDateKey, arrivalTime, destinationStation.RailLocationName.Trim()).ToUpperInvariant();

                    description = ReplaceOddCharacters(description);

                    var sendSegment =
                        (description + confirmationNumberTag + "/" + ticketImageTag).ToUpperInvariant();
                    // The command is 0TUR, vendor ZZ, status, seat count, city ZZZ and departure
                    // date, then a dash and the description. Example: status BK and 2 seats give
                    // 0TURZZBK2ZZZ followed by the date, '-' and the description.
                    var railSegment =
                        string.Format("0TURZZ{0}{1}ZZZ{2}-{3}", status, numberOfSeats,
                                      departureDate, sendSegment);

                    // Each leg is sent to the host as soon as it is built, so commands go out in
                    // journey and leg order.
                    factory.SendTerminalCommand(railSegment);
                    // The stored Description is the text without the Apollo leading dash added
                    // below.
                    trainSegment.Description = sendSegment;
                    railSegments.Add(trainSegment);

                    if (host == Gds.Apollo)
                        sendSegment = "-" + sendSegment;

                    railSegmentDescriptions.Add(sendSegment);
                    legIndex++;
                }
            }

            // Returns the same RailSegmentModel objects from the input journeys, now carrying
            // their descriptions.
            return railSegments;
        }

        #region Private Methods

        /// <summary>
        /// Recursively rebuilds an element under its local name. An element with children gets only
        /// its child elements, so any text mixed between them is dropped; an element without
        /// children gets its text value.
        /// </summary>
        private static XElement GetNewXElement(XElement element)
        {
            XElement resultXml = new XElement(element.Name.LocalName);

            foreach (XAttribute attribute in element.Attributes())
            {
                // Attributes keep their original names, so namespaced attributes are not stripped;
                // namespace declarations are left out.
                if (!attribute.IsNamespaceDeclaration)
                {
                    resultXml.Add(attribute);
                }
            }
            if (element.HasElements)
            {
                foreach (XElement childXml in element.Elements())
                {
                    resultXml.Add(GetNewXElement(childXml));
                }
            }
            else
            {
                resultXml.Value = element.Value;
            }

            return resultXml;
        }


        private static string GetDomesticInternationalKey(LocationModel locationOrigin, LocationModel locationDestination, string vendorCode)
        {
            if (locationOrigin != null && locationDestination != null && !string.IsNullOrEmpty(vendorCode))
            {
                var bookingOriginStations = RailStationsHelper.Instance.GetStationsByUCode(locationOrigin.UICLocationCode,
                                                                                     vendorCode);

                var bookingDestinationStations = RailStationsHelper.Instance.GetStationsByUCode(locationDestination.UICLocationCode,
                                                                                     vendorCode);

                if (bookingOriginStations == null || !bookingOriginStations.Any() ||
                    bookingDestinationStations == null || !bookingDestinationStations.Any() ||
                    !bookingOriginStations.First().CountryCode.Equals(bookingDestinationStations.First().CountryCode,
                                                                     StringComparison.InvariantCultureIgnoreCase))
                {
                    return "I";
                }
                return "D";
            }
            return "D";
        }

        private static object GetTicketImageTag(RemarksInformationModel remarksInformation, RailSegmentModel trainSegment)
        {
            // The ticket link is matched by departure date and time, arrival time and train
            // number, in Elsavan formats. A null TrainNumber throws.
            var ticketLink = remarksInformation.GetTicketLinkBySegment(trainSegment.Departure.ToElsavanFormat(),
                                            trainSegment.Departure.ToElsavanTimeFormat(),
                                            trainSegment.Arrival.ToElsavanTimeFormat(),
                                            trainSegment.TrainNumber.ToString());

            // The tag defaults to the missing value and becomes the present value only when a
            // non-empty link is found.
            var ticketImageTag = NonLocalizableResources.RAIL_SEGMENT_TICKET_IMAGE_MISSING;

            if (!string.IsNullOrEmpty(ticketLink))
            {
                ticketImageTag = NonLocalizableResources.RAIL_SEGMENT_TICKET_IMAGE_PRESENT;
            }
            return ticketImageTag;
        }

        /// <summary>
        /// Replaces the odd characters with space, as handling of odd characters is rather erratic in GDSs
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        private static string ReplaceOddCharacters(string inputString)
        {
            // Parentheses become spaces, so the length is kept, while apostrophes are dropped.
            return
                inputString.Replace('(', ' ').Replace(')', ' ').Replace("'", string.Empty);
        }

        /// <summary>
        /// Replaces the odd characters with space,
        /// and also replaces multiple consecutive spaces with one space
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string ReplaceOddCharactersInStationNames(string inputString)
        {
            // Parentheses, commas and slashes become spaces, and apostrophes and hyphens are
            // removed; then a single pass turns each pair of spaces into one. Example: 'Paris
            // (Nord)' becomes 'Paris  Nord ' and then 'Paris Nord '. A run of three or more spaces
            // is only partly collapsed.
            return
                inputString
                    .Replace('(', ' ')
                    .Replace(')', ' ')
                    .Replace("'", string.Empty)
                    .Replace(',', ' ')
                    .Replace('/', ' ')
                    .Replace("-", string.Empty)
                    .Replace("  ", " ");
        }

        /// <summary>
        /// Cabins the description.
        /// </summary>
        /// <param name="cabinCode">The cabin code.</param>
        /// <returns></returns>
        private static string CabinDescription(string cabinCode)
        {
            string cabinDescription = string.Empty;

            // Matching is exact and case-sensitive; any code other than the three listed gives an
            // empty string.
            switch (cabinCode)
            {
                case "1.SEG":
                    cabinDescription = "FIRST CLASS";
                    break;

                case "2.SEG":
                    cabinDescription = "STANDARD CLASS";
                    break;

                case "3.SEG":
                    cabinDescription = "BUSINESS CLASS";
                    break;

                default:
                    cabinDescription = string.Empty;
                    break;
            }

            return cabinDescription;
        }

        /// <summary>
        /// Gets the name without prefix.
        /// </summary>
        /// <param name="firstName">The matched name.</param>
        /// <returns></returns>
        private static string GetNameWithoutPrefix(string firstName)
        {
            // Only one trailing title is removed. It is matched case-sensitively on the raw end of
            // the string, with no separator needed. Example: 'JOHNMR' gives 'JOHN' and 'ANNMRS'
            // gives 'ANN'.
            string matchedName = firstName;
            //Remove the title at the end.
            if (firstName.EndsWith("MR"))
            {
                matchedName = firstName.Substring(0, firstName.Length - "MR".Length);
            }
            else if (firstName.EndsWith("MRS"))
            {
                matchedName = firstName.Substring(0, firstName.Length - "MRS".Length);
            }
            else if (firstName.EndsWith("MISS"))
            {
                matchedName = firstName.Substring(0, firstName.Length - "MISS".Length);
            }
            else if (firstName.EndsWith("MS"))
            {
                matchedName = firstName.Substring(0, firstName.Length - "MS".Length);
            }
            else if (firstName.EndsWith("MASTER"))
            {
                matchedName = firstName.Substring(0, firstName.Length - "MASTER".Length);
            }
            return matchedName;
        }

        /// <summary>
        /// Finds a rail passengers corresponding passenger in our current booking file
        /// </summary>
        /// <param name="currentBookingFile"></param>
        /// <param name="currentRailPassengers"></param>
        /// <param name="passengerReference"></param>
        /// <returns></returns>
        private static int GetPassengerNumber(BookingFile currentBookingFile, List<PassengerInformationModel> currentRailPassengers, string passengerReference)
        {
            // Returns 0 when the reference is empty, no rail passenger has that Id, or no booking
            // passenger matches by name. The booking passenger is matched by first name without
            // its title and by last name, both ignoring case; SingleOrDefault throws if more than
            // one matches at either step.
            int passengerNumber = 0;

            if (!string.IsNullOrEmpty(passengerReference))
            {
                var currentRailPassenger =
                    currentRailPassengers.SingleOrDefault(
                        c => c.Id == passengerReference);

                if (currentRailPassenger != null)
                {
                    var currentPassenger =
                        currentBookingFile.Passengers.SingleOrDefault(
                            p =>
                            GetNameWithoutPrefix(p.FirstName).Equals(currentRailPassenger.GivenName, StringComparison.InvariantCultureIgnoreCase) &&
                            p.LastName.Equals(currentRailPassenger.Surname, StringComparison.InvariantCultureIgnoreCase));

                    if (currentPassenger != null)
                    {
                        passengerNumber = currentPassenger.PassengerNumber;
                    }
                }
            }
            return passengerNumber;
        }
        #endregion
    }
}
