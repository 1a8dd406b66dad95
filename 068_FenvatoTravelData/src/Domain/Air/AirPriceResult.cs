#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Common;

#endregion

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>An object encapsulating air pricing results.</summary>
    public class AirPriceResult
    {
        /// <summary>
        /// Solutions, fare rules and amenities each have their own private list and read-only view,
        /// and each is limited to 400 separately.
        /// </summary>
        private ReadOnlyCollection<AirPricingSolution> _readOnlyAirPricingSolutions;
        private List<AirPricingSolution> _underlyingAirPricingSolutions;

        private ReadOnlyCollection<FareRule> _readOnlyFareRules;
        private List<FareRule> _underlyingFareRules;

        private ReadOnlyCollection<Amenities> _readOnlyAmenities;
        private List<Amenities> _underlyingAmenities;

        /// <summary>
        /// Internal code uses these properties so that each list is prepared by the helper before
        /// being read or changed.
        /// </summary>
        private List<AirPricingSolution> UnderlyingAirPricingSolutions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingSolutions, ref _readOnlyAirPricingSolutions);
                return _underlyingAirPricingSolutions;
            }
        }

        private List<FareRule> UnderlyingFareRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRules, ref _readOnlyFareRules);
                return _underlyingFareRules;
            }
        }

        private List<Amenities> UnderlyingAmenities
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAmenities, ref _readOnlyAmenities);
                return _underlyingAmenities;
            }
        }

        ///<summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="AirPricingSolution"/> objects.</summary>
        public ReadOnlyCollection<AirPricingSolution> AirPricingSolutions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingSolutions, ref _readOnlyAirPricingSolutions);
                return _readOnlyAirPricingSolutions;
            }
        }

        /// <summary>The command key for the result.</summary>
        public string CommandKey { get; internal set; }

        /// <summary>An <see cref="Fenvato.TravelData.Domain.Common.ResultMessage">ResultMessage</see> object indicating any error encountered.</summary>
        public ResultMessage Error { get; internal set; }

        /// <summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="Fenvato.TravelData.Domain.Air.FareRule">FareRule</see> objects.</summary>
        public ReadOnlyCollection<FareRule> FareRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRules, ref _readOnlyFareRules);
                return _readOnlyFareRules;
            }
        }

        /// <summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="Fenvato.TravelData.Domain.Air.Amenities">Amenities</see> objects.</summary>
        public ReadOnlyCollection<Amenities> Amenities
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAmenities, ref _readOnlyAmenities);
                return _readOnlyAmenities;
            }
        }

        /// <summary>Add an individual fare rule to be returned in the result.</summary>
        /// <param name="fareRule">A <see cref="Fenvato.TravelData.Domain.Air.FareRule">FareRule</see> object.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddFareRule(FareRule fareRule)
        {
            Verify.ArgumentIsNotNull("fareRule", fareRule);

            // The label passed here is "Fare Rule" with a space, so any message built from it uses
            // that wording.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRules, string.Empty, "Fare Rule", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingFareRules.Add(fareRule);
            }

            return errorMessage;
        }

        /// <summary>Add a collection of fare rules be returned in the result.</summary>
        /// <param name="fareRules">A <see cref="System.Collections.ICollection"/> of <see cref="Fenvato.TravelData.Domain.Air.FareRule">FareRule</see> objects.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddFareRule(ICollection<FareRule> fareRules)
        {
            Verify.ArgumentIsNotNull("fareRules", fareRules);

            // A batch of fare rules is measured by its full count against the limit, so it is
            // either added entirely or not at all.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRules, string.Empty, "Fare Rule", fareRules.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingFareRules.AddRange(fareRules);
            }

            return errorMessage;
        }

        /// <summary>Add an individual pricing solution to be returned in the result.</summary>
        /// <param name="pricingSolution">A <see cref="AirPricingSolution">AirPricingSolution</see> object.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddPricingSolution(AirPricingSolution pricingSolution)
        {
            Verify.ArgumentIsNotNull("pricingSolution", pricingSolution);

            // A refused solution is not added, and the caller sees only the returned message, with
            // no exception.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingSolutions, string.Empty, "Air Pricing Solution", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirPricingSolutions.Add(pricingSolution);
            }

            return errorMessage;
        }

        /// <summary>Add a collection of pricing solutions.</summary>
        /// <param name="pricingSolutions">A <see cref="System.Collections.ICollection"/> of <see cref="AirPricingSolution">AirPricingSolution</see> objects.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddPricingSolution(ICollection<AirPricingSolution> pricingSolutions)
        {
            Verify.ArgumentIsNotNull("pricingSolutions", pricingSolutions);

            // The batch count is checked against the solutions already held before anything is
            // added.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingSolutions, string.Empty, "Air Pricing Solution", pricingSolutions.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                // An empty collection passes validation and adds nothing.
                UnderlyingAirPricingSolutions.AddRange(pricingSolutions);
            }

            return errorMessage;
        }

        /// <summary>Add a collection of amenities to the result.</summary>
        /// <param name="amenitiesList">A <see cref="System.Collections.ICollection"/> of <see cref="Fenvato.TravelData.Domain.Air.Amenities">Amenities</see> objects.</param>
        /// <returns>A <see cref="string">string</see> (null if the addtion is successful) containing an error message.</returns>
        public string AddAmenities(ICollection<Amenities> amenitiesList)
        {
            Verify.ArgumentIsNotNull("amenitiesList", amenitiesList);

            // Amenities can only be added as a collection. The label "AmenitiesList" is what
            // appears in any limit message.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAmenities, string.Empty, "AmenitiesList", amenitiesList.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAmenities.AddRange(amenitiesList);
            }

            return errorMessage;
        }
    }
}
