using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Contains the details about the baggage allowance and maximum dimensions and weights that may be carried.
    /// </summary>
    /// <remarks>
    /// <list type="bullet">
    /// <item>3 Characters</item>
    /// <item>Examples: 1PC,1N,2P,NC,SML1</item>
    /// </list>
    /// </remarks>
    public class BaggageDetail
    {
        #region Private fields
        /// <summary>
        /// Callers only ever see this read-only wrapper; additions go through the list below, so
        /// the collection can grow only through the Add methods and their limit checks.
        /// </summary>
        private ReadOnlyCollection<BaggageRestriction> _readOnlyBaggageRestrictions;
        private List<BaggageRestriction> _underlyingBaggageRestrictions;

        #endregion
        #region Private properties

        /// <summary>
        /// Every internal access goes through this getter, so the list and its read-only wrapper
        /// are set up together on first use whichever one is touched first.
        /// </summary>
        private List<BaggageRestriction> UnderlyingBaggageRestrictions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBaggageRestrictions, ref _readOnlyBaggageRestrictions);
                return _underlyingBaggageRestrictions;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BaggageDetail"/>.
        /// </summary>
        /// <param name="applicableBags">The applicable bags.</param>
        /// <remarks>
        /// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
        /// </remarks>
        public BaggageDetail(string applicableBags)
        {
            // A null or empty allowance code is rejected here, so ApplicableBags is never empty on
            // a constructed instance.
            Verify.ArgumentIsNotNullOrEmpty("applicableBags", applicableBags);
            ApplicableBags = applicableBags;
        }

        /// <summary>
        /// Gets the applicable bags.
        /// </summary>
        /// <value>The applicable bags.</value>
        public string ApplicableBags { get; private set; }

        /// <summary>
        /// Gets or sets the approximate base price.
        /// </summary>
        /// <value>The approximate base price.</value>
        public Amount ApproximateBasePrice { get; internal set; }

        /// <summary>
        /// Gets or sets the approximate total price.
        /// </summary>
        /// <value>The approximate total price.</value>
        public Amount ApproximateTotalPrice { get; internal set; }

        /// <summary>
        /// Gets the baggage restrictions.
        /// </summary>
        /// <value>The baggage restrictions.</value>
        public ReadOnlyCollection<BaggageRestriction> BaggageRestrictions
        {
            get
            {
                // Reading this property creates the backing list if needed, so it is never null,
                // even for an allowance that has no restrictions.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBaggageRestrictions,
                                                                           ref _readOnlyBaggageRestrictions);
                return _readOnlyBaggageRestrictions;
            }
        }

        /// <summary>
        /// Gets or sets the base price.
        /// </summary>
        /// <value>The base price.</value>
        public Amount BasePrice { get; internal set; }

        /// <summary>
        /// Gets or sets the tax.
        /// </summary>
        /// <value>The tax.</value>
        public Amount Tax { get; internal set; }

        /// <summary>
        /// Gets or sets the total price.
        /// </summary>
        /// <value>The total price.</value>
        public Amount TotalPrice { get; internal set; }


        /// <summary>
        /// Adds the baggage restriction.
        /// </summary>
        /// <param name="baggageRestriction">The baggage restriction.</param>
        /// <returns></returns>
        /// <remarks>
		/// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
		/// <para><strong>Alternate Minimum/Maximums:</strong></para>
		/// <list type="bullet">
		///     <item>400 (CommonLimits.MaximumItinerary)</item>
		/// </list>
        /// </remarks>
        public string AddBaggageRestriction(BaggageRestriction baggageRestriction)
        {
            // Null is rejected before the limit check, so a null entry never reaches the list.
            Verify.ArgumentIsNotNull("baggageRestriction", baggageRestriction);

            // The check counts the current list plus one new item against
            // CommonLimits.MaximumItinerary; a non-empty message means the item is not added and
            // the message goes back to the caller.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingBaggageRestrictions, string.Empty,
                                                                         "BaggageRestriction", 1,
                                                                         CommonLimits.MaximumItinerary);
            // An empty or null result is the only signal of success, so callers must inspect the
            // returned string rather than expect an exception.
            if (string.IsNullOrEmpty(result))
                UnderlyingBaggageRestrictions.Add(baggageRestriction);

            return result;
        }

        /// <summary>
        /// Adds the baggage restriction.
        /// </summary>
        /// <param name="baggageRestrictions">The baggage restrictions.</param>
        /// <returns></returns>
        public string AddBaggageRestriction(ICollection<BaggageRestriction> baggageRestrictions)
        {
            // Only the collection itself is checked for null; its elements are not, so null items
            // inside it can reach the list.
            Verify.ArgumentIsNotNull("baggageRestrictions", baggageRestrictions);

            // The whole batch is checked as one unit: with 399 items held, adding 2 fails and
            // neither item is added, so a batch never lands in part.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingBaggageRestrictions, string.Empty,
                                                                         "BaggageRestriction", baggageRestrictions.Count,
                                                                         CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingBaggageRestrictions.AddRange(baggageRestrictions);

            return result;
        }
    }
}
