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
    /// <summary>An object encapsulating a pricing command.</summary>
    public class AirPricingCommand
    {
        /// <summary>
        /// The per-segment modifiers are held privately and exposed read-only, and only the Add
        /// methods change them.
        /// </summary>
        private ReadOnlyCollection<AirSegmentPricingModifier> _readOnlyAirSegmentPricingModifiers;
        private List<AirSegmentPricingModifier> _underlyingAirSegmentPricingModifiers;

        /// <summary>
        /// Internal code reaches the list through this property so the helper has prepared it and
        /// its read-only view.
        /// </summary>
        private List<AirSegmentPricingModifier> UnderlyingAirSegmentPricingModifiers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentPricingModifiers, ref _readOnlyAirSegmentPricingModifiers);
                return _underlyingAirSegmentPricingModifiers;
            }
        }

        /// <summary>AirPricingModifier</summary>
        public AirPricingModifier AirPricingModifier { get; internal set; }

        /// <summary>AirSegmentPricingModifiers</summary>
        public ReadOnlyCollection<AirSegmentPricingModifier> AirSegmentPricingModifiers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentPricingModifiers, ref _readOnlyAirSegmentPricingModifiers);
                return _readOnlyAirSegmentPricingModifiers;
            }
        }

        /// <summary>Indicates the cabin class to be used.</summary>
        public Fenvato.TravelData.ClassOfService? CabinClass { get; set; }

        /// <summary>A <see cref="string">string</see> containing a given pricing command key.</summary>
        public string CommandKey { get; set; }

        /// <summary>Add an individual air segment pricing modifier.</summary>
        /// <param name="airSegmentPricingModifier">An <see cref="AirSegmentPricingModifier">AirSegmentPricingModifier</see> object.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddAirSegmentPricingModifier(AirSegmentPricingModifier airSegmentPricingModifier)
        {
            // The argument is checked before validation, so later steps always have a modifier to
            // work with.
            Verify.ArgumentIsNotNull("airSegmentPricingModifier", airSegmentPricingModifier);

            // One modifier counts as 1 toward the limit of 400.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegmentPricingModifiers, string.Empty, "AirSegmentPricingModifier", 1, 400);

            if (string.IsNullOrEmpty(errorMessage) && airSegmentPricingModifier != null)
            {
                UnderlyingAirSegmentPricingModifiers.Add(airSegmentPricingModifier);
            }

            return errorMessage;
        }

        /// <summary>Add a collection of pricing modifier for individual air segments.</summary>
        /// <param name="airSegmentPricingModifiers">A <see cref="System.Collections.ICollection"/> of <see cref="AirSegmentPricingModifier">AirSegmentPricingModifier</see> objects.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddAirSegmentPricingModifier(ICollection<AirSegmentPricingModifier> airSegmentPricingModifiers)
        {
            Verify.ArgumentIsNotNull("airSegmentPricingModifiers", airSegmentPricingModifiers);

            // The batch is checked by its full count, so it is added entirely or not at all.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegmentPricingModifiers, string.Empty, "AirSegmentPricingModifier", airSegmentPricingModifiers.Count, 400);

            if (string.IsNullOrEmpty(errorMessage) && airSegmentPricingModifiers != null)
            {
                // An empty collection passes validation and adds nothing, and still returns no
                // error.
                UnderlyingAirSegmentPricingModifiers.AddRange(airSegmentPricingModifiers);
            }

            return errorMessage;
        }
    }
}
