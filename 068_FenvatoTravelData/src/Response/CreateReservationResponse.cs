using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// A CreateReservation Response Object containing a CreateReservation Response Payload.
    /// </summary>
    public class CreateReservationResponse : BaseResponse
    {
        #region Fields

        /// <summary>
        /// Provider reservation infos and air reservations each have a private list plus a
        /// read-only view. The views are exposed, and items are added only through the Add methods.
        /// </summary>
        private ReadOnlyCollection<ProviderReservationInfo> _readOnlyProviderReservationInfos;
        private List<ProviderReservationInfo>               _underlyingProviderReservationInfos;
        private ReadOnlyCollection<AirReservation> _readOnlyAirReservations;
        private List<AirReservation>               _underlyingAirReservations;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an Empty Create Reservation Response.
        /// </summary>
        public CreateReservationResponse() { }

        /// <summary>
        /// Create an Create Reservation Reponse containing 
        /// the required <see cref="ProviderReservationInfo"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfo"/> is null.
        /// </exception>
        /// <param name="providerReservationInfo">
        /// The <see cref="ProviderReservationInfo"/> of the created reservation.
        /// </param>
        public CreateReservationResponse(ProviderReservationInfo providerReservationInfo)
        {
            // A null info throws before anything is added, so this constructor always leaves
            // exactly one provider reservation info.
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);
            UnderlyingProviderReservationInfos.Add(providerReservationInfo);
        }

        /// <summary>
        /// Create an Create Reservation Reponse containing 
        /// the required <see cref="ProviderReservationInfo"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfos"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The specified <paramref name="providerReservationInfos"/> may not have no Count.
        /// </exception>
        /// <param name="providerReservationInfos">
        /// The <see cref="ProviderReservationInfo"/> of the created reservation.
        /// </param>
        public CreateReservationResponse(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);
            // An empty collection is rejected here. The add method below would otherwise accept
            // zero items and leave no provider reservation info.
            if (providerReservationInfos.Count == 0)
            {
                throw new ArgumentException("Cannot create a Create Reservation Response without at least one ProviderReservationInfo.");
            }
            // The returned error text is discarded, so a batch over the limit leaves the list
            // empty without an exception.
            AddProviderReservationInfo(providerReservationInfos);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The Air Pricing Solution - required for possible Air File creation or future operations.
        /// </summary>
        public AirPricingSolution AirPricingSolution { get; internal set; }

        /// <summary>
        /// AirReservation objects created or retrieved.
        /// </summary>
        public ReadOnlyCollection<AirReservation> AirReservations
        {
            get
            {
                // The list and its view are created on first access, so this never returns null,
                // even for a response created empty.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingAirReservations, ref _readOnlyAirReservations);
                return _readOnlyAirReservations;
            }
        }

        /// <summary>
        /// payment information to confirm or modify the reservation payment..
        /// </summary>
        public PaymentInfo PaymentInfo { get; internal set; }

        /// <summary>
        /// This read-only view covers the same list that the constructors and
        /// AddProviderReservationInfo fill.
        /// </summary>
        public ReadOnlyCollection<ProviderReservationInfo> ProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _readOnlyProviderReservationInfos;
            }
        }

        /// <summary>
        /// Underlying collection of AirReservation objects that were created or retrieved.
        /// </summary>
        private List<AirReservation> UnderlyingAirReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingAirReservations, ref _readOnlyAirReservations);
                return _underlyingAirReservations;
            }
        }

        private List<ProviderReservationInfo> UnderlyingProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _underlyingProviderReservationInfos;
            }
        }

        #endregion

        #region Add Methods

        /// <summary>
        /// Adds the specified <see cref="AirReservation"/> to this <see cref="CreateReservationResponse"/>
        ///  object after validating the AirReservation.
        /// </summary>
        /// <param name="airReservation">
        /// The AirReservation to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="AirReservation"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="airReservation"/> is null.
        /// </exception>
        public string AddAirReservation(AirReservation airReservation)
        {
            Verify.ArgumentIsNotNull("airReservation", airReservation);

            // One reservation is checked against the limit of 400. It is added only when the
            // returned text is null or empty.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirReservations, string.Empty, "AirReservation", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingAirReservations.Add(airReservation);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of <see cref="AirReservation"/> objects to this 
        /// <see cref="CreateReservationResponse"/> object after 
        /// validating each AirReservation object.
        /// </summary>
        /// <param name="airReservations">
        /// The collection of AirReservation objects to add to the 
        /// UnderlyingAirReservations collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="AirReservation"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="airReservations" /> is null.
        /// </exception>
        public string AddAirReservation(ICollection<AirReservation> airReservations)
        {
            Verify.ArgumentIsNotNull("airReservations", airReservations);
            // The batch count is checked against the current reservations and the limit of 400.
            // Either the whole batch is added or none of it.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirReservations, string.Empty, "AirReservation", airReservations.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingAirReservations.AddRange(airReservations);

            }
            return error;
        }

        /// <summary>
        /// Adds the specified <see cref="ProviderReservationInfo"/> to this <see cref="CreateReservationResponse"/>
        ///  object after validating the ProviderReservationInfo.
        /// </summary>
        /// <param name="providerReservationInfo">
        /// The <see cref="ProviderReservationInfo"/> to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="ProviderReservationInfo"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfo"/> is null.
        /// </exception>
        public string AddProviderReservationInfo(ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            // One info is checked against the limit of 400 before it is added.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of <see cref="ProviderReservationInfo"/> objects to this 
        /// <see cref="CreateReservationResponse"/> object after 
        /// validating each ProviderReservationInfo object.
        /// </summary>
        /// <param name="providerReservationInfos">
        /// The collection of ProviderReservationInfo objects to add to the 
        /// UnderlyingProviderReservationInfos collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="ProviderReservationInfo"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfos" /> is null.
        /// </exception>
        public string AddProviderReservationInfo(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);
            // The whole batch size is checked against the limit of 400. This overload adds nothing
            // on an error and returns the error text.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", providerReservationInfos.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingProviderReservationInfos.AddRange(providerReservationInfos);

            }
            return error;
        }

        #endregion
    }
}
