using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;


namespace Fenvato.TravelData.Response
{
    using OptionalService = Fenvato.TravelData.Domain.Services.OptionalService;
    /// <summary>
    /// Represents the <c>ANCILLARY SHOP</c> response.
    /// </summary>
    public class AncillaryShopResponse : BaseResponse
    {
        /// <summary>
        /// One cap of 400 is shared by air segments, passengers and embargo allowance infos;
        /// optional services and service rules are added without any limit check.
        /// </summary>
        private const int _maximumAirSegmentsAndOptionalServices = 400;

        /// <summary>
        /// Each collection is held as a mutable list plus a read-only view over it; both are
        /// created together by CommonHelper so the view always wraps the list that the Add methods
        /// fill.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;

        private ReadOnlyCollection<OptionalService> _readOnlyOptionalServices;
        private List<OptionalService> _underlyingOptionalServices;

        private ReadOnlyCollection<Person> _readOnlyPassengers;
        private List<Person> _underlyingPassengers;

        private ReadOnlyCollection<BaggageAllowanceInfo> _readOnlyEmbargoAllowanceInfos;
        private List<BaggageAllowanceInfo> _underlyingEmbargoAllowanceInfos;

        private ReadOnlyCollection<ServiceRule> _readOnlyOptionalServiceRules;
        private List<ServiceRule> _underlyingOptionalServiceRules;

        /// <summary>
        /// Private accessors give the Add methods the mutable list, while public properties hand
        /// out only the read-only view, so callers outside the class cannot change contents except
        /// through the Add methods.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                // Lazy initialization: the list and its view are created on first access from
                // either side, so an instance that never receives an item still returns an empty
                // collection rather than null.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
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

