/*
 * Collects the parts of an air create-reservation request: a price result, air reservations, host
 * tokens and passenger requirements, on top of what BaseRequest holds. Each list is kept as a
 * private List paired with a ReadOnlyCollection field. Every getter passes both fields by ref to
 * CommonHelper.InitializeUnderlyingListAndReadOnlyCollection before using them. Each Add method
 * checks its argument, gets a message from ValidationHelper.ValidateMaximumInCollection against a
 * cap of 400, and appends only when that message is null or empty. The message is returned either
 * way, so a full list is reported as text rather than as an exception.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.SharedServices.Common;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Representation of the Air create reservation request.
    /// </summary>
    public class CreateReservationRequest : BaseRequest
    {
        /// <summary>
        /// Each pair below is one list and the read-only view handed to callers. In this class, the
        /// fields are only assigned through the helper calls in the getters.
        /// </summary>
        private ReadOnlyCollection<AirReservation> _readOnlyAirReservations;
        private List<AirReservation> _underlyingAirReservations;
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<APISRequirement> _readOnlyPassengerRequirements;
        private List<APISRequirement> _underlyingPassengerRequirements;

        /// <summary>
        /// This is the write path used by the reservation Add methods. Because the helper runs
        /// first, the list field is not read before the helper has had the chance to assign it.
        /// </summary>
        private List<AirReservation> UnderlyingAirReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirReservations, ref _readOnlyAirReservations);
                return _underlyingAirReservations;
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

        private List<APISRequirement> UnderlyingPassengerRequirements
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengerRequirements,
                                                                           ref _readOnlyPassengerRequirements);
                return _underlyingPassengerRequirements;
            }
        }

        /// <summary>
        /// The setter is internal, so code outside this assembly can read the price result but not
        /// assign it. Nothing in this class sets it.
        /// </summary>
        public AirPriceResult AirPriceResult { get; internal set; }

        /// <summary>
        /// This getter calls the same helper as UnderlyingAirReservations before returning the
        /// view, so it can be read before any reservation has been added.
        /// </summary>
        public ReadOnlyCollection<AirReservation> AirReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirReservations, ref _readOnlyAirReservations);
                return _readOnlyAirReservations;
            }
        }

        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        public ReadOnlyCollection<APISRequirement> PassengerRequirements
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengerRequirements,
                                                                           ref _readOnlyPassengerRequirements);
                return _readOnlyPassengerRequirements;
            }
        }

        /// <summary>
        /// Passes the current list, the count 1 and the cap 400 to the helper. The reservation is
        /// appended only if the returned message is null or empty, and that message is the method's
        /// result.
        /// </summary>
        public string AddAirReservation(AirReservation airReservation)
        {
            Verify.ArgumentIsNotNull("airReservation", airReservation);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirReservations, string.Empty, "AirReservation", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirReservations.Add(airReservation);
            }
            return validationMessage;
        }

        /// <summary>
        /// The whole collection's Count is checked in one call. A batch of 5 is judged as 5 items,
        /// and either all 5 are appended in order or none are. An empty collection is checked with
        /// a count of 0.
        /// </summary>
        public string AddAirReservation(ICollection<AirReservation> airReservations)
        {
            Verify.ArgumentIsNotNull("airReservations", airReservations);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirReservations, string.Empty, "AirReservation", airReservations.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirReservations.AddRange(airReservations);
            }
            return validationMessage;
        }

        /// <summary>
        /// Follows the same steps as AddAirReservation, using the host-token list and the label
        /// HostToken. The cap of 400 applies to this list on its own.
        /// </summary>
        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingHostTokens.Add(hostToken);
            }
            return validationMessage;
        }

        /// <summary>
        /// The batch is checked by its Count in one call, so the tokens are appended all together
        /// or not at all.
        /// </summary>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingHostTokens.AddRange(hostTokens);
            }
            return validationMessage;
        }

        /// <summary>
        /// Uses the label APISRequirement and the cap 400, and appends only when the helper's
        /// message is null or empty.
        /// </summary>
        public string AddPassengerRequirement(APISRequirement passengerRequirement)
        {
            Verify.ArgumentIsNotNull("passengerRequirement", passengerRequirement);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengerRequirements, string.Empty, "APISRequirement", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPassengerRequirements.Add(passengerRequirement);
            }
            return validationMessage;
        }

        /// <summary>
        /// The Count of the batch goes to the helper at once, so either every requirement is added
        /// or the list is left unchanged.
        /// </summary>
        public string AddPassengerRequirement(ICollection<APISRequirement> passengerRequirements)
        {
            Verify.ArgumentIsNotNull("passengerRequirements", passengerRequirements);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengerRequirements, string.Empty, "APISRequirement", passengerRequirements.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPassengerRequirements.AddRange(passengerRequirements);
            }
            return validationMessage;
        }

        /// <summary>
        /// AccessContext is not declared in this class, so it comes from BaseRequest. No argument
        /// check is made here, so passing null stores null.
        /// </summary>
        public void AddAccessContext(AccessContext accessContext)
        {
            AccessContext = accessContext;
        }
    }
}
