using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents a Route
    /// </summary>
    public class Route
    {
        /// <summary>
        /// Creates a new instance of a <see cref="Route"/>
        /// </summary>
        /// <param name="key">Unique Key for a route</param>
        /// <param name="legDetail">A flight leg result of an Air shopping transaction</param>
        public Route(string key, LegDetail legDetail)
        {
            // The key is validated and stored before legDetail is checked, so an invalid key is
            // reported first.
            Key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNull("legDetail", legDetail);

            // Goes through AddDetail and its cap, which a new route with one entry always passes.
            AddDetail(legDetail);
        }

        /// <summary>
        /// Creates a new instance of a <see cref="Route"/>
        /// </summary>
        /// <param name="key">Unique Key for a route</param>
        /// <param name="details">Collection of flight legs result of an Air shopping transaction</param>
        public Route(string key, ICollection<LegDetail> details)
        {
            key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNull("details", details);

            Key = key;

            // A route needs at least one leg detail; an empty collection throws instead of
            // producing an empty route.
            if (details.Count == 0)
            {
                throw new System.ArgumentException("Cannot create a Route object with no LegDetails.");
            }

            // The returned message is discarded, so more than 400 details leaves Details empty
            // instead of throwing.
            AddDetail(details);
        }

        private ReadOnlyCollection<LegDetail> _readOnlyDetails;
        private List<LegDetail> _underlyingDetails;

        private List<LegDetail> UnderlyingDetails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<LegDetail>(ref _underlyingDetails, ref _readOnlyDetails);
                return _underlyingDetails;
            }
        }

        /// <summary>
        /// Gets a read-only collection representing the Details
        /// </summary>
        public ReadOnlyCollection<LegDetail> Details
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<LegDetail>(ref _underlyingDetails, ref _readOnlyDetails);
                return _readOnlyDetails;
            }
        }

        /// <summary>
        /// Gets the Key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Adds a single LegDetail to the underlying collection
        /// </summary>
        /// <param name="detail">Leg Detail</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddDetail(LegDetail detail)
        {
            Verify.ArgumentIsNotNull("detail", detail); 

            // Each single add checks that one more detail still fits within 400.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection<LegDetail>(UnderlyingDetails, String.Empty, "LegDetail", 1, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingDetails.Add(detail);
            }

            return validationErrorMessage;
        }

        /// <summary>
        /// Adds a collection of LegDetail to the underlying collection
        /// </summary>
        /// <param name="details">Collection of Leg Details</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddDetail(ICollection<LegDetail> details)
        {
            Verify.ArgumentIsNotNull("details", details);

            // The whole batch is checked against the cap, so nothing is added if the total would
            // exceed 400.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection<LegDetail>(UnderlyingDetails, String.Empty, "LegDetail", details.Count, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingDetails.AddRange(details);
            }

            return validationErrorMessage;
        }
    }
}