        private List<Person> UnderlyingPassengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _underlyingPassengers;
            }
        }

        private List<BaggageAllowanceInfo> UnderlyingEmbargoAllowanceInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEmbargoAllowanceInfos, ref _readOnlyEmbargoAllowanceInfos);
                return _underlyingEmbargoAllowanceInfos;
            }
        }

        private List<ServiceRule> UnderlyingOptionalServiceRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServiceRules, ref _readOnlyOptionalServiceRules);
                return _underlyingOptionalServiceRules;
            }
        }

        /// <summary>
        /// Gets the <see cref="AirSegment"/>s that are being evaluated.
        /// </summary>
        /// <value>A collection of <see cref="AirSegment"/> objects.</value>
        public virtual ReadOnlyCollection<AirSegment> AirSegments
        {
            // Returns the same read-only view on every call; items added later through
            // AddAirSegment show up in a view obtained earlier.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// Gets the<see cref="OptionalService"/>s requested for pricing.
        /// </summary>
        /// <value>A collection of <see cref="OptionalService"/> objects.</value>
        public virtual ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _readOnlyOptionalServices;
            }
        }

        /// <summary>
        /// Gets the <see cref="Person"/>s that are being traveling together.
        /// </summary>
        /// <value>A collection of <see cref="Person"/> objects.</value>
        public virtual ReadOnlyCollection<Person> Passengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _readOnlyPassengers;
            }
        }

        /// <summary>
        /// Gets a <c>Remark</c> object returned from an ancillary shop request.
        /// </summary>
        /// <value>A <c>Remark</c> object.</value>
        public Remark Remark { get; internal set; }

        /// <summary>
        /// Gets the rules for optional services from the ancillary shop response.
        /// </summary>
        /// <value>A collection of <see cref="ServiceRule"/>.</value>
        /// <remarks>Use CommonOptionalServiceCode or OptionalService.BookedServiceInformation.SsrCode
        /// property for linking <see cref="ServiceRule"/> to the <see cref="OptionalService"/>.</remarks>
        public ReadOnlyCollection<ServiceRule> OptionalServiceRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServiceRules, ref _readOnlyOptionalServiceRules);
                return _readOnlyOptionalServiceRules;
            }
        }


        /// <summary>
        /// Embargo allowance infos hold BaggageAllowanceInfo objects; the collection is capped at
        /// 400 like air segments and passengers.
        /// </summary>
        public virtual ReadOnlyCollection<BaggageAllowanceInfo> EmbargoAllowanceInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEmbargoAllowanceInfos, ref _readOnlyEmbargoAllowanceInfos);
                return _readOnlyEmbargoAllowanceInfos;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this response contained any error messages.
        /// </summary>
        /// <value><c>true</c> if this response contains any error messages; otherwise, <c>false</c>.
        /// </value>
        public bool ContainsErrorMessages
        {
            get
            {
                // ResponseMessages is initialized lazily in BaseResponse before it is returned, so
                // this guard only matters if a derived type overrides that behaviour.
                if (ResponseMessages != null)
                {
                    // Any stops at the first error, so this check does not scan every message once
                    // an error is found.
                    return ResponseMessages.Any(rp => rp.Type == MessageType.Error);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the collection of error messages returned in this response.
        /// </summary>
        /// <value>
        /// A collection of error messages returned in this response; 
        /// or an empty collection if no error messages returned.
        /// </value>
        public IEnumerable<string> ErrorMessages
        {
            get
            {
                // Deferred query: it runs again on each enumeration, so messages added after this
                // property is read still appear. No messages gives an empty sequence.
                return ((from rp in ResponseMessages
                         where rp.Type == MessageType.Error
                         select rp).Select(msg => msg.Value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance contains any warning messages.
        /// </summary>
        /// <value><c>true</c> if this instance contains any warning messages; otherwise, <c>false</c>.
        /// </value>
        public bool ContainsWarningMessages
        {
            get
            {
                if (ResponseMessages != null)
                {
                    return ResponseMessages.Any(rp => rp.Type == MessageType.Warning);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the collection of warning messages returned in this response.
        /// </summary>
        /// <remarks>
        /// If there are no warning messages returned then an empty collection will be returned.
        /// </remarks>
        /// <value>
        /// A collection of warning messages returned in this response. 
        /// </value>
        public IEnumerable<String> WarningMessages
        {
            get
            {
                // Deferred like ErrorMessages; each enumeration reflects the current message list.
                return ((from rp in ResponseMessages
                         where rp.Type == MessageType.Warning
                         select rp).Select(msg => msg.Value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this response contained any information messages.
        /// </summary>
        /// <value><c>true</c> if this response contains any information messages; otherwise, <c>false</c>.
        /// </value>
        public bool ContainsInfoMessages
        {
            get
            {
                if (ResponseMessages != null)
                {
                    return ResponseMessages.Any(rp => rp.Type == MessageType.Info);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the collection of information messages returned in this response.
        /// </summary>
        /// <value>
        /// A collection of information messages returned in this response; or an empty
        /// collection if no information messages returned.
        /// </value>
        public IEnumerable<string> InfoMessages
        {
            get
            {
                // Deferred like ErrorMessages; each enumeration reflects the current message list.
                return ((from rp in ResponseMessages
                         where rp.Type == MessageType.Info
                         select rp).Select(msg => msg.Value));
            }
        }

        /// <summary>
        /// Adds the air segment to the collection of air segments.
        /// </summary>
        /// <param name="airSegment">An <see cref="AirSegment"/> object to be add to the collection</param>
        /// <returns>An error message if an error occurred adding the air segment or string empty if 
        /// air segment was successfully added.</returns>
        public string AddAirSegment(AirSegment airSegment)
        {
            // The count check runs before the add; when it returns a message the segment is not
            // added, and the caller must inspect the returned string because nothing is thrown.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty,
                                                                                  "AirSegment", 1,
                                                                                  _maximumAirSegmentsAndOptionalServices);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                // No null check is made here, so a null segment is stored as a list entry.
                UnderlyingAirSegments.Add(airSegment);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Adds the air segment to the collection of air segments.
        /// </summary>
        /// <param name="airSegments">A collection of <see cref="AirSegment"/> to be added to the collection.</param>
        /// <returns>An error message if an error occurred adding the air segment or string empty if 
        /// air segment was successfully added.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <c>airSegments</c> argument is null.</exception>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);

            // The whole batch is checked against the cap by its Count and added all or nothing.
            // For example, 390 stored plus 15 incoming exceeds 400, so none of the 15 are added.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty,
                                                                                  "AirSegment", airSegments.Count,
                                                                                  _maximumAirSegmentsAndOptionalServices);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingAirSegments.AddRange(airSegments);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Adds the <see cref="OptionalService"/> to the collection of <see cref="OptionalService"/>s.
        /// </summary>
        /// <param name="optionalService">An <see cref="OptionalService"/> object to be add to the collection.</param>
        /// <returns>An error message if an error occurred adding the <see cref="OptionalService"/> or string empty if 
        /// air segment successfully added.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <c>optionalService</c> argument is null.</exception>
        public string AddOptionalService(OptionalService optionalService)
        {
            // Adds with no cap, so the returned string is always empty; the return value keeps the
            // shape of the other Add methods.
            Verify.ArgumentIsNotNull("optionalService", optionalService);

            UnderlyingOptionalServices.Add(optionalService);

            return String.Empty;
        }

        /// <summary>
        /// Adds the <see cref="OptionalService"/> to the collection of <see cref="OptionalService"/>s.
        /// </summary>
        /// <param name="optionalServices">A collection of <see cref="OptionalService"/> to be added to the collection.</param>
        /// <returns>An error message if an error occurred adding the <see cref="OptionalService"/> or string empty if 
        /// air segment successfully added.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <c>optionalServices</c> argument is null.</exception>
        public string AddOptionalService(ICollection<OptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);

            // Items are added one at a time without a cap; null elements inside the collection are
            // not rejected.
            foreach (OptionalService item in optionalServices)
            {
                UnderlyingOptionalServices.Add(item);
            }

            return String.Empty;
        }

        /// <summary>
        /// Adds the specified passenger to the collection of passengers.
        /// </summary>
        /// <param name="passenger"> A <see cref="Person"/> object to be added to the collection.</param>
        /// <returns>An error message if an error occurred adding the passenger or string empty if 
        /// passenger was successfully added.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <c>passenger</c> argument is null.</exception>
        public string AddPassenger(Person passenger)
        {
            Verify.ArgumentIsNotNull("passenger", passenger);

            // Passengers share the 400 cap and are reported under the "BookingTraveler" name in
            // the returned message.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengers, string.Empty,
                                                                                  "BookingTraveler", 1,
                                                                                  _maximumAirSegmentsAndOptionalServices);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingPassengers.Add(passenger);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Adds the collection of passengers to the collection of passengers.
        /// </summary>
        /// <param name="passengers"> A collection of <see cref="Person"/> to be added to the collection.</param>
        /// <returns>An error message if an error occurred adding the collection of passengers or string empty if 
        /// the collection of passengers was successfully added.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <c>passengers</c> argument is null.</exception>
        public string AddPassenger(ICollection<Person> passengers)
        {
            Verify.ArgumentIsNotNull("passengers", passengers);

            // Batch check by Count, added all or nothing, as for air segments.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengers, string.Empty,
                                                                                  "BookingTraveler", passengers.Count,
                                                                                  _maximumAirSegmentsAndOptionalServices);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingPassengers.AddRange(passengers);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Removes all of the existing <c>OptionalService</c> objects from the internal collection of <c>OptionalService</c> objects.
        /// </summary>
        public void RemoveAllOptionalService()
        {
            // Clears the underlying list, so any read-only view already handed out becomes empty
            // as well.
            UnderlyingOptionalServices.Clear();
        }

        public string AddEmbargoAllowanceInfo(BaggageAllowanceInfo embargoAllowanceInfo)
        {
            // Here the collection name is passed as the second argument and the third is empty,
            // the reverse of the other Add calls; this affects only the text of the returned
            // message.
            string strErrorMessage =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingEmbargoAllowanceInfos,
                                                             "EmbargoAllowanceInfos", "", 1,
                                                             _maximumAirSegmentsAndOptionalServices);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingEmbargoAllowanceInfos.Add(embargoAllowanceInfo);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// This batch overload neither checks its argument for null nor validates the batch Count,
        /// since the check is made with an item count of 1.
        /// </summary>
        public string AddEmbargoAllowanceInfo(ICollection<BaggageAllowanceInfo> embargoAllowanceInfos)
        {
            // Because the item count is 1, a batch is accepted whenever fewer than 400 infos are
            // stored, no matter how large it is.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingEmbargoAllowanceInfos,
                                                                                  "EmbargoAllowanceInfos", "", 1,
                                                                                  _maximumAirSegmentsAndOptionalServices);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingEmbargoAllowanceInfos.AddRange(embargoAllowanceInfos);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Adds the rule for optional service to the collection of <see cref="ServiceRule"/>s.
        /// </summary>
        /// <param name="serviceRule">An <see cref="ServiceRule"/> object to be added to the collection of services rules.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <c>serviceRule</c> argument is null.</exception>
        /// <remarks>Use CommonOptionalServiceCode or OptionalService.BookedServiceInformation.SsrCode
        /// property for linking <see cref="ServiceRule"/> to the <see cref="OptionalService"/>.</remarks>
        public void AddOptionalServiceRule(ServiceRule serviceRule)
        {
            Verify.ArgumentIsNotNull("serviceRule", serviceRule);

            // Service rules have no cap and no return value; a null rule throws
            // ArgumentNullException before anything is added.
            UnderlyingOptionalServiceRules.Add(serviceRule);
        }

        /// <summary>
        /// Adds the rule for optional service to the collection of <see cref="ServiceRule"/>s.
        /// </summary>
        /// <param name="optionalServiceRules">An <see cref="ServiceRule"/> collection object to be added to the collection of services rules.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <c>optionalServiceRules</c> argument is null.</exception>
        /// <remarks>Use CommonOptionalServiceCode or OptionalService.BookedServiceInformation.SsrCode
        /// property for linking <see cref="ServiceRule"/> to the <see cref="OptionalService"/>.</remarks>
        public void AddOptionalServiceRule(ICollection<ServiceRule> optionalServiceRules)
        {
            Verify.ArgumentIsNotNull("optionalServiceRules", optionalServiceRules);

            // The whole collection is appended in one AddRange; null elements inside it are not
            // filtered.
            UnderlyingOptionalServiceRules.AddRange(optionalServiceRules);
        }

    }
}
