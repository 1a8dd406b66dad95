/*
 * Holds one priced fare and the lists of codes, remarks, surcharges and allowances attached to it.
 * Each list lives in a private List whose public face is a ReadOnlyCollection property, and both
 * fields are passed by ref to CommonHelper on every access. Outside callers can therefore read a
 * list but can only grow it through the matching Add method. Every Add method first rejects a null
 * argument, then asks ValidationHelper whether the request fits under a cap of 400, and adds only
 * when the returned message is null or empty, handing that message back to the caller. Identity
 * values come in through a constructor, and most other details have internal setters for code in
 * the same assembly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Common;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using System.Xml.Serialization;

namespace Fenvato.TravelData.Domain.Air
{
	public class FareInfo
	{
		#region Private Fields

		/// <summary>
		/// This attribute leaves the field out of runtime serialization, so only the list is
		/// written out. The field is never read without first being passed by ref to the helper, so
		/// a null left behind by deserialization reaches the helper before any caller sees it.
		/// </summary>
		[NonSerialized]
		private ReadOnlyCollection<AccountCode> _readOnlyAccountCodes;
		/// <summary>
		/// The class never assigns this field itself. It changes only through the ref call to the
		/// helper and through Add and AddRange on the list that the private getter returns.
		/// </summary>
		private List<AccountCode> _underlyingAccountCodes;
		/// <summary>
		/// The Add methods go through this getter rather than the field, so the helper runs before
		/// the first Add touches the list. Each private Underlying property below has the same
		/// shape for its own pair of fields.
		/// </summary>
		private List<AccountCode> UnderlyingAccountCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAccountCodes, ref _readOnlyAccountCodes);
				return _underlyingAccountCodes;
			}
		}

		[NonSerialized]
		private ReadOnlyCollection<BrandInfo> _readOnlyBrandInfos;
		private List<BrandInfo> _underlyingBrandInfos;
		private List<BrandInfo> UnderlyingBrandInfos
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrandInfos, ref _readOnlyBrandInfos);
				return _underlyingBrandInfos;
			}
		}

		[NonSerialized]
		private ReadOnlyCollection<ContractCode> _readOnlyContractCodes;
		private List<ContractCode> _underlyingContractCodes;
		private List<ContractCode> UnderlyingContractCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingContractCodes, ref _readOnlyContractCodes);
				return _underlyingContractCodes;
			}
		}

        [NonSerialized]
        private ReadOnlyCollection<string> _readOnlyEndorsements;
        private List<string> _underlyingEndorsements;
        private List<string> UnderlyingEndorsements
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEndorsements, ref _readOnlyEndorsements);
                return _underlyingEndorsements;
            }
        }

        [NonSerialized]
        private ReadOnlyCollection<string> _readOnlyFareRemarkReferences;
        private List<string> _underlyingFareRemarkReferences;
        private List<string> UnderlyingFareRemarkReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRemarkReferences, ref _readOnlyFareRemarkReferences);
                return _underlyingFareRemarkReferences;
            }
        }

        [NonSerialized]
        private ReadOnlyCollection<string> _readOnlyFareTicketDesignators;
        private List<string> _underlyingFareTicketDesignators;
        private List<string> UnderlyingFareTicketDesignators
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareTicketDesignators, ref _readOnlyFareTicketDesignators);
                return _underlyingFareTicketDesignators;
            }
        }

        [NonSerialized]
        private ReadOnlyCollection<string> _readOnlyFareRuleFailureInfos;
        private List<string> _underlyingFareRuleFailureInfos;
        private List<string> UnderlyingFareRuleFailureInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRuleFailureInfos, ref _readOnlyFareRuleFailureInfos);
                return _underlyingFareRuleFailureInfos;
            }
        }
		[NonSerialized]
		private ReadOnlyCollection<FareSurcharge> _readOnlyFareSurcharges;
		private List<FareSurcharge> _underlyingFareSurcharges;
		private List<FareSurcharge> UnderlyingFareSurcharges
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareSurcharges, ref _readOnlyFareSurcharges);
				return _underlyingFareSurcharges;
			}
		}

		[NonSerialized]
		private ReadOnlyCollection<BaggageAllowance> _readOnlyBaggage;
		private List<BaggageAllowance> _underlyingBaggage;
		private List<BaggageAllowance> UnderlyingBaggageAllowance
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBaggage, ref _readOnlyBaggage);
				return _underlyingBaggage;
			}
		}

		#endregion

		#region Public Fields

		/// <summary>
		/// Public field holding a single brand that any caller can assign directly. It is not
		/// connected to the list that AddBrandInfo fills.
		/// </summary>
		public BrandInfo BrandInfo;

		#endregion

		#region Constructors

		/// <summary>
		/// Full constructor. It checks for a null or empty fare basis code and a null origin or
		/// destination before any property is set, while passengerType and effectiveDate are stored
		/// without a check.
		/// </summary>
		public FareInfo(string key, string fareBasisCode, PassengerType passengerType, IataLocation origin, IataLocation destination, DateTime effectiveDate)
        {
            Verify.ArgumentIsNotNullOrEmpty("fareBasisCode", fareBasisCode);
            Verify.ArgumentIsNotNull("origin", origin);
            Verify.ArgumentIsNotNull("destination", destination);

            // Key is whatever KeyGenerationHelper.ValidateKey returns for the argument, which need
            // not be the argument itself.
            Key = KeyGenerationHelper.ValidateKey(key);
            FareBasisCode = fareBasisCode;
            Origin = origin;
            Destination = destination;
            PassengerType = passengerType;
            EffectiveDate = effectiveDate;
        }

        /// <summary>
        /// Shorter constructor with no basis code. FareBasisCode stays null and EffectiveDate keeps
        /// default(DateTime), which is DateTime.MinValue, so readers cannot tell a missing
        /// effective date from that value.
        /// </summary>
        public FareInfo(string key, PassengerType passengerType, IataLocation origin, IataLocation destination)
        {
            Verify.ArgumentIsNotNull("origin", origin);
            Verify.ArgumentIsNotNull("destination", destination);

            Key = KeyGenerationHelper.ValidateKey(key);
            Origin = origin;
            Destination = destination;
            PassengerType = passengerType;
        }
		#endregion

		#region Public Properties
		/// <summary>
		/// Same pattern as the private getters, but this returns the read-only field. The
		/// collection properties below all work this way.
		/// </summary>
		public ReadOnlyCollection<AccountCode> AccountCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAccountCodes, ref _readOnlyAccountCodes);
				return _readOnlyAccountCodes;
			}
		}
		/// <summary>
		/// The only property here with a public setter, so any caller may change it at any time.
		/// </summary>
		public string SupplierCode { get; set; }
		/// <summary>
		/// Internal setter: only code in this assembly fills Amount and the other details below,
		/// and it does so after construction.
		/// </summary>
		public Amount Amount { get; internal set; }

        /// <summary>
        /// Holds one allowance set from within the assembly. AddBaggageAllowance writes to a
        /// separate list and does not touch this property.
        /// </summary>
        public BaggageAllowance BaggageAllowance { get; internal set; }

		public ReadOnlyCollection<ContractCode> ContractCodes
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingContractCodes, ref _readOnlyContractCodes);
				return _readOnlyContractCodes;
			}
		}
		public DateTime? DepartureDate { get; internal set; }
		
		/// <summary>
		/// Private setter: Destination, Origin, Key, FareBasisCode, PassengerType and EffectiveDate
		/// are set only by the constructors.
		/// </summary>
		public IataLocation Destination { get; private set; }
		
		public ReadOnlyCollection<string> Endorsements
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEndorsements, ref _readOnlyEndorsements);
				return _readOnlyEndorsements;
			}
		}
		
		public DateTime EffectiveDate { get; private set; }
		
		public string FareBasisCode { get; private set; }
		
		public string FareCategory { get; internal set; }
		
		public string FareFamily { get; internal set; }
		
		public ReadOnlyCollection<string> FareRemarkReferences
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRemarkReferences, ref _readOnlyFareRemarkReferences);
				return _readOnlyFareRemarkReferences;
			}
		}
		
		public FareRule FareRule { get; internal set; }
		
		public FareRuleKey FareRuleKey { get; internal set; }
		
		public ReadOnlyCollection<FareSurcharge> FareSurcharges
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareSurcharges, ref _readOnlyFareSurcharges);
				return _readOnlyFareSurcharges;
			}
		}
		public ReadOnlyCollection<string> FareTicketDesignators
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareTicketDesignators, ref _readOnlyFareTicketDesignators);
                return _readOnlyFareTicketDesignators;
            }
        }
        public ReadOnlyCollection<string> FareRuleFailureInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRuleFailureInfos, ref _readOnlyFareRuleFailureInfos);
                return _readOnlyFareRuleFailureInfos;
            }
        }
		public string Key { get; private set; }
		
		/// <summary>
		/// Nullable flag: null means the value was never set, which is distinct from false. The
		/// other bool? properties follow the same rule.
		/// </summary>
		public bool? IsDiscountedFareAmount { get; internal set; }
		
		public bool? IsNegotiatedFare { get; internal set; }
		
		public bool? IsPromotionalFare { get; internal set; }
		
		/// <summary>
		/// Both validity bounds are nullable, so an absent bound stays null rather than becoming a
		/// default date. Nothing in this class compares them with each other or with TravelDate.
		/// </summary>
		public DateTime? NotValidAfter { get; internal set; }
		
		public DateTime? NotValidBefore { get; internal set; }
		
		public IataLocation Origin { get; private set; }
		
		public PassengerType PassengerType { get; private set; }
		
		public PrivateFareType? PrivateFareType { get; internal set; }
		
		public string PseudoCityCode { get; internal set; }
		
		public DateTime? TravelDate { get; internal set; }
		
		public string TourCode { get; internal set; }
		
		public string WaiverCode { get; internal set; }
		
		public bool? IsPrivateFare { get; internal set; }
        
        public Amount ApproximateAmount { get; internal set; }
        
        public Amount TaxAmount { get; internal set; }
        
        public Amount ApproximateTaxAmount { get; internal set; }

        public string SpecificPassengerTypeCode { get; internal set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the helper's message instead of throwing, so callers must check it. Null or
		/// empty means the code was added; anything else means the list is unchanged.
		/// </summary>
		public string AddAccountCode(AccountCode accountCode)
		{
			Verify.ArgumentIsNotNull("accountCode", accountCode);
			
			// The fourth argument is the number of items this call would add (1 here) and the
			// fifth is the cap of 400. The empty string and "AccountCode" are the text arguments
			// passed along with them.
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingAccountCodes, string.Empty, "AccountCode", 1, 400);
			// string.IsNullOrEmpty treats both a null and an empty result as success, so the
			// helper may signal acceptance either way.
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingAccountCodes.Add(accountCode);
			}

			return result;
		}

		
		/// <summary>
		/// Bulk form: the whole collection is checked as one request, and AddRange runs only on
		/// success, so the list never receives part of it. For example, with 10 codes held and 5
		/// offered, the helper receives the 10-item list, the count 5 and the cap 400, and then
		/// either all 5 are added or none are.
		/// </summary>
		public string AddAccountCode(ICollection<AccountCode> accountCodes)
		{
			Verify.ArgumentIsNotNull("accountCodes", accountCodes);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingAccountCodes, string.Empty, "AccountCode", accountCodes.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingAccountCodes.AddRange(accountCodes);
			}

			return result;
		}
		
        /// <summary>
        /// Fills the private brand list under the same cap of 400. The public BrandInfo field is
        /// left as it is.
        /// </summary>
        public string AddBrandInfo(BrandInfo brandInfo)
        {
            Verify.ArgumentIsNotNull("brandInfo", brandInfo);

            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrandInfos, string.Empty, "BrandInfo", 1, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingBrandInfos.Add(brandInfo);
            }

            return result;
        }

        
        public string AddBrandInfo(ICollection<BrandInfo> brandInfos)
        {
            Verify.ArgumentIsNotNull("brandInfos", brandInfos);

            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrandInfos, string.Empty, "BrandInfo", brandInfos.Count, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingBrandInfos.AddRange(brandInfos);
            }

            return result;
        }
		
		public string AddContractCode(ContractCode contractCode)
		{
			Verify.ArgumentIsNotNull("contractCode", contractCode);
			
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingContractCodes, string.Empty, "ContractCode", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingContractCodes.Add(contractCode);
			}

			return result;
		}

		
		public string AddContractCode(ICollection<ContractCode> contractCodes)
		{
			Verify.ArgumentIsNotNull("contractCodes", contractCodes);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingContractCodes, string.Empty, "ContractCode", contractCodes.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingContractCodes.AddRange(contractCodes);
			}

			return result;
		}
		
		/// <summary>
		/// String items must be non-empty here, a stricter check than the null check used for
		/// object items.
		/// </summary>
		public string AddEndorsement(string endorsement)
		{
			Verify.ArgumentIsNotNullOrEmpty("endorsement", endorsement);
			
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingEndorsements, string.Empty, "Endorsement", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingEndorsements.Add(endorsement);
			}

			return result;
		}

		
		public string AddEndorsement(ICollection<string> endorsements)
		{
			// Only the collection is checked for null. Its strings go in as they are, whereas
			// AddEndorsement(string) rejects null or empty ones.
			Verify.ArgumentIsNotNull("endorsements", endorsements);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingEndorsements, string.Empty, "Endorsement", endorsements.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingEndorsements.AddRange(endorsements);
			}

			return result;
		}
        
        public string AddFareRemarkReference(string fareRemarkReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("fareRemarkReference", fareRemarkReference);

            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRemarkReferences, string.Empty, "FareRemarkReference", 1, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingFareRemarkReferences.Add(fareRemarkReference);
            }

            return result;
        }

        
        public string AddFareRemarkReference(ICollection<string> fareRemarkReferences)
        {
            Verify.ArgumentIsNotNull("fareRemarkReferences", fareRemarkReferences);

            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRemarkReferences, string.Empty, "FareRemarkReference", fareRemarkReferences.Count, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingFareRemarkReferences.AddRange(fareRemarkReferences);
            }

            return result;
        }
		
		public string AddFareSurcharge(FareSurcharge fareSurcharge)
		{
			Verify.ArgumentIsNotNull("fareSurcharge", fareSurcharge);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareSurcharges, string.Empty, "FareSurcharge", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingFareSurcharges.Add(fareSurcharge);
			}

			return result;
		}

		
		public string AddFareSurcharge(ICollection<FareSurcharge> fareSurcharges)
		{
			Verify.ArgumentIsNotNull("fareSurcharges", fareSurcharges);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareSurcharges, string.Empty, "FareSurcharge", fareSurcharges.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingFareSurcharges.AddRange(fareSurcharges);
			}

			return result;
		}
        
        public string AddFareTicketDesignator(string fareTicketDesignator)
        {
            Verify.ArgumentIsNotNullOrEmpty("fareTicketDesignator", fareTicketDesignator);

            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareTicketDesignators, string.Empty, "FareTicketDesignator", 1, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingFareTicketDesignators.Add(fareTicketDesignator);
            }

            return result;
        }

        
        public string AddFareTicketDesignator(ICollection<string> fareTicketDesignators)
        {
            Verify.ArgumentIsNotNull("fareTicketDesignators", fareTicketDesignators);

            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareTicketDesignators, string.Empty, "FareTicketDesignator", fareTicketDesignators.Count, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingFareTicketDesignators.AddRange(fareTicketDesignators);
            }

            return result;
        }

        /// <summary>
        /// Failure infos have only this bulk overload. They are stored in the private list and read
        /// back through FareRuleFailureInfos.
        /// </summary>
        public string AddFareRuleFailureInfo(ICollection<string> fareRuleFailureInfos)
        {
            Verify.ArgumentIsNotNull("fareRuleFailureInfos", fareRuleFailureInfos);

            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRuleFailureInfos, string.Empty, "fareRuleFailureInfos", fareRuleFailureInfos.Count, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingFareRuleFailureInfos.AddRange(fareRuleFailureInfos);
            }

            return result;
        }

        /// <summary>
        /// Single-item form only, checked against the same cap of 400 as the other lists.
        /// </summary>
        public string AddBaggageAllowance(BaggageAllowance baggageAllowance)
		{
			Verify.ArgumentIsNotNull("baggageAllowance", baggageAllowance);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingBaggageAllowance, string.Empty, "baggageAllowance", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingBaggageAllowance.Add(baggageAllowance);
			}

			return result;
		}

		#endregion
	}
}
