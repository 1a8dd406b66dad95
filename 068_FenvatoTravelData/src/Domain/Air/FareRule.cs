/*
 * Holds the rules attached to one fare: long rules, short rules and result messages in capped
 * lists, plus single rule objects and identifying codes. All scalar properties have internal
 * setters and there is no constructor, so instances are built and filled by code in the same
 * assembly. Each list keeps a private List and a NonSerialized ReadOnlyCollection, both passed by
 * ref to CommonHelper on every access. The public properties return the read-only side, and the
 * Add methods write to the list side. Every Add method returns ValidationHelper's message and adds
 * only when that message is null or empty, with a cap of 400 per list.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData.Helpers;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using System.Xml.Serialization;

namespace Fenvato.TravelData.Domain.Air
{
    public class FareRule
    {
		#region Private Fields
		
		/// <summary>
		/// Left out of runtime serialization. The getters always pass this field to the helper
		/// before returning it, so a null here is handed to the helper first.
		/// </summary>
		[NonSerialized]
		private ReadOnlyCollection<LongRule> _readOnlyLongRules;
		private List<LongRule> _underlyingLongRules;
		private List<LongRule> UnderlyingLongRules
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingLongRules, ref _readOnlyLongRules);
				return _underlyingLongRules;
			}
		}

		[NonSerialized]
		private ReadOnlyCollection<ResultMessage> _readOnlyResultMessages;
		private List<ResultMessage> _underlyingResultMessages;
		private List<ResultMessage> UnderlyingResultMessages
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResultMessages, ref _readOnlyResultMessages);
				return _underlyingResultMessages;
			}
		}

		[NonSerialized]
		private ReadOnlyCollection<ShortRule> _readOnlyShortRules;
		private List<ShortRule> _underlyingShortRules;
		private List<ShortRule> UnderlyingShortRules
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingShortRules, ref _readOnlyShortRules);
				return _underlyingShortRules;
			}
		}
        #endregion
        #region Public Properties
        public AdvancedPurchaseRule AdvancedPurchaseRule { get; internal set; }
		
		public ChargeRule ChargeRule { get; internal set; }
		
		/// <summary>
		/// Holds a reference string only. Nothing in this class links it to a FareInfo object.
		/// </summary>
		public string FareInfoReference { get; internal set; }
		
		public LengthOfStayRule LengthOfStayRule { get; internal set; }
		
		public ReadOnlyCollection<LongRule> LongRules
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingLongRules, ref _readOnlyLongRules);
				return _readOnlyLongRules;
			}
		}
		
		public string ProviderCode { get; internal set; }
		
		public ReadOnlyCollection<ResultMessage> ResultMessages
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResultMessages, ref _readOnlyResultMessages);
				return _readOnlyResultMessages;
			}
		}
		
		public string RuleNumber { get; internal set; }
		public ReadOnlyCollection<ShortRule> ShortRules
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingShortRules, ref _readOnlyShortRules);
				return _readOnlyShortRules;
			}
		}
		
		public string Source { get; internal set; }
		
		public string SupplierCode { get; internal set; }
		
		/// <summary>
		/// Nullable, so a fare rule without a tariff number keeps null rather than zero.
		/// </summary>
		public Int32? TariffNumber { get; internal set; }
        #endregion
        #region Public Methods
        
        public string AddLongRule(LongRule longRule)
		{
			Verify.ArgumentIsNotNull("longRule", longRule);
			
			// Long and short rules pass "Fare" as the first text argument, while result messages
			// pass "Fare Rule". The count is 1 here and the cap is 400.
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingLongRules, "Fare", "Long Rule", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingLongRules.Add(longRule);
			}

			return result;
		}

		
		public string AddLongRule(ICollection<LongRule> longRules)
		{
			Verify.ArgumentIsNotNull("longRules", longRules);

			// The whole collection is one request. With 398 rules held and 3 offered, the helper
			// gets the list, the count 3 and the cap 400, and AddRange then adds all 3, or none
			// are added.
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingLongRules, "Fare", "Long Rule", longRules.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingLongRules.AddRange(longRules);
			}

			return result;
		}
		
		public string AddResultMessage(ResultMessage resultMessage)
		{
			Verify.ArgumentIsNotNull("resultMessage", resultMessage);
			
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingResultMessages, "Fare Rule", "Result Message", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingResultMessages.Add(resultMessage);
			}

			return result;
		}

		
		public string AddResultMessage(ICollection<ResultMessage> resultMessages)
		{
			Verify.ArgumentIsNotNull("resultMessages", resultMessages);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingResultMessages, "Fare Rule", "Result Message", resultMessages.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingResultMessages.AddRange(resultMessages);
			}

			return result;
		}
		
		public string AddShortRule(ShortRule shortRule)
		{
			Verify.ArgumentIsNotNull("shortRule", shortRule);
			
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingShortRules, "Fare", "Short Rule", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingShortRules.Add(shortRule);
			}

			return result;
		}

		
		public string AddShortRule(ICollection<ShortRule> shortRules)
		{
			Verify.ArgumentIsNotNull("shortRules", shortRules);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingShortRules, "Fare", "Short Rule", shortRules.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingShortRules.AddRange(shortRules);
			}

			return result;
		}
		#endregion
	}
}
