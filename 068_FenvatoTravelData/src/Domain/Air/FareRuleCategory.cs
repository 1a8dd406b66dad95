using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents the Categories in which fare rules are summarized
    /// </summary>
    public class FareRuleCategory
    {
        /// <summary>
        /// Upper bound passed to ValidationHelper.ValidateMaximumInCollection by both
        /// AddCategoryCode overloads.
        /// </summary>
        private const int _maximumCategories = 10;

        private ReadOnlyCollection<FareRuleCategoryCodeType> _readOnlyCategoryCodes;
        private List<FareRuleCategoryCodeType> _underlyingCategoryCodes;

        private List<FareRuleCategoryCodeType> UnderlyingCategoryCodes
        {
            get
            {
                // The underlying list and its read-only wrapper are created together on first
                // access, so either property can be read first and both stay in step.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FareRuleCategoryCodeType>(ref _underlyingCategoryCodes, ref _readOnlyCategoryCodes);
                return _underlyingCategoryCodes;
            }
        }

        /// <summary>
        /// Creates a new instance of a <see cref="FareRuleCategory"/>
        /// </summary>
        /// <param name="categoryCode">Single Category Code</param>
        public FareRuleCategory(FareRuleCategoryCodeType categoryCode)
        {
            // This constructor bypasses AddCategoryCode and its validation; an empty list always
            // has room for one code.
            UnderlyingCategoryCodes.Add(categoryCode);
        }

        /// <summary>
        /// Creates a new instance of a <see cref="FareRuleCategory"/>
        /// </summary>
        /// <param name="categoryCodes">Collection of Category Codes</param>
        public FareRuleCategory(ICollection<FareRuleCategoryCodeType> categoryCodes)
            : this(categoryCodes, String.Empty)
        {

        }

        /// <summary>
        /// Creates a new instance of a <see cref="FareRuleCategory"/>
        /// </summary>
        /// <param name="categoryCodes">Collection of Category Codes</param>
        /// <param name="fareInfoReference">Relevant Fare Info Reference</param>
        public FareRuleCategory(ICollection<FareRuleCategoryCodeType> categoryCodes, string fareInfoReference)
        {
            // A null collection is rejected before Count is read below.
            Verify.ArgumentIsNotNull("categoryCodes", categoryCodes);

            // An instance must start with at least one category code, so an empty collection is an
            // error rather than an object with no codes.
            if (categoryCodes.Count == 0)
            {
                throw new ArgumentException("Cannot create an instance of a FareRuleCategory with an empty collection of Category Codes.");
            }

            // The returned validation message is discarded here, so a collection over the maximum
            // leaves the instance with no codes instead of throwing.
            AddCategoryCode(categoryCodes);

            // Assigned even when the codes were not added; the single-code constructor leaves this
            // null while the collection overload defaults it to an empty string.
            FareInfoReference = fareInfoReference;

        }

        /// <summary>
        /// Gets a read-only collection of the Category Codes
        /// </summary>
        public ReadOnlyCollection<FareRuleCategoryCodeType> CategoryCodes
        {
            get
            {
                // Returns a wrapper over the same list, so codes added later appear through this
                // collection without a new instance.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FareRuleCategoryCodeType>(ref _underlyingCategoryCodes, ref _readOnlyCategoryCodes);
                return _readOnlyCategoryCodes;
            }
        }

        /// <summary>
        /// Gets the Fare Info Reference
        /// </summary>
        public string FareInfoReference { get; internal set; }

        /// <summary>
        /// Adds a single Category code to the collection
        /// </summary>
        /// <param name="categoryCode">Category Code</param>
        public string AddCategoryCode(FareRuleCategoryCodeType categoryCode)
        {
            // Checks room for exactly one more entry against the maximum before anything is added.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingCategoryCodes, "FareRuleCategoryCodeType", "enumeration", 1, _maximumCategories);

            // An empty or null message means the check passed; the code is only added then.
            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingCategoryCodes.Add(categoryCode);
            }

            // Callers must inspect the returned message, because a rejected code is reported here
            // and no exception is thrown.
            return validationErrorMessage;
        }

        /// <summary>
        /// Adds a Collection of Category Codes
        /// </summary>
        /// <param name="categoryCodes">Collection of Category Codes</param>
        public string AddCategoryCode(ICollection<FareRuleCategoryCodeType> categoryCodes)
        {
            Verify.ArgumentIsNotNull("categoryCodes", categoryCodes);

            // The whole incoming count is checked at once, so a batch that would overflow is
            // rejected entirely rather than partially added.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingCategoryCodes, "FareRuleCategoryCodeType", "enumeration", categoryCodes.Count, _maximumCategories);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                // Duplicates are not filtered; the same code can appear more than once.
                UnderlyingCategoryCodes.AddRange(categoryCodes);
            }

            return validationErrorMessage;
        }
    }
}
