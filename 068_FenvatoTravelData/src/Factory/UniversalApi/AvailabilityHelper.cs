using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using TravelFactory = Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.UniversalApiAir;

namespace Fenvato.TravelData.Factory.UniversalApi
{
    /// <summary>
    /// Maps availability searches to host search legs, and host air segments back to model
    /// segments. The segment fields read here are the ones BookingFileCreationHelper writes.
    /// </summary>
    internal static class AvailabilityHelper
    {
        #region CreateRequest

        /// <summary>
        /// Builds the host availability request: one search leg for the search.
        /// </summary>
        internal static AvailabilitySearchReq CreateAvailabilityRequest(AirAvailabilitySearch availabilitySearch)
        {
            availabilitySearch.ValidateSearchParameters(false);

            AvailabilitySearchReq request = new AvailabilitySearchReq();
            request.SearchAirLeg = new SearchAirLeg[] { CreateSingleLegRequest(availabilitySearch) };
            return request;
        }

        /// <summary>
        /// Builds one search leg from the origin, destination and departure date and time of a
        /// search. The time window is sent only when both of its ends are set.
        /// </summary>
        internal static SearchAirLeg CreateSingleLegRequest(AirAvailabilitySearch availabilitySearch)
        {
            SearchAirLeg leg = new SearchAirLeg();
            leg.SearchOrigin = availabilitySearch.Origin.ToLocationArray();
            leg.SearchDestination = availabilitySearch.Destination.ToLocationArray();
            leg.SearchDepTime = new typeSearchTime();
            leg.SearchDepTime.PreferredTime = availabilitySearch.DepartureDate.ToWebServiceDateTime(availabilitySearch.Time);
            if (availabilitySearch.TimeWindowStart.HasValue && availabilitySearch.TimeWindowEnd.HasValue)
            {
                leg.SearchDepTime.TimeWindowStart = availabilitySearch.DepartureDate.ToWebServiceDateTime(availabilitySearch.TimeWindowStart);
                leg.SearchDepTime.TimeWindowEnd = availabilitySearch.DepartureDate.ToWebServiceDateTime(availabilitySearch.TimeWindowEnd);
            }

            return leg;
        }

        #endregion

        #region ParseResponse

        /// <summary>
        /// Reads the segments of an availability response, with their connections.
        /// </summary>
        internal static AirAvailabilityResponse ParseAvailabilityResponse(AvailabilitySearchRsp hostResponse)
        {
            AirAvailabilityResponse response = new AirAvailabilityResponse();
            response.SegmentList.AddRange(ParseAirSegments(hostResponse.AirSegmentList, hostResponse.FlightDetailsList, hostResponse.AirItinerarySolution, hostResponse.HostTokenList));
            return response;
        }

