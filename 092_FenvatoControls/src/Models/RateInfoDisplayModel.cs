/*
 * Carries one rate of a hotel as bindable state for the rates list. Each stored value has a field
 * and a setter that compares with the default equality comparer, returns on no change, and
 * otherwise raises PropertyChanged through Caliburn.Micro's PropertyChangedBase. The computed
 * properties at the end have no fields; the setters of their inputs announce them instead. A new
 * computed property must be added to the notify list of every input it reads, or its bindings will
 * go stale.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;
using Price = Fenvato.Controls.Models.Entities.Price;

namespace Fenvato.Controls.Models
{
    /// <summary>
    /// One rate of the selected hotel as the rates list shows it. Each setter raises
    /// PropertyChanged only when the value changes, together with the values derived from it.
    /// </summary>
    public class RateInfoDisplayModel : PropertyChangedBase, IRateInfoDisplayModel
    {
        /// <summary>
        /// Each field backs exactly one property; only that setter writes it, so every change
        /// passes through the notification.
        /// </summary>
        private Dictionary<BedType, byte> bedType;
        private bool breakfastIncluded;
        private bool canBeShown;
        private string dailyRate;
        private Price dailyRatePrice;
        private Price dailyRatePriceDefaultCurrency;
        private GuaranteeType guaranteeType;
        private bool? isCommissionable;
        private bool isDeposit;
        private bool isPrepayment;
        private bool isRateChangeIndicator;
        private bool isSmoking;
        private int lineNumber;
        private string rateAccessCode;
        private string corporateDiscountNumber;
        private string rateName;
        private string ratePlanType;
        private RateType rateType;
        private bool? refundableIndicator;
        private Price total;
        private Price totalDefaultCurrency;
        private int priority;
        private string searchedText;
        private bool useShowLogic;
        private bool isAddedToTripQuote;
        private bool isNew;
        private string displayingRateType;
        private string currency;
        private string tax;
        private decimal? commissionPercent;
        private string averageRate;

        public Dictionary<BedType, byte> BedType
        {
            get { return bedType; }
            set
            {
                // Dictionary equality is by reference. Editing the assigned dictionary in place
                // raises nothing, while assigning a new dictionary with the same entries raises a
                // change.
                if (EqualityComparer<Dictionary<BedType, byte>>.Default.Equals(bedType, value)) return;
                bedType = value;
                NotifyOfPropertyChange(nameof(BedType));
            }
        }

        public bool BreakfastIncluded
        {
            get { return breakfastIncluded; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(breakfastIncluded, value)) return;
                breakfastIncluded = value;
                NotifyOfPropertyChange(nameof(BreakfastIncluded));
            }
        }

        public bool CanBeShown
        {
            get { return canBeShown; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(canBeShown, value)) return;
                canBeShown = value;
                NotifyOfPropertyChange(nameof(CanBeShown));
            }
        }

        public string DailyRate
        {
            get { return dailyRate; }
            set
            {
                // String comparison is ordinal and case-sensitive, and null differs from an empty
                // string, so changing "120.00" to "" or to null raises PropertyChanged each time.
                if (EqualityComparer<string>.Default.Equals(dailyRate, value)) return;
                dailyRate = value;
                NotifyOfPropertyChange(nameof(DailyRate));
            }
        }

        public Price DailyRatePrice
        {
            get { return dailyRatePrice; }
            set
            {
                // Whether a new Price with equal contents counts as a change depends on the Equals
                // that Price defines; the same holds for the other Price properties.
                if (EqualityComparer<Price>.Default.Equals(dailyRatePrice, value)) return;
                dailyRatePrice = value;
                NotifyOfPropertyChange(nameof(DailyRatePrice));
            }
        }

        public Price DailyRatePriceDefaultCurrency
        {
            get { return dailyRatePriceDefaultCurrency; }
            set
            {
                if (EqualityComparer<Price>.Default.Equals(dailyRatePriceDefaultCurrency, value)) return;
                dailyRatePriceDefaultCurrency = value;
                NotifyOfPropertyChange(nameof(DailyRatePriceDefaultCurrency));
            }
        }

        public GuaranteeType GuaranteeType
        {
            get { return guaranteeType; }
            set
            {
                // Enum values compare by their underlying number.
                if (EqualityComparer<GuaranteeType>.Default.Equals(guaranteeType, value)) return;
                guaranteeType = value;
                NotifyOfPropertyChange(nameof(GuaranteeType));
            }
        }

        public bool? IsCommissionable
        {
            get { return isCommissionable; }
            set
            {
                // Nullable: null, false and true are three distinct states, so a move from null to
                // false raises a change.
                if (EqualityComparer<bool?>.Default.Equals(isCommissionable, value)) return;
                isCommissionable = value;
                NotifyOfPropertyChange(nameof(IsCommissionable));
            }
        }

        public bool IsDeposit
        {
            get { return isDeposit; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(isDeposit, value)) return;
                isDeposit = value;
                // IsPostpayment and IsPrepaymentOrDeposit are computed from this flag, so they are
                // announced here too.
                NotifyOfPropertyChange(nameof(IsDeposit));
                NotifyOfPropertyChange(nameof(IsPostpayment));
                NotifyOfPropertyChange(nameof(IsPrepaymentOrDeposit));
            }
        }

        public bool IsPrepayment
        {
            get { return isPrepayment; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(isPrepayment, value)) return;
                isPrepayment = value;
                NotifyOfPropertyChange(nameof(IsPrepayment));
                // Both flags feed the two payment views: with IsPrepayment false and IsDeposit
                // true, IsPrepaymentOrDeposit is true and IsPostpayment is false.
                NotifyOfPropertyChange(nameof(IsPostpayment));
                NotifyOfPropertyChange(nameof(IsPrepaymentOrDeposit));
            }
        }

        public bool IsRateChangeIndicator
        {
            get { return isRateChangeIndicator; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(isRateChangeIndicator, value)) return;
                isRateChangeIndicator = value;
                NotifyOfPropertyChange(nameof(IsRateChangeIndicator));
            }
        }

        public bool IsSmoking
        {
            get { return isSmoking; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(isSmoking, value)) return;
                isSmoking = value;
                NotifyOfPropertyChange(nameof(IsSmoking));
            }
        }

        public int LineNumber
        {
            get { return lineNumber; }
            set
            {
                if (EqualityComparer<int>.Default.Equals(lineNumber, value)) return;
                lineNumber = value;
                NotifyOfPropertyChange(nameof(LineNumber));
            }
        }

        public string RateAccessCode
        {
            get { return rateAccessCode; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(rateAccessCode, value)) return;
                rateAccessCode = value;
                NotifyOfPropertyChange(nameof(RateAccessCode));
                // DisplayingRateAccessCode is computed from this value, so it is announced with
                // it.
                NotifyOfPropertyChange(nameof(DisplayingRateAccessCode));
            }
        }

        public string CorporateDiscountNumber
        {
            get { return corporateDiscountNumber; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(corporateDiscountNumber, value)) return;
                corporateDiscountNumber = value;
                NotifyOfPropertyChange(nameof(CorporateDiscountNumber));
            }
        }

        public string RateName
        {
            get { return rateName; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(rateName, value)) return;
                rateName = value;
                NotifyOfPropertyChange(nameof(RateName));
                // RateFormatedName reads both RateName and RatePlanType, so both setters announce
                // it.
                NotifyOfPropertyChange(nameof(RateFormatedName));
            }
        }

        public string RatePlanType
        {
            get { return ratePlanType; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(ratePlanType, value)) return;
                ratePlanType = value;
                NotifyOfPropertyChange(nameof(RatePlanType));
                // How RateFormatedName comes out: "RAC" and "Rack rate" give "RAC Rack rate". An
                // empty or null plan type returns RateName unchanged, even null. "RAC" with a null
                // name gives "RAC ", trimmed to "RAC". A whitespace plan type is not empty, so "
                // " with "Rack rate" is trimmed to "Rack rate".
                NotifyOfPropertyChange(nameof(RateFormatedName));
            }
        }

        public RateType RateType
        {
            get { return rateType; }
            set
            {
                if (EqualityComparer<RateType>.Default.Equals(rateType, value)) return;
                rateType = value;
                NotifyOfPropertyChange(nameof(RateType));
            }
        }

        public bool? RefundableIndicator
        {
            get { return refundableIndicator; }
            set
            {
                // Null means neither flag: CanBeShownAsRefundable and CanBeShownAsNonRefundable
                // both read false then.
                if (EqualityComparer<bool?>.Default.Equals(refundableIndicator, value)) return;
                refundableIndicator = value;
                NotifyOfPropertyChange(nameof(RefundableIndicator));
                NotifyOfPropertyChange(nameof(CanBeShownAsRefundable));
                NotifyOfPropertyChange(nameof(CanBeShownAsNonRefundable));
                // ExcludeNonRefundableIndicator tests the same condition as
                // CanBeShownAsNonRefundable, so the two always hold the same value.
                NotifyOfPropertyChange(nameof(ExcludeNonRefundableIndicator));
            }
        }

        public Price Total
        {
            get { return total; }
            set
            {
                if (EqualityComparer<Price>.Default.Equals(total, value)) return;
                // Total and TotalDefaultCurrency, like the two daily rate prices, are set
                // independently; nothing here converts one into the other or keeps them in step.
                total = value;
                NotifyOfPropertyChange(nameof(Total));
            }
        }

        public Price TotalDefaultCurrency
        {
            get { return totalDefaultCurrency; }
            set
            {
                if (EqualityComparer<Price>.Default.Equals(totalDefaultCurrency, value)) return;
                totalDefaultCurrency = value;
                NotifyOfPropertyChange(nameof(TotalDefaultCurrency));
            }
        }

        public int Priority
        {
            get { return priority; }
            set
            {
                if (EqualityComparer<int>.Default.Equals(priority, value)) return;
                priority = value;
                NotifyOfPropertyChange(nameof(Priority));
            }
        }

        public string SearchedText
        {
            get { return searchedText; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(searchedText, value)) return;
                searchedText = value;
                NotifyOfPropertyChange(nameof(SearchedText));
            }
        }

        public bool UseShowLogic
        {
            get { return useShowLogic; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(useShowLogic, value)) return;
                useShowLogic = value;
                NotifyOfPropertyChange(nameof(UseShowLogic));
            }
        }

        public bool IsAddedToTripQuote
        {
            get { return isAddedToTripQuote; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(isAddedToTripQuote, value)) return;
                isAddedToTripQuote = value;
                NotifyOfPropertyChange(nameof(IsAddedToTripQuote));
            }
        }

        public bool IsNew
        {
            get { return isNew; }
            set
            {
                if (EqualityComparer<bool>.Default.Equals(isNew, value)) return;
                isNew = value;
                NotifyOfPropertyChange(nameof(IsNew));
            }
        }

        public string DisplayingRateType
        {
            get { return displayingRateType; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(displayingRateType, value)) return;
                // Set independently of RateType; neither setter announces the other.
                displayingRateType = value;
                NotifyOfPropertyChange(nameof(DisplayingRateType));
            }
        }

        public string Currency
        {
            get { return currency; }
            set
            {
                // Stored as a plain string; no setter here compares it with the currency of any
                // Price.
                if (EqualityComparer<string>.Default.Equals(currency, value)) return;
                currency = value;
                NotifyOfPropertyChange(nameof(Currency));
            }
        }

        public string Tax
        {
            get { return tax; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(tax, value)) return;
                tax = value;
                NotifyOfPropertyChange(nameof(Tax));
            }
        }

        public decimal? CommissionPercent
        {
            get { return commissionPercent; }
            set
            {
                // Decimal equality ignores trailing zeros, so changing 10.0 to 10.00 raises
                // nothing, while a change from null to 0 does.
                if (EqualityComparer<decimal?>.Default.Equals(commissionPercent, value)) return;
                commissionPercent = value;
                NotifyOfPropertyChange(nameof(CommissionPercent));
            }
        }

        public string AverageRate
        {
            get { return averageRate; }
            set
            {
                if (EqualityComparer<string>.Default.Equals(averageRate, value)) return;
                averageRate = value;
                NotifyOfPropertyChange(nameof(AverageRate));
            }
        }

        /// <summary>A rate flagged refundable.</summary>
        public bool CanBeShownAsRefundable => RefundableIndicator == true;

        /// <summary>A rate flagged non-refundable.</summary>
        public bool CanBeShownAsNonRefundable => RefundableIndicator == false;

        /// <summary>Non-refundable rates are left out of the list unless the agent asks for them.</summary>
        public bool ExcludeNonRefundableIndicator => RefundableIndicator == false;

        /// <summary>Paid at the hotel: neither prepaid nor secured by a deposit.</summary>
        public bool IsPostpayment => !IsPrepaymentOrDeposit;

        /// <summary>
        /// True when either flag is set. IsPostpayment is its negation, so exactly one of the two
        /// is true for any rate.
        /// </summary>
        public bool IsPrepaymentOrDeposit => IsPrepayment || IsDeposit;

        /// <summary>The rate plan code and the rate's name, as in "RAC Rack rate".</summary>
        public string RateFormatedName => string.IsNullOrEmpty(RatePlanType) ? RateName : $"{RatePlanType} {RateName}".Trim();

        /// <summary>
        /// Null becomes an empty string, so bindings never receive null.
        /// </summary>
        public string DisplayingRateAccessCode => RateAccessCode ?? string.Empty;
    }
}
