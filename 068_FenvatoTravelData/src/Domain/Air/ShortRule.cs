namespace Fenvato.TravelData.Domain.Air
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// A fare rule entry with a category, an optional table number and 1 to 400 name/value pairs;
    /// the constructors always leave at least one pair.
    /// </summary>
    public class ShortRule
    {
        #region Private Fields

        private const int ADDING_SINGLE_ITEM_TO_COLLECTION = 1;
        private const int MAXIMUM_NAME_VALUE_ITEMS = 400;

        private ReadOnlyCollection<FareRuleNameValue> _readOnlyFareRuleNameValues;
        private List<FareRuleNameValue> _underlyingFareRuleNameValues;

        // Conveniently hide away the related collections as we want as we don't
        // want the Consuming Application to have/need visibility into those objects.
        private List<FareRuleNameValue> UnderlyingFareRuleNameValues
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRuleNameValues, ref _readOnlyFareRuleNameValues);
                return _underlyingFareRuleNameValues;
            }
        }

        #endregion Private Fields

        #region Constructor and Population Methods

        /// <summary>
        ///     Construct a valid ShortRule with only one Name/Value pair.
        /// </summary>
        /// <param name="category">A value representing the Category of this ShortRule</param>
        /// <param name="name">The corresponding Name of this ShortRule</param>
        /// <param name="value">The corresponding Value of this ShortRule</param>
        public ShortRule(int category, string name, string value)
            : this(category, name, value, string.Empty)
        {
        }

        /// <summary>
        ///     Construct a valid ShortRule with only one Name/Value pair anda a Table Number for Cat 16 or Cat 31 Fare Rules.
        /// </summary>
        /// <param name="category">A value representing the Category of this ShortRule</param>
        /// <param name="name">The corresponding Name of this ShortRule</param>
        /// <param name="value">The corresponding Value of this ShortRule</param>
        /// <param name="tableNumber">The corresponding table number to this ShortRule</param>
        public ShortRule(int category, string name, string value, string tableNumber)
        {
            // Name and value must be non-empty; the pair is built only after both pass, so a
            // failed check leaves no partial entry.
            Verify.ArgumentIsNotNullOrEmpty("name", name);
            Verify.ArgumentIsNotNullOrEmpty("value", value);

            Category = category;
            // The three-argument constructor passes an empty table number here.
            TableNumber = tableNumber;

            FareRuleNameValue fareRuleNameValue = new FareRuleNameValue(name, value);

            UnderlyingFareRuleNameValues.Add(fareRuleNameValue);
        }

        /// <summary>
        ///     Construct a valid ShortRule with a collection of Name/Value pairs and a Table Number for Cat 16 or Cat 31 Fare Rules.
        /// </summary>
        /// <param name="category">A value representing the Category of this ShortRule</param>
        /// <param name="tableNumber">The corresponding table number to this ShortRule</param>
        /// <param name="fareRulNameValues"> A colletion of FareRuleNameValue objects.</param>
        public ShortRule(int category, string tableNumber, ICollection<FareRuleNameValue> fareRulNameValues)
        {
            Verify.ArgumentIsNotNull("fareRulNameValues", fareRulNameValues);

            Category = category;
            TableNumber = tableNumber;

            PopulateFareRuleNameValues(this, fareRulNameValues);
        }

        #endregion Constructor and Population Methods

        #region Public Properties

        public int Category { get; private set; }
        public string TableNumber { get; internal set; }

        public ReadOnlyCollection<FareRuleNameValue> FareRuleNameValues
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRuleNameValues, ref _readOnlyFareRuleNameValues);
                return _readOnlyFareRuleNameValues;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Add a single nameValue to the collection.
        /// </summary>
        public string AddFareRuleNameValue(FareRuleNameValue nameValue)
        {
            Verify.ArgumentIsNotNull("nameValue", nameValue);

            // The current count plus 1 is compared with 400, so the 401st pair is refused with a
            // message and nothing is added.
            string returnValue = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRuleNameValues, string.Empty, "FareRuleNameValue",
                ADDING_SINGLE_ITEM_TO_COLLECTION, MAXIMUM_NAME_VALUE_ITEMS);

            if (string.IsNullOrEmpty(returnValue))
            {
                UnderlyingFareRuleNameValues.Add(nameValue);
            }

            return returnValue;
        }

        /// <summary>
        ///     Add one or more nameValues to the collection.
        /// </summary>
        public string AddFareRuleNameValue(ICollection<FareRuleNameValue> nameValues)
        {
            Verify.ArgumentIsNotNull("nameValues", nameValues);

            // The whole batch is checked against the cap before any add, so it is taken either
            // entirely or not at all; for example 390 existing plus 20 new is refused. An empty
            // batch passes and adds nothing.
            string returnValue = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRuleNameValues, string.Empty, "FareRuleNameValue", nameValues.Count,
                MAXIMUM_NAME_VALUE_ITEMS);

            if (string.IsNullOrEmpty(returnValue))
            {
                UnderlyingFareRuleNameValues.AddRange(nameValues);
            }

            return returnValue;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        ///     Given a collection of fareRuleNameValues, add them to the ShortRule.
        /// </summary>
        private static void PopulateFareRuleNameValues(ShortRule shortRule, ICollection<FareRuleNameValue> fareRuleNameValues)
        {
            // An empty collection throws here, unlike AddFareRuleNameValue, which accepts an empty
            // batch.
            string errorMessage = (fareRuleNameValues.Count == 0) ? "Cannot create ShortRule with an empty collection of fareRuleNameValues objects." : string.Empty;

            if (string.IsNullOrEmpty(errorMessage))
            {
                // 0 is passed because the incoming collection is the whole content, so only its
                // own size is checked against 400.
                errorMessage = ValidationHelper.ValidateMaximumInCollection(fareRuleNameValues, "Fare Rule", "Name Value", 0, MAXIMUM_NAME_VALUE_ITEMS);

                if (string.IsNullOrEmpty(errorMessage))
                {
                    foreach (FareRuleNameValue fareRuleNameValue in fareRuleNameValues)
                    {
                        shortRule.UnderlyingFareRuleNameValues.Add(fareRuleNameValue);
                    }
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new System.ArgumentException(errorMessage);
            }
        }

        #endregion Private Methods
    }
}
