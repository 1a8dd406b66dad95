using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Represents a collection of provider reservation infos which are used to construct the retrieve reservation 
    /// request.
    /// </summary>
    public class RetrieveReservationsRequest : BaseRequest
    {
        /// <summary>
        /// Both fields stay null until one of the properties below creates them through the helper.
        /// </summary>
        private ReadOnlyCollection<ProviderReservationInfo> _readOnlyProviderReservationInfos;
        private List<ProviderReservationInfo> _underlyingProviderReservationInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveReservationsRequest"/> class.
        /// </summary>
        /// <param name="providerReservationInfo">Provider Reservation info identifying the provider reservation which
        /// should be retrieved.</param>
        /// <exception cref="System.ArgumentNullException">When the Provider Reservation Information is null.</exception>
        public RetrieveReservationsRequest(ProviderReservationInfo providerReservationInfo)
            : base()
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            // A single info cannot exceed the 400 limit on a fresh request, so no size check is
            // made here.
            UnderlyingProviderReservationInfos.Add(providerReservationInfo);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveReservationsRequest"/> class.
        /// </summary>
        /// <param name="providerReservationInfos">Collection of Provider Reservation info identifying the provider reservation which
        /// should be retrieved.</param>
        /// <exception cref="System.ArgumentNullException">When the Provider Reservation Informations is null.</exception>
        /// <exception cref="System.ArgumentException">When the Collection of Provider Reservation Informations is empty.</exception>
        public RetrieveReservationsRequest(ICollection<ProviderReservationInfo> providerReservationInfos)
            : base()
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            // An empty collection throws here, although the add method it calls would accept an
            // empty collection without complaint.
            string error = providerReservationInfos.Count == 0
                ? "Cannot create Retrieve Reservations Response with an empty collection of ProviderReservationInfo objects."
                : string.Empty;

            if (!string.IsNullOrEmpty(error))
            {
                throw new ArgumentException(error);
            }
            // The returned error is discarded, so more than 400 infos leave this request empty
            // rather than raising an exception.
            AddProviderReservationInfo(providerReservationInfos);
        }
        /// <summary>
        /// All additions go through this property so that the list exists before use and the public
        /// read-only view wraps the same list.
        /// </summary>
        private List<ProviderReservationInfo> UnderlyingProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _underlyingProviderReservationInfos;
            }
        }

        /// <summary>
        /// Gets a collection of provider reservation information identifying the provider reservation which
        /// should be retrieved.
        /// </summary>
        public ReadOnlyCollection<ProviderReservationInfo> ProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _readOnlyProviderReservationInfos;
            }
        }

        /// <summary>
        /// Adds an extra provider reservation informations to the list of provider reservation informations to request.
        /// </summary>
        /// <param name="providerReservationInfo">Provider reservation information identifying the provider
        /// reservation which should be retrieved.</param>
        /// <returns>Will return an error string if anything goes wrong else will return empty string after successful execution</returns>
        /// <exception cref="System.ArgumentNullException">When the Provider Reservation Information is null.</exception>
        public string AddProviderReservationInfo(ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            // The check covers one new item against a ceiling of 400; when it fails, the list is
            // left unchanged and the message goes back to the caller.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos, string.Empty,
                                "ProviderReservationInfo", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            }
            return error;
        }

        /// <summary>
        ///  Adds a collection of provider reservation informations to the list of provider reservation informations to request.
        /// </summary>
        /// <param name="providerReservationInfos">Collection of Provider reservation information identifying the provider
        /// reservation which should be retrieved.</param>
        /// <returns>Will return an error string if anything goes wrong else will return empty string after successful execution</returns>
        /// <exception cref="System.ArgumentNullException">When the Provider Reservation Informations is null.</exception>
        public string AddProviderReservationInfo(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);
            // The whole batch is accepted or refused as one: with 395 stored, a batch of 6 adds
            // nothing and returns the error.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos,
                            string.Empty, "ProviderReservationInfo", providerReservationInfos.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingProviderReservationInfos.AddRange(providerReservationInfos);
            }
            return error;
        }
    }
}
