using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Seating;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    /// <summary>
    ///   This class represents a response from the Seat Map functionality.
    /// </summary>
    public class SeatMapResponse : BaseResponse
    {
        #region PrivateVariables

        /// <summary>
        /// Seven collections are each kept as a private list plus a read-only view. Only the
        /// passenger list has a maximum; the others accept any number of items.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;
        private ReadOnlyCollection<Person> _readOnlyPassengers;
        private List<Person> _underlyingPassengers;
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<OptionalService> _readOnlyOptionalServices;
        private List<OptionalService> _underlyingOptionalServices;
        private ReadOnlyCollection<Remark> _readOnlyRemarks;
        private List<Remark> _underlyingRemarks;
        private ReadOnlyCollection<SeatInfo> _readOnlySeatInfos;
        private List<SeatInfo> _underlyingSeatInfos;
        private ReadOnlyCollection<SeatMap> _readOnlySeatMaps;
        private List<SeatMap> _underlyingSeatMaps;

        #endregion

        #region PrivateProperties

        /// <summary>
        /// Each private accessor runs the shared helper before returning the list, so the add
        /// methods never touch an uninitialised field.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                // This runs on every access, so it must not replace a list that already holds
                // items.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }

        private List<Person> UnderlyingPassengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _underlyingPassengers;
            }
        }

        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _underlyingHostTokens;
            }
        }

        private List<OptionalService> UnderlyingOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _underlyingOptionalServices;
            }
        }

        private List<Remark> UnderlyingRemarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRemarks, ref _readOnlyRemarks);
                return _underlyingRemarks;
            }
        }

        private List<SeatInfo> UnderlyingSeatInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeatInfos, ref _readOnlySeatInfos);
                return _underlyingSeatInfos;
            }
        }

        private List<SeatMap> UnderlyingSeatMaps
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeatMaps, ref _readOnlySeatMaps);
                return _underlyingSeatMaps;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SeatMapResponse"/> class.
        /// </summary>
        /// <param name="cabinClass">The optional Cabin of the seats.</param>
        public SeatMapResponse(ClassOfService cabinClass)
        {
            // CabinClass can only be set here, because its setter is private. Every instance has a
            // cabin class, since this is the only constructor.
            this.CabinClass = cabinClass;
        }

        /// <summary>
        /// Gets the Air Segments of interest.
        /// </summary>
        /// <value>The Air Segments of interest.</value>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            // The public getter runs the same helper as the private one, so both work with the
            // same pair of fields.
            get
            {
                // Callers receive the read-only view; adding items is only possible through the
                // Add methods.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// Gets the optional Cabin of the seats.
        /// </summary>
        /// <value>The Cabin of the seats.</value>
        public ClassOfService CabinClass { get; private set; }

        /// <summary>
        /// Gets an optional copyright statement.
        /// </summary>
        /// <value>An optional copyright statement.</value>
        public string Copyright { get; internal set; }

        /// <summary>
        /// Gets a read only collection of Host Tokens.
        /// </summary>
        /// <value>A read only collection of Host Tokens.</value>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                // The returned view is read-only; new host tokens go in through AddHostToken.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        /// <summary>
        /// Gets a read only collection of Optional Services.
        /// </summary>
        /// <value>A read only collection of Optional Services.</value>
        public ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _readOnlyOptionalServices;
            }
        }

        /// <summary>
        /// Gets a read only collection of Passengers for the seat map.
        /// </summary>
        /// <value>A read only collection of Passengers for the seat map.</value>
        public ReadOnlyCollection<Person> Passengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _readOnlyPassengers;
            }
        }

        /// <summary>
        /// Gets the Remarks that pertain to the Seat Map.
        /// </summary>
        /// <value>The Remarks that pertain to the Seat Map.</value>
        public ReadOnlyCollection<Remark> Remarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRemarks, ref _readOnlyRemarks);
                return _readOnlyRemarks;
            }
        }

        /// <summary>
        /// Gets a read only collection of seat information for passengers.
        /// </summary>
        /// <value>A read only collection of seat information for passengers.</value>
        public ReadOnlyCollection<SeatInfo> SeatInfos
        {
            get
            {
                // Seat information is exposed read-only; AddSeatInfo is the only way to add to it.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeatInfos, ref _readOnlySeatInfos);
                return _readOnlySeatInfos;
            }
        }

        /// <summary>
        /// Gets a read only collection of seat maps for all the flight segments.
        /// </summary>
        /// <value>A read only collection of seat maps for all the flight segments.</value>
        public ReadOnlyCollection<SeatMap> SeatMaps
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeatMaps, ref _readOnlySeatMaps);
                return _readOnlySeatMaps;
            }
        }

        #region PublicMethods

        /// <summary>
        /// Adds an Air Segment to the collection.
        /// </summary>
        /// <param name="airSegment">The Air Segment to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddAirSegment(AirSegment airSegment)
        {
            // A null segment fails here; nothing is added.
            Verify.ArgumentIsNotNull("airSegment", airSegment);

            // Air segments have no maximum in this response, so adding always succeeds and the
            // return value is always empty.
            this.UnderlyingAirSegments.Add(airSegment);
            return string.Empty;
        }

        /// <summary>
        /// Adds a collection of Air Segments to the collection.
        /// </summary>
        /// <param name="airSegments">The collection of Air Segments to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            // Only the collection reference is checked; its items are not.
            Verify.ArgumentIsNotNull("airSegments", airSegments);

            // No limit check runs here, so any number of segments is accepted.
            this.UnderlyingAirSegments.AddRange(airSegments);
            return string.Empty;
        }

        /// <summary>
        /// Adds a Host Token to the collection.
        /// </summary>
        /// <param name="hostToken">The Host Token to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddHostToken(HostToken hostToken)
        {
            // A null host token fails here.
            Verify.ArgumentIsNotNull("hostToken", hostToken);

            // Host tokens have no maximum, so the return value is always empty.
            this.UnderlyingHostTokens.Add(hostToken);
            return string.Empty;
        }

        /// <summary>
        /// Adds a collection of Host Tokens to the collection.
        /// </summary>
        /// <param name="hostTokens">The collection of Host Tokens to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);

            // AddRange keeps the incoming order, after any tokens already held.
            this.UnderlyingHostTokens.AddRange(hostTokens);
            return string.Empty;
        }

        /// <summary>
        /// Adds an Optional Service to the collection.
        /// </summary>
        /// <param name="optionalService">The Optional Service to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddOptionalService(OptionalService optionalService)
        {
            // A null optional service fails here.
            Verify.ArgumentIsNotNull("optionalService", optionalService);

            this.UnderlyingOptionalServices.Add(optionalService);
            return string.Empty;
        }

        /// <summary>
        /// Adds a collection of Optional Services to the collection.
        /// </summary>
        /// <param name="optionalServices">The collection of Optional Services to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddOptionalService(ICollection<OptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);

            // No limit check runs here, unlike the passenger methods.
            this.UnderlyingOptionalServices.AddRange(optionalServices);
            return string.Empty;
        }

        /// <summary>
        /// Adds a passenger to the collection.
        /// </summary>
        /// <param name="passenger">The Person to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddPassenger(Person passenger)
        {
            // A null passenger fails here, before the limit check, so a null never counts toward
            // the maximum.
            Verify.ArgumentIsNotNull("passenger", passenger);

            // Passengers are the only collection in this response with a maximum. The count passed
            // is the number about to be added: one here.
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingPassengers,
                string.Empty,
                "Person",
                1,
                400);

            // The passenger is added only when the check returns no message. Otherwise the message
            // goes back to the caller and nothing changes.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingPassengers.Add(passenger);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a collection of passengers to the collection.
        /// </summary>
        /// <param name="passengers">The collection of Persons to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddPassenger(ICollection<Person> passengers)
        {
            // Only the collection reference is checked; items inside it are not.
            Verify.ArgumentIsNotNull("passengers", passengers);

            // The whole batch size is checked at once, so passengers.Count counts against the same
            // maximum of 400 as single adds.
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingPassengers,
                string.Empty,
                "BookingTraveler",
                passengers.Count,
                400);

            // Either the whole batch is added or none of it is.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingPassengers.AddRange(passengers);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a Remark to the collection.
        /// </summary>
        /// <param name="remark">The Remark to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddRemark(Remark remark)
        {
            // A null remark fails here.
            Verify.ArgumentIsNotNull("remark", remark);

            this.UnderlyingRemarks.Add(remark);
            return string.Empty;
        }

        /// <summary>
        /// Adds a collection of Remarks to the collection.
        /// </summary>
        /// <param name="remarks">The collection of Remarks to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddRemark(ICollection<Remark> remarks)
        {
            Verify.ArgumentIsNotNull("remarks", remarks);

            // Remarks have no maximum; the return value is always empty.
            this.UnderlyingRemarks.AddRange(remarks);
            return string.Empty;
        }

        /// <summary>
        /// Adds a SeatInfo to the collection.
        /// </summary>
        /// <param name="seatInfo">The SeatInfo to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddSeatInfo(SeatInfo seatInfo)
        {
            // A null seat info fails here.
            Verify.ArgumentIsNotNull("seatInfo", seatInfo);

            this.UnderlyingSeatInfos.Add(seatInfo);
            return string.Empty;
        }

        /// <summary>
        /// Adds a collection of SeatInfos to the collection.
        /// </summary>
        /// <param name="seatInfos">The collection of SeatInfos to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddSeatInfo(ICollection<SeatInfo> seatInfos)
        {
            Verify.ArgumentIsNotNull("seatInfos", seatInfos);

            // No limit check runs here; AddRange appends in the incoming order.
            this.UnderlyingSeatInfos.AddRange(seatInfos);
            return string.Empty;
        }

        /// <summary>
        /// Adds a SeatMap to the collection.
        /// </summary>
        /// <param name="seatMap">The SeatMap to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddSeatMap(SeatMap seatMap)
        {
            // A null seat map fails here.
            Verify.ArgumentIsNotNull("seatMap", seatMap);

            this.UnderlyingSeatMaps.Add(seatMap);
            return string.Empty;
        }

        /// <summary>
        /// Adds a collection of SeatMaps to the collection.
        /// </summary>
        /// <param name="seatMaps">The collection of SeatMaps to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddSeatMap(ICollection<SeatMap> seatMaps)
        {
            Verify.ArgumentIsNotNull("seatMaps", seatMaps);

            // Seat maps have no maximum; the return value is always empty.
            this.UnderlyingSeatMaps.AddRange(seatMaps);
            return string.Empty;
        }

        #endregion
    }
}
