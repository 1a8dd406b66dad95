/*
 * Holds the maximum dimensions, maximum weights and text infos for one restricted item, each kept
 * as a private list paired with a read-only view. Every getter, private or public, first passes
 * both fields of its pair to CommonHelper.InitializeUnderlyingListAndReadOnlyCollection before
 * reading them. Callers read through the public read-only properties and change contents only
 * through the Add methods. Those methods check the incoming count against
 * CommonLimits.MaximumItinerary and return the helper's message, adding items only when that
 * message is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Contains details of the size and weight allowance for a given restricted item.
    /// </summary>
    public class BaggageRestriction
    {
        #region Private fields
        /// <summary>
        /// Each read-only field and the list below it form a pair; every getter passes both by
        /// reference to the same helper, so the helper may set either one before it is read.
        /// </summary>
        private ReadOnlyCollection<Dimension> _readOnlyDimensions;
        private List<Dimension> _underlyingDimensions;

        private ReadOnlyCollection<TextInfo> _readOnlyTextInfos;
        private List<TextInfo> _underlyingTextInfos;

        private ReadOnlyCollection<Weight> _readOnlyWeights;
        private List<Weight> _underlyingWeights;
        #endregion
        #region Private properties

        /// <summary>
        /// The Add methods use this for both the limit check and the insert, so the helper runs
        /// before the list is counted or changed.
        /// </summary>
        private List<Dimension> UnderlyingDimensions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDimensions,
                                                                           ref _readOnlyDimensions);
                return _underlyingDimensions;
            }
        }

        private List<TextInfo> UnderlyingTextInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextInfos,
                                                                           ref _readOnlyTextInfos);
                return _underlyingTextInfos;
            }
        }

        private List<Weight> UnderlyingWeights
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingWeights,
                                                                           ref _readOnlyWeights);
                return _underlyingWeights;
            }
        }

        #endregion
        /// <summary>
        /// Gets the maximum dimensions.
        /// </summary>
        /// <value>The maximum dimensions.</value>
        public ReadOnlyCollection<Dimension> MaximumDimensions
        {
            // Returns the read-only field, not the list, so outside code has no way to add items
            // except the Add methods below.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDimensions,
                                                                           ref _readOnlyDimensions);
                return _readOnlyDimensions;
            }
        }

        /// <summary>
        /// Gets the text infos.
        /// </summary>
        /// <value>The text infos.</value>
        public ReadOnlyCollection<TextInfo> TextInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextInfos,
                                                                           ref _readOnlyTextInfos);
                return _readOnlyTextInfos;
            }
        }

        /// <summary>
        /// Gets the maximum weights.
        /// </summary>
        /// <value>The maximum weights.</value>
        public ReadOnlyCollection<Weight> MaximumWeights
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingWeights, ref _readOnlyWeights);
                return _readOnlyWeights;
            }
        }

        /// <summary>
        /// Adds the dimension.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        /// <returns></returns>
        /// <remarks>
		/// <para>Example: <see cref="Weight"/></para>
		/// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
		/// <para><strong>Alternate Minimum/Maximums:</strong></para>
		/// <list type="bullet">
		///     <item>400 (CommonLimits.MaximumItinerary)</item>
		/// </list>
        /// </remarks>
        public string AddDimension(Dimension dimension)
        {
            // A null argument is rejected here, before the limit check touches the list.
            Verify.ArgumentIsNotNull("dimension", dimension);

            // The fourth argument is the number of items about to be added, here 1; "Maximum" and
            // "Dimension" are the labels passed to the helper for this collection.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingDimensions, "Maximum",
                                                                         "Dimension", 1, CommonLimits.MaximumItinerary);
            // A null or empty result means the check passed; any other text is returned unchanged
            // and the list is left as it was.
            if (string.IsNullOrEmpty(result))
                UnderlyingDimensions.Add(dimension);

            // A limit rejection reaches the caller only through this string; nothing is thrown for
            // it here.
            return result;
        }

        /// <summary>
        /// Adds the dimension.
        /// </summary>
        /// <param name="dimensions">The dimensions.</param>
        /// <returns></returns>
        public string AddDimension(ICollection<Dimension> dimensions)
        {
            // Only the collection reference is checked; its elements are added as given, nulls
            // included.
            Verify.ArgumentIsNotNull("dimensions", dimensions);

            // The whole batch is checked by its Count, so three dimensions, for example, are
            // validated as one request of 3, not one at a time.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingDimensions, "Maximum",
                                                                         "Dimension", dimensions.Count,
                                                                         CommonLimits.MaximumItinerary);
            // AddRange runs only after the whole batch has passed, so the batch is added
            // completely or not at all.
            if (string.IsNullOrEmpty(result))
                UnderlyingDimensions.AddRange(dimensions);

            return result;
        }

        /// <summary>
        /// Adds the text info.
        /// </summary>
        /// <param name="textinfo">The text.</param>
        /// <returns></returns>
        /// <remarks>
		/// <para>Example: <see cref="Weight"/></para>
		/// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
		/// <para><strong>Alternate Minimum/Maximums:</strong></para>
		/// <list type="bullet">
		///     <item>400 (CommonLimits.MaximumItinerary)</item>
		/// </list>
        /// </remarks>
        public string AddTextInfo(TextInfo textinfo)
        {
            Verify.ArgumentIsNotNull("textinfo", textinfo);

            // Text infos pass an empty first label, unlike dimensions and weights, which pass
            // "Maximum".
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextInfos, string.Empty, "TextInfo", 1,
                                                                         CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingTextInfos.Add(textinfo);

            return result;
        }

        /// <summary>
        /// Adds the text info.
        /// </summary>
        /// <param name="textInfos">The text infos.</param>
        /// <returns></returns>
        public string AddTextInfo(ICollection<TextInfo> textInfos)
        {
            Verify.ArgumentIsNotNull("textInfos", textInfos);

            // The same all-or-nothing rule as the batch dimension add applies: textInfos.Count is
            // checked once before AddRange.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextInfos, string.Empty, "TextInfo",
                                                                         textInfos.Count,
                                                                         CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingTextInfos.AddRange(textInfos);

            return result;
        }

        /// <summary>
        /// Adds the weight.
        /// </summary>
        /// <param name="weight">The weight.</param>
        /// <returns></returns>
        /// <remarks>
		/// <para>Example: <see cref="Weight"/></para>
		/// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
		/// <para><strong>Alternate Minimum/Maximums:</strong></para>
		/// <list type="bullet">
		///     <item>400 (CommonLimits.MaximumItinerary)</item>
		/// </list>
        /// </remarks>
        public string AddWeight(Weight weight)
        {
            Verify.ArgumentIsNotNull("weight", weight);

            // This follows the same single-item pattern as AddDimension, with "Maximum" and
            // "Weight" as labels and the same CommonLimits.MaximumItinerary cap.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingWeights, "Maximum", "Weight", 1,
                                                                         CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingWeights.Add(weight);

            return result;
        }

        /// <summary>
        /// Adds the weight.
        /// </summary>
        /// <param name="weights">The weights.</param>
        /// <returns></returns>
        public string AddWeight(ICollection<Weight> weights)
        {
            Verify.ArgumentIsNotNull("weights", weights);

            // An empty collection still goes through the helper with a count of 0; if it passes,
            // AddRange adds nothing.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingWeights, "Maximum", "Weight",
                                                                         weights.Count, CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingWeights.AddRange(weights);

            // Returns the helper's message as it is, so a null or empty result means every weight
            // in the batch was stored.
            return result;
        }
    }
}
