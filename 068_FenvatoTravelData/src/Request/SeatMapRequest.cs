using System;
using System.Collections.Generic;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Seating;
using Fenvato.TravelData.Helpers;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Represents a Seat Map Request.  It is the information required to send to the
    /// Seat Map shared service in order to retrieve a list of seats for a specific airline
    /// on a particular flight.
    /// </summary>
    public class SeatMapRequest : BaseRequest
    {
        /// <summary>
        /// Caps host tokens at 10 per request, far below the 400 allowed for air segments.
        /// </summary>
        private const int _maximumHostTokens = 10;

        #region Backing Fields
        /// <summary>
        /// Each collection keeps a private list for writes and a read-only wrapper handed to
        /// callers, so items only enter through the Add methods and their limits.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<Person> _readOnlyPassengers;
        private List<Person> _underlyingPassengers;
        #endregion

        #region Accessors

        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingAirSegments,
                    ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }

        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingHostTokens,
                    ref _readOnlyHostTokens);
                return _underlyingHostTokens;
            }
        }

        private List<Person> UnderlyingPassengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengers,
                    ref _readOnlyPassengers);
                return _underlyingPassengers;
            }
        }
        #endregion

        /// <summary>
        /// Private so requests come only from the CreateBasicSeatMapRequest factories; null
        /// collections leave the matching list empty.
        /// </summary>
        private SeatMapRequest(ICollection<AirSegment> airSegmentRequests, ICollection<Person> passengers, ClassOfService? classOfService)
        {
            // With no class given, CabinClass keeps its enum default.
            if (classOfService.HasValue)
            {
                CabinClass = classOfService.Value;
            }

            if (airSegmentRequests != null)
            {
                // Segments go through the collection overload, which checks only the 400 limit and
                // not class of service agreement between segments.
                AddAirSegment(airSegmentRequests);
            }

            if (passengers != null)
            {
                AddPassenger(passengers);
            }
        }

        /// <summary>
        /// Gets the air segment requests.
        /// </summary>
        /// <value>A list of air segment requests.</value>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingAirSegments,
                    ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// Gets the host tokens.
        /// </summary>
        /// <value>The host tokens.</value>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingHostTokens,
                    ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        /// <summary>
        /// Gets the cabin class.
        /// </summary>
        /// <value>The cabin class.</value>
        public ClassOfService CabinClass { get; private set; }

        /// <summary>
        /// Gets or sets the host reservation.
        /// </summary>
        /// <value>The host reservation.</value>
        public HostReservation HostReservation { get; internal set; }

        /// <summary>
        /// Gets the passengers.
        /// </summary>
        /// <value>The passengers.</value>
        public ReadOnlyCollection<Person> Passengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengers,
                    ref _readOnlyPassengers);
                return _readOnlyPassengers;
            }
        }

        /// <summary>
        /// Gets or sets the modifier.
        /// </summary>
        /// <value>The modifier.</value>
        public SeatMapModifier Modifier { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether [seat guru indicator].
        /// </summary>
        /// <value><c>true</c> if [seat guru indicator]; otherwise, <c>false</c>.</value>
        public bool SeatGuruIndicator { get; internal set; }

        /// <summary>
        /// Adds an air segment request to the collection.
        /// </summary>
        /// <param name="airSegment">The air segment to add.</param>
        /// <exception cref="ArgumentNullException">The value provided is null.</exception>
        public string AddAirSegment(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);
            // A single segment must leave room under 400 and then match the class of service of
            // segments already held.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);

            if (String.IsNullOrEmpty(result))
            {
                // Checked against segments already added; the first segment, or one without a
                // class, always passes.
                result = ValidateClassOfService(airSegment, AirSegments);

                if (String.IsNullOrEmpty(result))
                {
                    UnderlyingAirSegments.Add(airSegment);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds air segment requests to the collection.
        /// </summary>
        /// <param name="airSegments">The air segments to add.</param>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            // The limit is checked on the incoming collection alone, not on the current count, and
            // the segments are not compared for class of service.
            string result = ValidationHelper.ValidateMaximumInCollection(airSegments, string.Empty, "AirSegment", airSegments.Count, 400);

            if (String.IsNullOrEmpty(result) && String.IsNullOrEmpty(result))
            {
                UnderlyingAirSegments.AddRange(airSegments);
            }

            return result;
        }

        /// <summary>
        /// Adds a Host Token to this request.
        /// </summary>
        /// <param name="hostToken">The host token.</param>
        public string AddHostToken(HostToken hostToken)
        {
            // Unlike the other single Add methods this one takes a null token without complaint,
            // and it still counts toward the 10 limit.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", 1, _maximumHostTokens);

            if (String.IsNullOrEmpty(result))
            {
                UnderlyingHostTokens.Add(hostToken);
            }

            return result;
        }

        /// <summary>
        /// Adds a Host Token to this request.
        /// </summary>
        /// <param name="hostTokens">The host tokens.</param>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);
            // Counts current tokens plus the incoming ones against the 10 limit; all are added or
            // none.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, _maximumHostTokens);

            if (String.IsNullOrEmpty(result))
            {
                UnderlyingHostTokens.AddRange(hostTokens);
            }

            return result;
        }

        /// <summary>
        /// Adds a passenger to the list of passengers.
        /// </summary>
        /// <param name="passenger">The passenger to add.</param>
        /// <exception cref="ArgumentNullException">The provided value is null.</exception>
        public string AddPassenger(Person passenger)
        {
            Verify.ArgumentIsNotNull("passenger", passenger);
            // At most 18 passengers per request; past that the reason is returned and the
            // passenger is not added.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengers, string.Empty, "Passenger", 1, 18);

            if (String.IsNullOrEmpty(result))
            {
                UnderlyingPassengers.Add(passenger);
            }

            return result;
        }

        /// <summary>
        /// Adds multiple passengers to this request.
        /// </summary>
        /// <param name="passengers">The passengers to add.</param>
        /// <exception cref="ArgumentNullException">The provided value is null.</exception>
        public string AddPassenger(ICollection<Person> passengers)
        {
            Verify.ArgumentIsNotNull("passengers", passengers);
            // The whole incoming set must fit within 18 together with current passengers,
            // otherwise none are added.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengers, string.Empty, "Passenger", passengers.Count, 18);

            if (String.IsNullOrEmpty(result))
            {
                foreach (Person passenger in passengers)
                {
                    UnderlyingPassengers.Add(passenger);
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a minimal Request to the Seat Map Shared Service. This request does not include any airsegmetnts or passengers <seealso cref="SeatMapRequest.AddAirSegment(AirSegment)"/> and <seealso cref="SeatMapRequest.AddPassenger(Person)"/> to add more to request
        /// </summary>
        /// <param name="classOfService">A value indicating the cabin class to retrieve a seatmap for or left as null is unspecified.</param>
        /// <remarks>Created a SeatMapRequest with a basic booking taveler details</remarks>
        public static SeatMapRequest CreateBasicSeatMapRequest(ClassOfService classOfService)
        {
            // The default traveller is added because this overload carries no passengers of its
            // own.
            ICollection<Person> passengers = new Collection<Person>
                                                 {
                                                     RetrieveDefaultBookingTraveler()
                                                 };

            return
                new SeatMapRequest(
                    null,
                    passengers,
                    classOfService);
        }

        /// <summary>
        /// Creates a minimal Request to the Seat Map Shared Service. <see cref="SeatMapRequest.AddAirSegment(AirSegment)"/> and <seealso cref="SeatMapRequest.AddPassenger(Person)"/> to add more to request
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        /// <param name="passengers">The passengers.</param>
        /// <param name="classOfService">A value indicating the cabin class to retrieve a seatmap for or left as null is unspecified.</param>
        /// <remarks>Create a SeatMapRequest with segment details and booking traveller  information</remarks>
        public static SeatMapRequest CreateBasicSeatMapRequest(AirSegment airSegment, ICollection<Person> passengers, ClassOfService classOfService)
        {
            // Null segment or passengers throw; an empty passenger collection is accepted.
            Verify.ArgumentIsNotNull("airSegment", airSegment);
            Verify.ArgumentIsNotNull("passenger", passengers);

            ICollection<AirSegment> airSegements = new Collection<AirSegment>
                                                       {
                                                           airSegment
                                                       };
            return
                new SeatMapRequest(
                    airSegements,
                    passengers,
                    classOfService);
        }

        /// <summary>
        /// Creates a minimal Request to the Seat Map Shared Service using the Class of Service specified in the
        /// AirSegment.  If no Class of Service is present in the AirSegment, this method throws an ArgumentException.
        /// To specifically provide the Class of Service, use the appropriate overload of this method that accepts a
        /// ClassOfService object.
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        /// <remarks>Create SeatMapRequest with segement details and default booking details(traveller details)</remarks>
        public static SeatMapRequest CreateBasicSeatMapRequest(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);
            // Throws ArgumentException when the segment has no class of service, because this
            // overload takes its cabin class from the segment.
            ValidateAirSegmentRequestHasClassOfService(airSegment);

            ICollection<AirSegment> airSegments = new Collection<AirSegment>
                                                      {
                                                          airSegment
                                                      };

            ICollection<Person> passengers = new Collection<Person>
                                                 {
                                                     RetrieveDefaultBookingTraveler()
                                                 };
            return
                new SeatMapRequest(
                    airSegments, passengers,
                    airSegment.ClassOfService);
        }

        /// <summary>
        /// Creates a minimal Request to the Seat Map Shared Service. This creates a basic seat map with 1 Air Segment and 1 Passenger. <seealso cref="SeatMapRequest.AddAirSegment(AirSegment)"/> and <seealso cref="SeatMapRequest.AddPassenger(Person)"/> to add more to request
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        /// <param name="passenger">The passenger.</param>
        /// <remarks>Createa a basic SeatMap request with segment details and a booking taveller</remarks>
        public static SeatMapRequest CreateBasicSeatMapRequest(AirSegment airSegment, Person passenger)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);
            Verify.ArgumentIsNotNull("passenger", passenger);
            // The same class of service rule applies here because the cabin class passed to the
            // constructor comes from the segment.
            ValidateAirSegmentRequestHasClassOfService(airSegment);

            ICollection<AirSegment> airSegmentList = new Collection<AirSegment>
                                                         {
                                                             airSegment
                                                         };

            ICollection<Person> passengers = new Collection<Person>
                                                 {
                                                     passenger
                                                 };
            return
                new SeatMapRequest(
                    airSegmentList,
                    passengers,
                    airSegment.ClassOfService);
        }

        /// <summary>
        /// Creates a minimal Request to the Seat Map Shared Service with a 1 passenger and one airsegment <seealso cref="SeatMapRequest.AddAirSegment(AirSegment)"/> and <seealso cref="SeatMapRequest.AddPassenger(Person)"/> to add more to request
        /// </summary>
        /// <param name="airSegments">The list of air segments.</param>
        /// <param name="passengers">The passenger list.</param>
        /// <remarks>Create a seatmap request with multiple air segment and multiple passenger details</remarks>
        public static SeatMapRequest CreateBasicSeatMapRequest(ICollection<AirSegment> airSegments, ICollection<Person> passengers)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            Verify.ArgumentIsNotNull("passengers", passengers);

            return
                new SeatMapRequest(
                    airSegments,
                    passengers,
                    null);
        }

        /// <summary>
        /// Returns an empty string when the new segment may join, or a message naming both classes
        /// when it clashes with an existing one; segments without a class never clash.
        /// </summary>
        private static string ValidateClassOfService(AirSegment newAirSegment, ICollection<AirSegment> existingAirSegments)
        {
            if (newAirSegment.ClassOfService.HasValue && existingAirSegments.Count > 0)
            {
                foreach (AirSegment existingAirSegment in existingAirSegments)
                {
                    if (existingAirSegment.ClassOfService.HasValue)
                    {
                        if (existingAirSegment.ClassOfService.Value != newAirSegment.ClassOfService.Value)
                        {
                            return string.Format(
                                "Cannot add the given Air Segment because its Class of Service is '{0}' and already contained in this request is an air segment with a Class of Service of '{1}'.  For now, the Seat Map Shared Service only allows air segments with the same Class of Service.",
                                newAirSegment.ClassOfService.Value.ToString(),
                                existingAirSegment.ClassOfService.Value.ToString());
                        }
                    }
                }
            }

            return string.Empty;
        }

        private static void ValidateAirSegmentRequestHasClassOfService(AirSegment airSegment)
        {
            if (!airSegment.ClassOfService.HasValue)
            {
                throw new ArgumentException("Cannot create a Basic SeatMapRequest from an AirSegment that does not have a ClassOfService specified.");
            }
        }

        private static Person RetrieveDefaultBookingTraveler()
        {
            // A fixed adult with key "1", used where a factory is given no passengers.
            return new Person(PassengerType.Adult, "1");
        }

    }
}
