/*
 * Holds the options that shape an air fare pricing request: nullable flags, reference settings and
 * nine lists of codes, cards, cabins and fare rule categories. Each list is kept as a pair of
 * fields, a mutable List and a ReadOnlyCollection. Every accessor first passes both fields by ref
 * to CommonHelper.InitializeUnderlyingListAndReadOnlyCollection and only then returns one of them.
 * Within this class, the lists change only through the Add methods. Each Add method validates
 * first and returns the validation string, and it adds nothing when that string is non-empty. The
 * collection overloads check the whole batch before adding, so a batch goes in entirely or not at
 * all.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
	public class AirPricingModifier
	{
		/// <summary>
		/// Cap passed to the discount card checks in place of the literal 400 that most other lists
		/// use.
		/// </summary>
		private const int _maximumDiscountCards = 9;
		/// <summary>
		/// Cap passed to the permitted cabin checks, so those checks use 5 rather than 400.
		/// </summary>
		private const int _maximumCabins = 5;
		/// <summary>
		/// Each collection uses two fields: the List is written by the Add methods and the
		/// ReadOnlyCollection is what callers get. Neither field is assigned directly in this
		/// class. Both are set only through the ref helper call, so both must keep going through
		/// it.
		/// </summary>
		private ReadOnlyCollection<AccountCode> _readOnlyAccountCodes;
		private List<AccountCode> _underlyingAccountCodes;
		private ReadOnlyCollection<ContractCode> _readOnlyContractCodes;
		private List<ContractCode> _underlyingContractCodes;
		private ReadOnlyCollection<DiscountCard> _readOnlyDiscountCards;
		private List<DiscountCard> _underlyingDiscountCards;
		private ReadOnlyCollection<ManualFareAdjustment> _readOnlyManualFareAdjustments;
		private List<ManualFareAdjustment> _underlyingManualFareAdjustments;
		private ReadOnlyCollection<string> _readOnlyPermittedBookingCodes;
		private List<string> _underlyingPermittedBookingCodes;
		private ReadOnlyCollection<ClassOfService> _readOnlyPermittedCabins;
		private List<ClassOfService> _underlyingPermittedCabins;
		private ReadOnlyCollection<string> _readOnlyProhibitedBookingCodes;
		private List<string> _underlyingProhibitedBookingCodes;
		private ReadOnlyCollection<int> _readOnlyProhibitedFareRuleCategories;
		private List<int> _underlyingProhibitedFareRuleCategories;
		private ReadOnlyCollection<PromotionalCode> _readOnlyPromotionalCodes;
		private List<PromotionalCode> _underlyingPromotionalCodes;

		#region PrivateProperties

		/// <summary>
		/// Returns the writable list to the Add methods after running the helper. An Add method
		/// reads this accessor twice, once for validation and once to add, and the helper runs
		/// again on each read.
		/// </summary>
		private List<AccountCode> UnderlyingAccountCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAccountCodes, ref _readOnlyAccountCodes);
				return _underlyingAccountCodes;
			}
		}

		private List<ContractCode> UnderlyingContractCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingContractCodes, ref _readOnlyContractCodes);
				return _underlyingContractCodes;
			}
		}

		private List<DiscountCard> UnderlyingDiscountCards
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDiscountCards, ref _readOnlyDiscountCards);
				return _underlyingDiscountCards;
			}
		}

		private List<ManualFareAdjustment> UnderlyingManualFareAdjustments
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingManualFareAdjustments, ref _readOnlyManualFareAdjustments);
				return _underlyingManualFareAdjustments;
			}
		}

		private List<string> UnderlyingPermittedBookingCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedBookingCodes, ref _readOnlyPermittedBookingCodes);
				return _underlyingPermittedBookingCodes;
			}
		}

		private List<ClassOfService> UnderlyingPermittedCabins
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedCabins, ref _readOnlyPermittedCabins);
				return _underlyingPermittedCabins;
			}
		}

		private List<string> UnderlyingProhibitedBookingCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedBookingCodes, ref _readOnlyProhibitedBookingCodes);
				return _underlyingProhibitedBookingCodes;
			}
		}

		private List<int> UnderlyingProhibitedFareRuleCategories
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedFareRuleCategories, ref _readOnlyProhibitedFareRuleCategories);
				return _underlyingProhibitedFareRuleCategories;
			}
		}

		private List<PromotionalCode> UnderlyingPromotionalCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPromotionalCodes, ref _readOnlyPromotionalCodes);
				return _underlyingPromotionalCodes;
			}
		}

		#endregion

		#region PublicProperties
		/// <summary>
		/// The setters are internal, so code outside the assembly can read these values but cannot
		/// set them. The nullable bools and enums keep null apart from false or any enum value.
		/// </summary>
		public bool? AccountCodeFaresOnly { get; internal set; }
		public BrandModifier BrandModifier { get; internal set; }
		public ElectronicTicketType? ElectronicTicketability { get; internal set; }
		public ExemptTaxInfo ExemptTaxInfo { get; internal set; }
		public FareIndicatorType? FareIndicatorType { get; internal set; }
		public bool? ForceSegmentSelect { get; internal set; }
		public InventoryRequestType? InventoryRequestType { get; internal set; }
		public string Key { get; internal set; }
		public bool? OneWayShop { get; internal set; }
		public PenaltyFareInfo PenaltyFareInfo { get; internal set; }
		public bool? ProhibitAdvancePurchaseFares { get; internal set; }
		public bool? ProhibitMaximumStayFares { get; internal set; }
		public bool? ProhibitMinimumStayFares { get; internal set; }
		public bool? ProhibitNonExchangeableFares { get; internal set; }
		public bool? ProhibtNonRefundableFares { get; internal set; }
		public bool? ProhibitRestrictedFares { get; internal set; }
		/// <summary>
		/// Unlike the other Prohibit flags this one is a plain bool, so it reads false until it is
		/// set.
		/// </summary>
		public bool ProhibitUnbundledFareTypes { get; internal set; }
		public string PlatingCarrierCode { get; internal set; }
		public string CurrencyType { get; internal set; }
		public string FiledCurrency { get; internal set; }

		public bool? ProhibitMinMaxStayFares { get; internal set; }
		/// <summary>
		/// ChannelId and ReturnServices have public setters, so any caller can change them, unlike
		/// the internally set properties above.
		/// </summary>
		public string ChannelId { get; set; }
		public bool ReturnServices { get; set; }

		/// <summary>
		/// Gives callers the read-only side of the pair. It runs the same helper call as the
		/// private accessor, with the same two fields, so both accessors are routed through one
		/// place.
		/// </summary>
		public ReadOnlyCollection<AccountCode> AccountCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAccountCodes, ref _readOnlyAccountCodes);
				return _readOnlyAccountCodes;
			}
		}

		public ReadOnlyCollection<ContractCode> ContractCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingContractCodes, ref _readOnlyContractCodes);
				return _readOnlyContractCodes;
			}
		}

		public ReadOnlyCollection<DiscountCard> DiscountCards
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDiscountCards, ref _readOnlyDiscountCards);
				return _readOnlyDiscountCards;
			}
		}

		public ReadOnlyCollection<ManualFareAdjustment> ManualFareAdjustments
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingManualFareAdjustments, ref _readOnlyManualFareAdjustments);
				return _readOnlyManualFareAdjustments;
			}
		}

		public ReadOnlyCollection<string> PermittedBookingCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedBookingCodes, ref _readOnlyPermittedBookingCodes);
				return _readOnlyPermittedBookingCodes;
			}
		}

		public ReadOnlyCollection<ClassOfService> PermittedCabins
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedCabins, ref _readOnlyPermittedCabins);
				return _readOnlyPermittedCabins;
			}
		}

		public ReadOnlyCollection<string> ProhibitedBookingCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedBookingCodes, ref _readOnlyProhibitedBookingCodes);
				return _readOnlyProhibitedBookingCodes;
			}
		}

		public ReadOnlyCollection<int> ProhibitedFareRuleCategories
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedFareRuleCategories, ref _readOnlyProhibitedFareRuleCategories);
				return _readOnlyProhibitedFareRuleCategories;
			}
		}

		public ReadOnlyCollection<PromotionalCode> PromotionalCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPromotionalCodes, ref _readOnlyPromotionalCodes);
				return _readOnlyPromotionalCodes;
			}
		}
		#endregion
		#region PublicMethods

		/// <summary>
		/// Passes the current list, the label "AccountCode", a count of 1 for the single item and a
		/// cap of 400 to ValidateMaximumInCollection. A null or empty result counts as success, and
		/// only then is the code added. Any other result is handed back unchanged.
		/// </summary>
		public string AddAccountCode(AccountCode accountCode)
		{
			Verify.ArgumentIsNotNull("accountCode", accountCode);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingAccountCodes, string.Empty, "AccountCode", 1, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingAccountCodes.Add(accountCode);
			}
			return validationError;
		}

		/// <summary>
		/// Passes accountCodes.Count instead of 1, so the cap check covers the whole batch. For
		/// example, a batch of 3 sends 3 with the cap of 400. Individual items in the batch are not
		/// null-checked here.
		/// </summary>
		public string AddAccountCode(ICollection<AccountCode> accountCodes)
		{
			Verify.ArgumentIsNotNull("accountCodes", accountCodes);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingAccountCodes, string.Empty, "AccountCode", accountCodes.Count, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingAccountCodes.AddRange(accountCodes);
			}
			return validationError;
		}

		public string AddContractCode(ContractCode contractCode)
		{
			Verify.ArgumentIsNotNull("contractCode", contractCode);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingContractCodes, string.Empty, "ContractCode", 1, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingContractCodes.Add(contractCode);
			}
			return validationError;
		}

		public string AddContractCode(ICollection<ContractCode> contractCodes)
		{
			Verify.ArgumentIsNotNull("contractCodes", contractCodes);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingContractCodes, string.Empty, "ContractCode", contractCodes.Count, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingContractCodes.AddRange(contractCodes);
			}
			return validationError;
		}

		/// <summary>
		/// Same flow as the account code add, but the cap is _maximumDiscountCards (9).
		/// </summary>
		public string AddDiscountCard(DiscountCard discountCard)
		{
			Verify.ArgumentIsNotNull("discountCard", discountCard);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingDiscountCards, string.Empty, "DiscountCard", 1, _maximumDiscountCards);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingDiscountCards.Add(discountCard);
			}
			return validationError;
		}

		/// <summary>
		/// The batch size goes into the same check against the cap of 9, and AddRange runs only
		/// when that check returns no error.
		/// </summary>
		public string AddDiscountCard(ICollection<DiscountCard> discountCards)
		{
			Verify.ArgumentIsNotNull("discountCards", discountCards);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingDiscountCards, string.Empty, "DiscountCard", discountCards.Count, _maximumDiscountCards);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingDiscountCards.AddRange(discountCards);
			}
			return validationError;
		}

		/// <summary>
		/// Single adjustment, with a count of 1 checked against the cap of 400 before the item is
		/// added.
		/// </summary>
		public string AddManualFareAdjustment(ManualFareAdjustment manualFareAdjustment)
		{
			Verify.ArgumentIsNotNull("manualFareAdjustment", manualFareAdjustment);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingManualFareAdjustments, string.Empty, "ManualFareAdjustment", 1, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingManualFareAdjustments.Add(manualFareAdjustment);
			}
			return validationError;
		}

		public string AddManualFareAdjustment(ICollection<ManualFareAdjustment> manualFareAdjustments)
		{
			Verify.ArgumentIsNotNull("manualFareAdjustments", manualFareAdjustments);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingManualFareAdjustments, string.Empty, "ManualFareAdjustment", manualFareAdjustments.Count, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingManualFareAdjustments.AddRange(manualFareAdjustments);
			}
			return validationError;
		}

		/// <summary>
		/// The code is checked with Verify.ArgumentIsNotNullOrEmpty before validation, so an empty
		/// string is handled there first. ValidateBookingCode then receives the label "Permitted"
		/// and the current list, so its result can depend on the codes already stored.
		/// </summary>
		public string AddPermittedBookingCode(string permittedBookingCode)
		{
			Verify.ArgumentIsNotNullOrEmpty("permittedBookingCode", permittedBookingCode);
			string validationError = ValidationHelper.ValidateBookingCode(permittedBookingCode, "Permitted", UnderlyingPermittedBookingCodes);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingPermittedBookingCodes.Add(permittedBookingCode);
			}
			return validationError;
		}

		/// <summary>
		/// Each code is validated against the list as it stood before the call, because nothing is
		/// added until the loop ends. Two codes in the same batch are therefore never checked
		/// against each other here. The first error returns at once, and nothing is added. An empty
		/// batch skips the loop, leaves validationError null, adds nothing and returns null.
		/// </summary>
		public string AddPermittedBookingCode(ICollection<string> permittedBookingCodes)
		{
			Verify.ArgumentIsNotNull("permittedBookingCodes", permittedBookingCodes);
			string validationError = null;
			foreach (string bookingCode in permittedBookingCodes)
			{
				validationError = ValidationHelper.ValidateBookingCode(bookingCode, "Permitted", UnderlyingPermittedBookingCodes);
				if (!string.IsNullOrEmpty(validationError))
				{
					return validationError;
				}
			}
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingPermittedBookingCodes.AddRange(permittedBookingCodes);
			}
			return validationError;
		}

		/// <summary>
		/// Checks the cabin count against _maximumCabins (5) with the labels "Permitted" and
		/// "ClassOfService". The cabin value itself is not passed to the validator.
		/// </summary>
		public string AddPermittedCabin(ClassOfService permittedCabin)
		{
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingPermittedCabins, "Permitted", "ClassOfService", 1, _maximumCabins);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingPermittedCabins.Add(permittedCabin);
			}
			return validationError;
		}

		/// <summary>
		/// The whole batch count goes into the cap check of 5. For example, with 4 cabins stored, a
		/// batch of 2 sends a count of 2 to be weighed against the cap.
		/// </summary>
		public string AddPermittedCabin(ICollection<ClassOfService> permittedCabins)
		{
			Verify.ArgumentIsNotNull("permittedCabins", permittedCabins);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingPermittedCabins, "Permitted", "ClassOfService", permittedCabins.Count, _maximumCabins);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingPermittedCabins.AddRange(permittedCabins);
			}
			return validationError;
		}

		/// <summary>
		/// Same flow as the permitted single add, but with the label "Prohibited" and the
		/// prohibited list. The permitted and prohibited lists are validated separately, and
		/// neither list is passed to the other's check.
		/// </summary>
		public string AddProhibitedBookingCode(string prohibitedBookingCode)
		{
			Verify.ArgumentIsNotNullOrEmpty("prohibitedBookingCode", prohibitedBookingCode);
			string validationError = ValidationHelper.ValidateBookingCode(prohibitedBookingCode, "Prohibited", UnderlyingProhibitedBookingCodes);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingProhibitedBookingCodes.Add(prohibitedBookingCode);
			}
			return validationError;
		}


		/// <summary>
		/// The collection is checked with ArgumentIsNotNullOrEmpty, while the permitted overload
		/// uses ArgumentIsNotNull. The loop, the early return and the all-or-nothing AddRange match
		/// the permitted batch.
		/// </summary>
		public string AddProhibitedBookingCode(ICollection<string> prohibitedBookingCodes)
		{
			Verify.ArgumentIsNotNullOrEmpty("prohibitedBookingCodes", prohibitedBookingCodes);
			string validationError = null;
			foreach (string bookingCode in prohibitedBookingCodes)
			{
				validationError = ValidationHelper.ValidateBookingCode(bookingCode, "Prohibited", UnderlyingProhibitedBookingCodes);
				if (!string.IsNullOrEmpty(validationError))
				{
					return validationError;
				}
			}
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingProhibitedBookingCodes.AddRange(prohibitedBookingCodes);
			}
			return validationError;
		}

		/// <summary>
		/// Runs two checks in order: the cap of 400 on the list first, then
		/// ValidateFareRuleCategory on the value. If the cap check fails, the value is never
		/// checked, and whichever error comes first is the one returned.
		/// </summary>
		public string AddProhibitedFareRuleCategory(int prohibitedFareRuleCategory)
		{
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingProhibitedFareRuleCategories, "Prohibited", "Fare Rule Category", 1, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				validationError = ValidationHelper.ValidateFareRuleCategory(prohibitedFareRuleCategory);
				if (string.IsNullOrEmpty(validationError))
				{
					UnderlyingProhibitedFareRuleCategories.Add(prohibitedFareRuleCategory);
				}
			}
			return validationError;
		}

		/// <summary>
		/// First checks the batch count against 400, then checks each category. For example, with
		/// {a, b, c} where b fails, b's error is returned, c is never checked and nothing is added.
		/// AddRange runs only after every value passes.
		/// </summary>
		public string AddProhibitedFareRuleCategory(ICollection<int> prohibitedFareRuleCategories)
		{
			Verify.ArgumentIsNotNull("prohibitedFareRuleCategories", prohibitedFareRuleCategories);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingProhibitedFareRuleCategories, "Prohibited", "Fare Rule Category", prohibitedFareRuleCategories.Count, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				foreach (int prohibitedFareRuleCategory in prohibitedFareRuleCategories)
				{
					validationError = ValidationHelper.ValidateFareRuleCategory(prohibitedFareRuleCategory);
					if (!string.IsNullOrEmpty(validationError))
					{
						return validationError;
					}
				}
				if (string.IsNullOrEmpty(validationError))
				{
					UnderlyingProhibitedFareRuleCategories.AddRange(prohibitedFareRuleCategories);
				}
			}
			return validationError;
		}

		/// <summary>
		/// Uses the labels "Promotional" and "Code" with a count of 1 and a cap of 400 before the
		/// code is added.
		/// </summary>
		public string AddPromotionalCode(PromotionalCode promotionalCode)
		{
			Verify.ArgumentIsNotNull("promotionalCode", promotionalCode);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingPromotionalCodes, "Promotional", "Code", 1, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingPromotionalCodes.Add(promotionalCode);
			}
			return validationError;
		}

		/// <summary>
		/// The batch count goes into the same check, so a batch over the remaining room is rejected
		/// whole rather than added in part.
		/// </summary>
		public string AddPromotionalCode(ICollection<PromotionalCode> promotionalCodes)
		{
			Verify.ArgumentIsNotNull("promotionalCodes", promotionalCodes);
			string validationError = ValidationHelper.ValidateMaximumInCollection(UnderlyingPromotionalCodes, "Promotional", "Code", promotionalCodes.Count, 400);
			if (string.IsNullOrEmpty(validationError))
			{
				UnderlyingPromotionalCodes.AddRange(promotionalCodes);
			}
			return validationError;
		}
		#endregion
	}
}
