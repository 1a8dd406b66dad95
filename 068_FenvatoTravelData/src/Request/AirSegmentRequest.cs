using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;


namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Represents an air segment request such as in the low fare search service.
    /// </summary>
    public class AirSegmentRequest
    {
        /// <summary>
        /// Each collection is a private list exposed through a read-only wrapper, created in pairs
        /// by the helper on first access.
        /// </summary>
        private ReadOnlyCollection<AirAvailabilityInfo> _readOnlyAirAvailabilityInfos;
        private List<AirAvailabilityInfo> _underlyingAirAvailabilityInfos;
        private ReadOnlyCollection<FlightDetailInfo> _readOnlyFlightDetailInfos;
        private List<FlightDetailInfo> _underlyingFlightDetailInfos;
        private ReadOnlyCollection<string> _readOnlyFlightDetailReferences;
        private List<string> _underlyingFlightDetailReferences;
        private ReadOnlyCollection<AirEquipment> _readOnlyPlanes;
        private List<AirEquipment> _underlyingPlanes;
        private ReadOnlyCollection<PromotionalCode> _readOnlyRemarks;
        private List<PromotionalCode> _underlyingRemarks;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AirSegmentRequest"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="originCityOrAirportCode">The origin city or airport code. </param>
        /// <param name="destinationCityOrAirportCode">The destination city or airport code.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when any argument is null.</exception>
        /// <exception cref="System.ArgumentException">Thrown when any argument is an empty string.</exception>
        public AirSegmentRequest(string key, string originCityOrAirportCode, string destinationCityOrAirportCode)
        {
            // The key is validated and assigned inside this call, so it must run before the codes
            // are stored, and any failure throws before any property is set.
            ValidateParameters(key, originCityOrAirportCode, destinationCityOrAirportCode);

            OriginCityOrAirportCode = originCityOrAirportCode;
            DestinationCityOrAirportCode = destinationCityOrAirportCode;
        }
        #endregion

        #region Private Methods
        private void ValidateParameters(string key,
            string originCityOrAirportCode, string destinationCityOrAirportCode)
        {
            Verify.ArgumentIsNotNullOrEmpty("originCityOrAirportCode", originCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("destinationCityOrAirportCode", destinationCityOrAirportCode);
            
            // The value returned by the helper is stored, which may differ from the key passed in.
            Key = KeyGenerationHelper.ValidateKey(key);
        }

        /// <summary>
        /// These private accessors make sure each list and its wrapper exist before an add or clear
        /// is made through them.
        /// </summary>
        private List<AirAvailabilityInfo> UnderlyingAirAvailabilityInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirAvailabilityInfos, ref _readOnlyAirAvailabilityInfos);
                return _underlyingAirAvailabilityInfos;
            }
        }

        private List<FlightDetailInfo> UnderlyingFlightDetailInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFlightDetailInfos, ref _readOnlyFlightDetailInfos);
                return _underlyingFlightDetailInfos;
            }
        }

        private List<string> UnderlyingFlightDetailReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFlightDetailReferences, ref _readOnlyFlightDetailReferences);
                return _underlyingFlightDetailReferences;
            }
        }

        private List<AirEquipment> UnderlyingPlanes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPlanes, ref _readOnlyPlanes);
                return _underlyingPlanes;
            }
        }

        private List<PromotionalCode> UnderlyingRemarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRemarks, ref _readOnlyRemarks);
                return _underlyingRemarks;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the origin city or airport code.
        /// </summary>
        public string OriginCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the destination city or airport code.
        /// </summary>
        public string DestinationCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the collection of <see cref="AirAvailabilityInfo"/>.
        /// </summary>
        /// <value>The collection of <see cref="AirAvailabilityInfo"/>.</value>
        public ReadOnlyCollection<AirAvailabilityInfo> AirAvailabilityInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirAvailabilityInfos, ref _readOnlyAirAvailabilityInfos);
                return _readOnlyAirAvailabilityInfos;
            }
        }

        /// <summary>
        /// Gets the arrival time.
        /// </summary>
        /// <value>The arrival time.</value>
        public DateTime? ArrivalTime { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is blacklisted.
        /// </summary>
        /// <value><c>true</c> if this instance is blacklisted; otherwise, <c>false</c>.</value>
        public bool? BlackListed { get; internal set; }

        /// <summary>
        /// Gets the marketing air carrier.
        /// </summary>
        /// <value>The marketing air carrier.</value>
        public string CarrierCode { get; internal set; }

        /// <summary>
        /// Gets the class of service.
        /// </summary>
        /// <value>The class of service.</value>
        public ClassOfService? ClassOfService { get; internal set; }

        /// <summary>
        /// Gets the class of service code.
        /// </summary>
        /// <value>The class of service code.</value>
        public string ClassOfServiceCode { get; internal set; }

        /// <summary>
        /// Gets the departure time.
        /// </summary>
        /// <value>The departure time.</value>
        public DateTime? DepartureTime { get; internal set; }

        /// <summary>
        /// Gets the type of the electronic ticket.
        /// </summary>
        /// <value>The type of the electronic ticket.</value>
        public ElectronicTicketType? ElectronicTicketType { get; internal set; }

        /// <summary>
        /// Gets the collection of FlightDetailInfo.
        /// </summary>
        /// <value>The collection of FlightDetailInfo.</value>
        public ReadOnlyCollection<FlightDetailInfo> FlightDetailInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFlightDetailInfos, ref _readOnlyFlightDetailInfos);
                return _readOnlyFlightDetailInfos;
            }
        }

        /// <summary>
        /// Gets the collection of flight detail references.
        /// </summary>
        /// <value>The collection of flight detail references.</value>
        public ReadOnlyCollection<string> FlightDetailReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFlightDetailReferences, ref _readOnlyFlightDetailReferences);
                return _readOnlyFlightDetailReferences;
            }
        }

        /// <summary>
        /// Gets the marketing air carrier flight number.
        /// </summary>
        /// <value>The marketing air carrier flight number.</value>
        public int? FlightNumber { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is link available.
        /// </summary>
        /// <value><c>true</c> if this instance is link available; otherwise, <c>false</c>.</value>
        public bool? IsLinkAvailable { get; internal set; }

        /// <summary>
        /// Gets the operating air carrier.
        /// </summary>
        /// <value>The operating air carrier.</value>
        public string OperatingCarrierCode { get; internal set; }

        /// <summary>
        /// Gets the operating air carrier class of service.
        /// </summary>
        /// <value>The operating air carrier class of service.</value>
        public ClassOfService? OperatingClassOfService { get; internal set; }

        /// <summary>
        /// Gets the operating air carrier flight number.
        /// </summary>
        /// <value>The operating air carrier flight number.</value>
        public int? OperatingFlightNumber { get; internal set; }

        /// <summary>
        /// Gets the collection of Planes.
        /// </summary>
        /// <value>The collection of Planes.</value>
        public ReadOnlyCollection<AirEquipment> Planes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPlanes, ref _readOnlyPlanes);
                return _readOnlyPlanes;
            }
        }

        /// <summary>
        /// Gets the collection of Remarks.
        /// </summary>
        /// <value>The collection of Remarks.</value>
        public ReadOnlyCollection<PromotionalCode> Remarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRemarks, ref _readOnlyRemarks);
                return _readOnlyRemarks;
            }
        }

        /// <summary>
        /// Gets the status of the segment.
        /// </summary> 
        /// <value>The AirSegmentStatus.</value>
        public string Status { get; internal set; }
        #endregion

        #region AddAirAvailabilityInfo
        /// <summary>
        /// Adds the air availability info.
        /// </summary>
        /// <param name="airAvailabilityInfo">The AirAvailabilityInfo object to add.</param>
        /// <returns>An error message if something is invalid.</returns>
        public string AddAirAvailabilityInfo(AirAvailabilityInfo airAvailabilityInfo)
        {
            Verify.ArgumentIsNotNull("airAvailabilityInfo", airAvailabilityInfo);

            // Each add checks one more item against a ceiling of 400 and, on failure, returns the
            // message without adding anything.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirAvailabilityInfos, string.Empty, 
                                "AirAvailabilityInfo", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingAirAvailabilityInfos.Add(airAvailabilityInfo);
            }

            return error;
        }

        /// <summary>
        /// Adds a collection of <see cref="AirAvailabilityInfo"/>.
        /// </summary>
        /// <param name="airAvailabilityInfos">The collection of <see cref="AirAvailabilityInfo"/>.</param>
        /// <returns>An error message if something is invalid.</returns>
        public string AddAirAvailabilityInfo(ICollection<AirAvailabilityInfo> airAvailabilityInfos)
        {
            Verify.ArgumentIsNotNull("airAvailabilityInfos", airAvailabilityInfos);

            // An empty collection passes the check and adds nothing; a batch that would pass 400
            // in total is refused as a whole.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirAvailabilityInfos, string.Empty, 
                                "AirAvailabilityInfo", airAvailabilityInfos.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingAirAvailabilityInfos.AddRange(airAvailabilityInfos);
            }

            return error;
        }
        #endregion

        #region AddFlightDetailReference
        /// <summary>
        /// Adds the flight detail reference
        /// </summary>
        /// <param name="flightDetailReference">The flight detail reference to add</param>
        /// <returns>An error message if something is invalid.</returns>
        public string AddFlightDetailReference(string flightDetailReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("flightDetailReference", flightDetailReference);
            // References and detail infos are kept mutually exclusive: adding a reference clears
            // all detail infos, even if the add is then refused for size.
            UnderlyingFlightDetailInfos.Clear();
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingFlightDetailReferences, string.Empty, 
                                "FlightDetailReference", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingFlightDetailReferences.Add(flightDetailReference);
            }
            return error;
        }

        /// <summary>
        /// Adds a collection of flight detail references.
        /// </summary>
        /// <param name="flightDetailReferences">The collection of flight detail reference to add.</param>
        /// <returns>An error message if something is invalid.</returns>
        public string AddFlightDetailReference(ICollection<string> flightDetailReferences)
        {
            Verify.ArgumentIsNotNull("flightDetailReferences", flightDetailReferences);

            // The infos are cleared before the size check, so a refused batch still leaves the
            // infos empty.
            UnderlyingFlightDetailInfos.Clear();

            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingFlightDetailReferences, string.Empty, 
                                "FlightDetailReference", flightDetailReferences.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingFlightDetailReferences.AddRange(flightDetailReferences);
            }
            return error;
        }
        #endregion

        #region AddFlightDetailInfo
        /// <summary>
        /// Adds the flight detail info.
        /// </summary>
        /// <param name="flightDetailInfo">The FlightDetailInfo object to add.</param>
        /// <returns>An error message if something is invalid.</returns>
        public string AddFlightDetailInfo(FlightDetailInfo flightDetailInfo)
        {
            Verify.ArgumentIsNotNull("flightDetailInfo", flightDetailInfo);
            // Adding a detail info clears every reference, the mirror of the rule in the reference
            // methods.
            UnderlyingFlightDetailReferences.Clear();

            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingFlightDetailInfos, string.Empty, "FlightDetailInfo", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingFlightDetailInfos.Add(flightDetailInfo);
            }
            return error;
        }

        /// <summary>
        /// Adds a collection of <see cref="FlightDetailInfo"/>.
        /// </summary>
        /// <param name="flightDetailInfos">The collection of <see cref="FlightDetailInfo"/>.</param>
        /// <returns> An error message if something is invalid.</returns>
        public string AddFlightDetailInfo(ICollection<FlightDetailInfo> flightDetailInfos)
        {
            Verify.ArgumentIsNotNull("flightDetailInfos", flightDetailInfos);
            // This clearing also happens when the batch is later refused for passing the 400
            // limit.
            UnderlyingFlightDetailReferences.Clear();

            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingFlightDetailInfos, string.Empty,
                                "FlightDetailInfo", flightDetailInfos.Count,400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingFlightDetailInfos.AddRange(flightDetailInfos);
            }
            return error;
        }
        #endregion

        #region AddPlane
        /// <summary>
        /// Adds the plane.
        /// </summary>
        /// <param name="plane">The AirEquipments.</param>
        /// <returns>Error if unable to add.</returns>
        public string AddPlane(AirEquipment plane)
        {
            Verify.ArgumentIsNotNull("plane", plane);

            // Planes have a much lower ceiling than the other lists: at most 9 in total per
            // segment.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingPlanes, string.Empty, "AirEquipment", 1, 9);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingPlanes.Add(plane);
            }

            return error;
        }

        /// <summary>
        /// Adds a collection of <see cref="AirEquipment"/>.
        /// </summary>
        /// <param name="planes">The collection of <see cref="AirEquipment"/>.</param>
        /// <returns>Error if unable to add.</returns>
        public string AddPlane(ICollection<AirEquipment> planes)
        {
            Verify.ArgumentIsNotNull("planes", planes);

            // With 7 planes stored, a batch of 3 makes 10 and is refused entirely, while a batch
            // of 2 is accepted.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingPlanes, string.Empty,
                                "AirEquipment",planes.Count, 9);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingPlanes.AddRange(planes);
            }
            return error;
        }
        #endregion

        #region AddRemark
        /// <summary>
        /// Adds the remark.
        /// </summary>
        /// <param name="remark">The PromotionalCode to add.</param>
        /// <returns>Error if unable to add.</returns>
        public string AddRemark(PromotionalCode remark)
        {
            Verify.ArgumentIsNotNull("remark", remark);

            // Remarks are limited to 400 in total, and the segment and remark names are passed to
            // the helper for its message.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, "Segment", "Remark", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingRemarks.Add(remark);
            }

            return error;
        }

        /// <summary>
        /// Adds a collection of <see cref="PromotionalCode"/>.
        /// </summary>
        /// <param name="remarks">The collection of <see cref="PromotionalCode"/>.</param>
        /// <returns>Error if unable to add.</returns>
        public string AddRemark(ICollection<PromotionalCode> remarks)
        {
            Verify.ArgumentIsNotNull("remarks", remarks);

            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, "Segment", "Remark", remarks.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingRemarks.AddRange(remarks);
            }
            return error;
        }
        #endregion
    }
}
