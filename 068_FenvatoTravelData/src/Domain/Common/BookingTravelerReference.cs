/*
 * Holds a traveler's driver's licence reference, a key, and two capped lists of string references:
 * discount cards and loyalty cards. Each list is a private List<string> paired with a
 * ReadOnlyCollection field. Every getter, public or private, first calls
 * CommonHelper.InitializeUnderlyingListAndReadOnlyCollection on that pair, so no constructor has
 * to set the fields up. Outside code sees only the read-only views, while the Add methods and
 * internal setters change the private lists. Each Add method runs a count check through
 * ValidationHelper before changing anything and returns the helper's message instead of throwing,
 * so a null or empty result means the items were added.
 */
#region Namespace Declarations

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
	/// This class provides additional information for and association with the BookingTravelerType
	/// defined in the Booking Traveler Request and Booking Traveler Response.
	/// </summary>
    public class BookingTravelerReference
    {

        #region Data Members

        /// <summary>
        /// Read-only view of the loyalty list that callers get; this class never assigns it
        /// directly, only through the helper's ref parameter.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyLoyaltyCardReferences;
        /// <summary>
        /// Backing list for loyalty references; this class reaches it through
        /// UnderlyingLoyaltyCardReferences, which runs the helper first.
        /// </summary>
        private List<string> _underlyingLoyaltyCardReferences;
        /// <summary>
        /// Read-only view of the discount list, assigned only through the helper's ref parameter.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyDiscountCardReferences;
        /// <summary>
        /// Backing list for discount references, changed only by the setter and the Add methods
        /// below.
        /// </summary>
        private List<string> _underlyingDiscountCardReferences;

        #endregion

        #region Internal Lazy Loading Properties
        /// <summary>
        /// Mutable access to the loyalty list for this class's own setter and Add methods; it is
        /// private, so outside code adds only through the capped methods.
        /// </summary>
        private List<string> UnderlyingLoyaltyCardReferences
        {
            get
            {
                // Both fields go by ref so the helper can assign the list and its view as a pair
                // before the list is returned.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingLoyaltyCardReferences,
                                                                           ref this._readOnlyLoyaltyCardReferences);
                return _underlyingLoyaltyCardReferences;
            }
        }
        private List<string> UnderlyingDiscountCardReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingDiscountCardReferences,
                                                                           ref this._readOnlyDiscountCardReferences);
                return _underlyingDiscountCardReferences;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets DiscountCardReferences
        /// </summary>
        public ReadOnlyCollection<string> DiscountCardReferences
        {
            // Runs the same helper as the private property, so reading before any add never hands
            // back an unset field.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingDiscountCardReferences,
                                                                           ref this._readOnlyDiscountCardReferences);
                return _readOnlyDiscountCardReferences;
            }
            // Replaces rather than appends: the list is cleared first, so assigning null leaves
            // the collection empty. No count check runs on this path.
            internal set
            {
                UnderlyingDiscountCardReferences.Clear();
                if (value != null)
                {
                    UnderlyingDiscountCardReferences.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets DriversLicenseReference
        /// </summary>
        public string DriversLicenseReference { get; internal set; }

        /// <summary>
        /// Gets or sets Key
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets or sets LoyaltyCardReferences
        /// </summary>
        public ReadOnlyCollection<string> LoyaltyCardReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingLoyaltyCardReferences,
                                                                           ref this._readOnlyLoyaltyCardReferences);
                return _readOnlyLoyaltyCardReferences;
            }
            // Same replace-by-clear behaviour as DiscountCardReferences: null empties the list,
            // and the cap is not consulted.
            internal set
            {
                UnderlyingLoyaltyCardReferences.Clear();
                if (value != null)
                {
                    UnderlyingLoyaltyCardReferences.AddRange(value);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// AddDiscountCardReference
        /// Add a DiscountCardReference to DiscountCardReferences ReadOnlyCollection
        /// </summary>
        /// <param name="discountCardReference">discountCardReference is to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddDiscountCardReference(string discountCardReference)
        {
            // Only null is checked; an empty string passes and is stored.
            Verify.ArgumentIsNotNull("discountCardReference", discountCardReference);

            // Asks for room for exactly one more item under a cap of 9; the returned text is the
            // only success or failure signal.
            string errorMessage =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingDiscountCardReferences, "DiscountCardReference",
                                                             "string", 1, 9);

            // A null or empty message means the check passed; otherwise the list is left unchanged
            // and the message goes back to the caller.
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingDiscountCardReferences.Add(discountCardReference);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddDiscountCardReference
        /// Add a DiscountCardReference list to DiscountCardReferences ReadOnlyCollection
        /// </summary>
        /// <param name="discountCardReferences">discountCardReferences are to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddDiscountCardReference(ICollection<string> discountCardReferences)
        {
            Verify.ArgumentIsNotNull("discountCardReferences", discountCardReferences);

            // Passes the whole incoming count, so a batch is accepted or rejected as a unit. For
            // example, adding 3 references checks for 3 slots at once, and none are added if a
            // message comes back.
            string errorMessage =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingDiscountCardReferences, "DiscountCardReference",
                                                             "string", discountCardReferences.Count, 9);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingDiscountCardReferences.AddRange(discountCardReferences);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddLoyaltyCardReference
        /// Add a LoyaltyCardReference to LoyaltyCardReferences ReadOnlyCollection
        /// </summary>
        /// <param name="loyaltyCardReference">loyaltyCardReference is to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddLoyaltyCardReference(string loyaltyCardReference)
        {
            Verify.ArgumentIsNotNull("loyaltyCardReference", loyaltyCardReference);

            // Same single-item pattern as discount cards, but the cap for loyalty references is
            // 400.
            string errorMessage =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingLoyaltyCardReferences, "LoyaltyCardReference",
                                                             "string",
                                                             1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingLoyaltyCardReferences.Add(loyaltyCardReference);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddLoyaltyCardReference
        /// Add a LoyaltyCardReference list to LoyaltyCardReferences ReadOnlyCollection
        /// </summary>
        /// <param name="loyaltyCardReferences">loyaltyCardReferences are to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddLoyaltyCardReference(ICollection<string> loyaltyCardReferences)
        {
            Verify.ArgumentIsNotNull("loyaltyCardReferences", loyaltyCardReferences);

            // Batch check against 400 using the incoming count; an empty collection is checked
            // with a count of 0.
            string errorMessage =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingLoyaltyCardReferences, "LoyaltyCardReference",
                                                             "string",
                                                             loyaltyCardReferences.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingLoyaltyCardReferences.AddRange(loyaltyCardReferences);
            }

            return errorMessage;
        }

        #endregion
    }
}
