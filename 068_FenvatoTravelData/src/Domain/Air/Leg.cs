using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents an Origin/Destination combination (Leg)
    /// </summary>
    public class Leg
    {
        /// <summary>
        /// Creates a new instance of a <see cref="Leg"/>
        /// </summary>
        /// <param name="key">Unique Identifier for Leg.</param>
        /// <param name="groupNumber">Group Number indicating where this group exists in a backbone subscription.</param>
        /// <param name="origin">An Origin IATA Location</param>
        /// <param name="destination">A Destination IATA Location</param>
        public Leg(string key, int groupNumber, IataLocation origin, IataLocation destination)
        {
            // The key is checked before the locations, so an invalid key is reported even when a
            // location is also null.
            Key = KeyGenerationHelper.ValidateKey(key);

            // The names given in errors are "originAirport" and "destinationAirport", not the
            // parameter names origin and destination.
            Verify.ArgumentIsNotNull("originAirport", origin);
            Verify.ArgumentIsNotNull("destinationAirport", destination);

            GroupNumber = groupNumber;
            Origin = origin;
            Destination = destination;
        }

        ///<summary>
        /// Gets the Destination IATA location
        ///</summary>
        public IataLocation Destination { get; private set; }

        private ReadOnlyCollection<LegDetail> _readOnlyDetails;
        private List<LegDetail> _underlyingDetails;

        private List<LegDetail> UnderlyingDetails
        {
            get
            {
                // Creates the list and read-only wrapper as a pair; Details never returns null.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<LegDetail>(ref _underlyingDetails, ref _readOnlyDetails);
                return _underlyingDetails;
            }
        }

        /// <summary>
        /// Gets the Details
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
        /// Gets the Group Number
        /// </summary>
        public int GroupNumber { get; private set; }

        /// <summary>
        /// Gets the Key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the Origin IataLocation
        /// </summary>
        public IataLocation Origin { get; private set; }

        /// <summary>
        /// Adds a single LegDetail to the underlying collection
        /// </summary>
        /// <param name="detail">LegDetail</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddDetail(LegDetail detail)
        {
            Verify.ArgumentIsNotNull("detail", detail);

            // Details are capped at 400 per leg, checked before each single add.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingDetails, String.Empty, "LegDetail", 1, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingDetails.Add(detail);
            }

            return validationErrorMessage;
        }

        /// <summary>
        /// Adds a collection of LegDetail to the underlying collection
        /// </summary>
        /// <param name="details">Collection of LegDetail</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddDetail(ICollection<LegDetail> details)
        {
            Verify.ArgumentIsNotNull("details", details);

            // The whole incoming count is checked against the cap at once; nothing is added if it
            // would overflow.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingDetails, String.Empty, "LegDetail", details.Count, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingDetails.AddRange(details);
            }

            return validationErrorMessage;
        }
    }
}