        /// <summary>
        /// Turns the host segment list into model segments, in list order. Each segment gets the
        /// value of the host token it refers to and the key of its first known flight details.
        /// Within an itinerary solution, a segment whose index is listed as a connection connects
        /// to the next segment of that solution.
        /// </summary>
        internal static List<TravelFactory.AirSegment> ParseAirSegments(UniversalApiAir.AirSegment[] hostSegments, FlightDetails[] flightDetails, AirItinerarySolution[] itinerarySolutions, HostToken[] hostTokens)
        {
            List<TravelFactory.AirSegment> segments = new List<TravelFactory.AirSegment>();
            if (hostSegments == null)
            {
                return segments;
            }

            foreach (UniversalApiAir.AirSegment hostSegment in hostSegments)
            {
                TravelFactory.AirSegment segment = ParseBasicSegmentInformation(hostSegment);

                if (!string.IsNullOrEmpty(hostSegment.HostTokenRef) && hostTokens != null)
                {
                    HostToken hostToken = hostTokens.FirstOrDefault(token => token.Key == hostSegment.HostTokenRef);
                    if (hostToken != null)
                    {
                        segment.FactoryHostTokenValues[hostToken.Key] = hostToken.Value;
                    }
                }

                if (hostSegment.FlightDetailsRef != null && flightDetails != null)
                {
                    FlightDetailsRef detailsRef = hostSegment.FlightDetailsRef.FirstOrDefault(reference => flightDetails.Any(details => details.Key == reference.Key));
                    if (detailsRef != null)
                    {
                        segment.FlightDetailsRefKey = detailsRef.Key;
                    }
                }

                segments.Add(segment);
            }

            if (itinerarySolutions != null)
            {
                foreach (AirItinerarySolution solution in itinerarySolutions)
                {
                    if (solution.AirSegmentRef == null || solution.Connection == null)
                    {
                        continue;
                    }

                    foreach (Connection connection in solution.Connection)
                    {
                        int index = connection.SegmentIndex;
                        if (index < 0 || index + 1 >= solution.AirSegmentRef.Length)
                        {
                            continue;
                        }

                        TravelFactory.AirSegment from = segments.FirstOrDefault(segment => segment.FactoryKey == solution.AirSegmentRef[index].Key);
                        TravelFactory.AirSegment to = segments.FirstOrDefault(segment => segment.FactoryKey == solution.AirSegmentRef[index + 1].Key);
                        if (from != null && to != null)
                        {
                            from.Connection = true;
                            from.ConnectingToSegment = to;
                            to.ConnectingFromSegment = from;
                        }
                    }
                }
            }

            return segments;
        }

        /// <summary>
        /// Reads the flight of one host segment. Times keep the local clock time the host gives,
        /// and the flight time is in minutes. An operating carrier other than the marketing
        /// carrier marks the segment as operated by another carrier.
        /// </summary>
        internal static TravelFactory.AirSegment ParseBasicSegmentInformation(UniversalApiAir.AirSegment hostSegment)
        {
            TravelFactory.AirSegment segment = new TravelFactory.AirSegment();
            segment.FactoryKey = hostSegment.Key;
            segment.RouteGroup = hostSegment.Group;
            segment.Carrier = new AirVendor(hostSegment.Carrier);

            int flightNumber;
            if (int.TryParse(hostSegment.FlightNumber, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out flightNumber))
            {
                segment.FlightNumber = flightNumber;
            }

            segment.Origin = new IataLocation(hostSegment.Origin, LocationType.Airport);
            segment.Destination = new IataLocation(hostSegment.Destination, LocationType.Airport);
            segment.StartDateTime = DateTimeOffset.Parse(hostSegment.DepartureTime, DateTimeFormatInfo.InvariantInfo).DateTime;
            segment.EndDateTime = DateTimeOffset.Parse(hostSegment.ArrivalTime, DateTimeFormatInfo.InvariantInfo).DateTime;

            double flightMinutes;
            if (double.TryParse(hostSegment.FlightTime, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out flightMinutes))
            {
                segment.Duration = TimeSpan.FromMinutes(flightMinutes);
            }

            segment.BookingClass = hostSegment.ClassOfService;
            List<AirBookingClass> bookingClasses = new List<AirBookingClass>();
            if (!string.IsNullOrEmpty(hostSegment.ClassOfService))
            {
                bookingClasses.Add(new AirBookingClass { BookingClass = hostSegment.ClassOfService });
            }
            segment.BookingClassAvailability = bookingClasses.AsReadOnly();

            segment.FactoryProviderCode = hostSegment.ProviderCode;
            segment.HostTokenReference = hostSegment.HostTokenRef;

            if (hostSegment.CodeshareInfo != null && !string.IsNullOrWhiteSpace(hostSegment.CodeshareInfo.OperatingCarrier)
                && hostSegment.CodeshareInfo.OperatingCarrier.Trim() != segment.Carrier.Code)
            {
                segment.OperatedBy = new AirVendor(hostSegment.CodeshareInfo.OperatingCarrier);
                segment.IsOperatedByAnotherCarrier = true;
            }

            return segment;
        }

        #endregion
    }
}
