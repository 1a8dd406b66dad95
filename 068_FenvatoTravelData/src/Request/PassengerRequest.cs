using System;
using System.Collections.Generic;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Request
{
	/// <summary>
	/// Represents the person an Air Availability Request will be created for.
	/// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification =
        "This class simply aggregates related parameters.  No unneccessary coupling.")]
	public class PassengerRequest
	{
	    /// <summary>
	    /// Each card list is paired with a read-only wrapper over the same list; adds go to the
	    /// list and readers see them through the wrapper.
	    /// </summary>
	    private ReadOnlyCollection<DiscountCard> _readOnlyDiscountCards;
		private List<DiscountCard> _underlyingDiscountCards;
        private ReadOnlyCollection<LoyaltyCard> _readOnlyLoyaltyCards;
        private List<LoyaltyCard> _underlyingLoyaltyCards;

        /// <summary>
        /// Lazily creates the discount card list and its wrapper on first use, so a passenger with
        /// no cards never allocates either.
        /// </summary>
        private List<DiscountCard> UnderlyingDiscountCards
        {
            get
            {
                // Both fields are passed by ref so the helper can assign the pair together.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDiscountCards, ref _readOnlyDiscountCards);
                return _underlyingDiscountCards;
            }
        }

        private List<LoyaltyCard> UnderlyingLoyaltyCards
		{
			get
			{
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingLoyaltyCards, ref _readOnlyLoyaltyCards);
				return _underlyingLoyaltyCards;
			}
		}

	    /// <summary>
		/// Creates an instance of the PassengerRequest class.
		/// <param name="passengerType">The passenger type for this instance.</param>
		/// </summary>
		public PassengerRequest(PassengerType passengerType)
		{
			// Only the converted airline type code is kept; the PassengerType value itself is not
			// stored.
			Code = PassengerTypeConverter.ToCode(passengerType);
		}

		/// <summary>
		/// Creates an instance of the PassengerRequest class with the specified first and last name.
		/// <param name="passengerType">The passenger type for this instance.</param>
		/// <param name="firstName">The first name of this passenger instance.</param>
		/// <param name="lastName">The last name of this passenger instance.</param>
		/// </summary>
		public PassengerRequest(PassengerType passengerType, string firstName, string lastName)
		{
			Code = PassengerTypeConverter.ToCode(passengerType);
			// Name is set only by this overload; the single-argument constructor leaves it null.
			Name = new Name(firstName,lastName);
		}

		/// <summary>
		/// Gets the airline passenger type code.
		/// </summary>
		public string Code { get; private set;}

		/// <summary>
		/// Gets or sets the age of this person.
		/// </summary>
		public int? Age { get; internal set; }

		/// <summary>
		/// Gets or sets the birthDate of this person.
		/// </summary>
		public DateTime? DateOfBirth { get; internal set; }

		/// <summary>
		/// Gets or sets the gender of this person.
		/// </summary>
		public Fenvato.TravelData.Domain.Enumerations.GenderType? Gender { get; internal set; }

		/// <summary>
		/// Gets or sets the first and last name of person.
		/// </summary>
		public Name Name { get; internal set; }

		/// <summary>
		/// Gets or sets the key of the person.
		/// </summary>
		public string Key { get; internal set; }

		/// <summary>
		/// Gets or sets the personal geography of the person.
		/// </summary>
		public PersonalGeography PersonalGeography { get; internal set; }

        /// <summary>
        /// Gets the list of discount cards associated with the person.
        /// </summary>
        public ReadOnlyCollection<DiscountCard> DiscountCards
        {
            get
            {
                // Readers get the wrapper, not the list, so cards can only be added through
                // AddDiscountCard and its limit check.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDiscountCards, ref _readOnlyDiscountCards);
                return _readOnlyDiscountCards;
            }
        }

        /// <summary>
        /// Gets the list of loyalty cards (frequent flyer) associated with the person. 
        /// </summary>
        public ReadOnlyCollection<LoyaltyCard> LoyaltyCards
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingLoyaltyCards, ref _readOnlyLoyaltyCards);
                return _readOnlyLoyaltyCards;
            }
        }

        /// <summary>
        /// Adds a discount card to the collection.
        /// </summary>
        /// <param name="discountCard">The discount card to add.</param>
        /// <returns>Get a string of the validated reason the maximum limit constraint for Discount Cards was not met (empty string if none).</returns> 
        /// <exception cref="ArgumentNullException">The discountCard must not be null.</exception>
        public string AddDiscountCard(DiscountCard discountCard)
        {
            // A null card throws here, before any limit check, so a null is never stored.
            Verify.ArgumentIsNotNull("discountCard", discountCard);
            // Checks that adding one more card stays within 400; a non-empty message means the
            // card is not added and the caller gets the reason instead of an exception.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingDiscountCards, string.Empty, "Discount Card", 1, 400);

            if (String.IsNullOrEmpty(result))
            {
                UnderlyingDiscountCards.Add(discountCard);
            }

            return result;
        }

        /// <summary>
        /// Adds a loyalty card to the collection.
        /// </summary>
        /// <param name="loyaltyCard">The loyalty card to add.</param>
        /// <returns>Get a string of the validated reason the maximum limit constraint for Loyalty Cards was not met (empty string if none).</returns> 
        /// <exception cref="ArgumentNullException">The loyaltyCard must not be null.</exception>
        public string AddLoyaltyCard(LoyaltyCard loyaltyCard)
        {
            // A null card throws before the limit check runs.
            Verify.ArgumentIsNotNull("loyaltyCard", loyaltyCard);
            // Same limit as discount cards: room for one more within 400, or the returned message
            // explains why the card was rejected.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingLoyaltyCards, string.Empty, "Loyalty Card", 1, 400);

            if (String.IsNullOrEmpty(result))
            {
                UnderlyingLoyaltyCards.Add(loyaltyCard);
            }

            return result;
        }

        /// <summary>
        /// Creates a default passenger type for adult pricing
        /// </summary>
        /// <returns>Passenger with passenger type as Adult</returns>
        internal static PassengerRequest RetrieveDefaultPassenger()
        {
            // The default passenger carries only the adult type code, with no name, age or cards.
            return new PassengerRequest(PassengerType.Adult);
        }
	}
}
