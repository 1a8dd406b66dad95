/*
 * Holds the pricing options chosen for an air itinerary as a bindable, serializable model and
 * copies them onto legs. Property setters keep related options consistent: the two private-fare
 * flags exclude each other, the three fee exclusions exclude each other, the three stay and
 * purchase rules feed a combined no-restrictions flag, and switching some options off resets the
 * options that depend on them. The constructor runs ToDefaultState, which reads the current GDS
 * connection to choose fee and discount code settings and then loads currencies through
 * LoadCurrencyData. LoadCurrencyData is also the method that runs after deserialization.
 * ApplyModifiersToLegs and ApplyToGroup give each target leg the result of a separate DeepCopy
 * call, together with the selected account code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Models.Helpers;
using Fenvato.Smartpanel.Models.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpanel.Models.Air
{
    /// <summary>
    /// The currency collection, the selected Currency object and the PropertyChanged event are
    /// excluded from serialization. Only the currency code string is kept, and LoadCurrencyData
    /// rebuilds the other two from it.
    /// </summary>
    [Serializable]
    public class AirPricingModifiersModel : IBaseAirModifiersModel, IAirPricingModifiersModel, INotifyPropertyChanged
    {
        private bool accountCodeOnly;
        private bool agencyPrivateOnly;
        private bool airlinePrivateOnly;
        private bool cabinDowngrade;
        private IDiscountCodeModel selectedDiscountCode;
        private string discountCodeAmount;
        private bool noAdvancedPurchase;
        private bool noMaximumStay;
        private bool noMinimumStay;
        private bool noRestrictions;
        private bool penaltyTolerance;
        private int selectedPenaltyTolerance;
        private bool privateFieldsEnabled;
        private bool taxExempt;
        private bool excludeEconomyFares;
        /// <summary>
        /// This is only the backing flag. The AccountCodeEnabled getter also reports true whenever
        /// a direct-payment carrier account code is present.
        /// </summary>
        private bool accountCodeEnabled;
        private string channelId;
        [NonSerialized]
        private ObservableCollection<Currency> currencyCollection;
        [NonSerialized]
        private Currency selectedCurrency;
        /// <summary>
        /// The currency code is kept as plain text so that it survives serialization, and
        /// LoadCurrencyData resolves it back into SelectedCurrency afterwards. Setting the Currency
        /// property alone does not update SelectedCurrency.
        /// </summary>
        private string currency;
        private bool isAchAccountOrVendorCodeEmpty;
        ObservableCollection<string> accountCodes;
        private string selectedAccountCode;
        private string selectedDirectPaymentCarrierAccountCode;
        private string selectedDirectPaymentCarrierCode;
        private string selectedDirectPaymentCarrierForPromoCode;
        private string selectedDirectPaymentCarrierPromoCode;
        private bool excludeFeesAll;
        private bool excludeFeesOptionEnabled;
        private bool excludePaymentFees;
        private bool excludeTicketingFees;
        private ObservableCollection<string> directPaymentCarrierAccountCodes;
        private ObservableCollection<string> directPaymentCarrierPromoCodes;

        /// <summary>
        /// Builds the full default state at construction, so creating an instance reads the current
        /// connection through UIHelper and the currency list through TravelDataCacheHelper.
        /// </summary>
        public AirPricingModifiersModel()
        {
            this.ToDefaultState();
        }

        /// <summary>
        /// ToDefaultState replaces this collection as a whole. Entry 0 is the None code, which
        /// SelectedDiscountCode falls back to.
        /// </summary>
        public ObservableCollection<IDiscountCodeModel> DiscountCodes { get; private set; }

        public bool AccountCodeOnly
        {
            get
            {
                return this.accountCodeOnly;
            }

            set
            {
                this.accountCodeOnly = value;
                this.OnPropertyChanged("AccountCodeOnly");
            }
        }

        public bool AgencyPrivateOnly
        {
            get
            {
                return this.agencyPrivateOnly;
            }

            set
            {
                // The two private-fare flags exclude each other, so turning this one on clears
                // AirlinePrivateOnly first. The clearing only runs on true, so the nested setter,
                // which receives false, does not call back into this one.
                if (value)
                {
                    this.AirlinePrivateOnly = false;
                }

                this.agencyPrivateOnly = value;
                this.OnPropertyChanged("AgencyPrivateOnly");
            }
        }

        public bool AirlinePrivateOnly
        {
            get
            {
                return this.airlinePrivateOnly;
            }

            set
            {
                // Works the same way as AgencyPrivateOnly: switching to airline-private fares
                // clears the agency-private flag.
                if (value)
                {
                    this.AgencyPrivateOnly = false;
                }

                this.airlinePrivateOnly = value;
                this.OnPropertyChanged("AirlinePrivateOnly");
            }
        }

        public bool CabinDowngrade
        {
            get
            {
                return this.cabinDowngrade;
            }

            set
            {
                this.cabinDowngrade = value;
                this.OnPropertyChanged("CabinDowngrade");
            }
        }

        public bool IsAchAccountOrVendorCodeEmpty
        {
            get => this.isAchAccountOrVendorCodeEmpty;
            set
            {
                this.isAchAccountOrVendorCodeEmpty = value;
                this.OnPropertyChanged("IsAchAccountOrVendorCodeEmpty");
            }
        }

        public ObservableCollection<string> AccountCodes
        {
            get => this.accountCodes;

            set
            {
                this.accountCodes = value;
                this.OnPropertyChanged("AccountCodes");
            }
        }

        public string SelectedAccountCode
        {
            get => this.selectedAccountCode;

            set
            {
                // Null is stored as an empty string, and any other value is upper-cased with the
                // invariant culture, so 'ab12' is stored as 'AB12'. A non-empty code turns
                // AccountCodeEnabled on. An empty code turns it off, and that also clears
                // AccountCodeOnly.
                this.selectedAccountCode = value == null ? string.Empty : value.ToUpper(CultureInfo.InvariantCulture);
                this.AccountCodeEnabled = this.selectedAccountCode != string.Empty;
                this.OnPropertyChanged("SelectedAccountCode");
                this.OnPropertyChanged("AccountCodeEnabled");
            }
        }

        public string SelectedDirectPaymentCarrierAccountCode
        {
            get => this.selectedDirectPaymentCarrierAccountCode;

            set
            {
                this.selectedDirectPaymentCarrierAccountCode = value == null ? string.Empty : value.ToUpper(CultureInfo.InvariantCulture);
                // This setter shares the accountCodeEnabled backing flag with SelectedAccountCode,
                // so whichever of the two was set last decides its value. For example, setting
                // this to empty after SelectedAccountCode = 'AB' stores false, and the getter then
                // reports false even though 'AB' is still selected.
                this.AccountCodeEnabled = this.selectedDirectPaymentCarrierAccountCode != string.Empty;
                this.OnPropertyChanged("SelectedDirectPaymentCarrierAccountCode");
                this.OnPropertyChanged("AccountCodeEnabled");
            }
        }

        public string SelectedDirectPaymentCarrierCode
        {
            get => this.selectedDirectPaymentCarrierCode;

            // Applies the same null-to-empty conversion and invariant upper-casing as the account
            // code setters, but leaves AccountCodeEnabled unchanged.
            set { this.selectedDirectPaymentCarrierCode = value == null ? string.Empty : value.ToUpper(CultureInfo.InvariantCulture); this.OnPropertyChanged("SelectedDirectPaymentCarrierCode"); }
        }

        public string SelectedDirectPaymentCarrierForPromoCode
        {
            get => this.selectedDirectPaymentCarrierForPromoCode;

            set { this.selectedDirectPaymentCarrierForPromoCode = value == null ? string.Empty : value.ToUpper(CultureInfo.InvariantCulture); this.OnPropertyChanged("SelectedDirectPaymentCarrierForPromoCode"); }
        }

        public string SelectedDirectPaymentCarrierPromoCode
        {
            get => this.selectedDirectPaymentCarrierPromoCode;

            set { this.selectedDirectPaymentCarrierPromoCode = value == null ? string.Empty : value.ToUpper(CultureInfo.InvariantCulture); this.OnPropertyChanged("SelectedDirectPaymentCarrierPromoCode"); }
        }

        public ObservableCollection<string> DirectPaymentCarrierAccountCodes
        {
            // The list is created lazily on the first read, so a read never returns null, even
            // after the setter was given null.
            get { return this.directPaymentCarrierAccountCodes ?? (this.directPaymentCarrierAccountCodes = new ObservableCollection<string>()); }

            set { this.directPaymentCarrierAccountCodes = value; this.OnPropertyChanged("DirectPaymentCarrierAccountCodes"); }
        }

        public ObservableCollection<string> DirectPaymentCarrierPromoCodes
        {
            get { return this.directPaymentCarrierPromoCodes ?? (this.directPaymentCarrierPromoCodes = new ObservableCollection<string>()); }

            set { this.directPaymentCarrierPromoCodes = value; this.OnPropertyChanged("DirectPaymentCarrierPromoCodes"); }
        }

        public bool ExcludeFeesAll
        {
            get { return this.excludeFeesAll; }

            set
            {
                this.excludeFeesAll = value;
                // The three fee exclusions exclude each other, so choosing all fees clears the
                // ticketing and payment flags. The nested setters receive false and therefore
                // clear nothing in return.
                if (value)
                {
                    this.ExcludeTicketingFees = false;
                    this.ExcludePaymentFees = false;
                }

                this.OnPropertyChanged("ExcludeFeesAll");
            }
        }

        public bool ExcludeFeesOptionEnabled
        {
            get { return this.excludeFeesOptionEnabled; }

            set { this.excludeFeesOptionEnabled = value; this.OnPropertyChanged("ExcludeFeesOptionEnabled"); }
        }

        public bool ExcludePaymentFees
        {
            get { return this.excludePaymentFees; }

            set
            {
                this.excludePaymentFees = value;
                // Choosing payment fees clears the all-fees flag and the ticketing flag.
                if (value)
                {
                    this.ExcludeFeesAll = false;
                    this.ExcludeTicketingFees = false;
                }

                this.OnPropertyChanged("ExcludePaymentFees");
            }
        }

        public bool ExcludeTicketingFees
        {
            get { return this.excludeTicketingFees; }

            set
            {
                this.excludeTicketingFees = value;
                // Choosing ticketing fees clears the all-fees flag and the payment flag.
                if (value)
                {
                    this.ExcludeFeesAll = false;
                    this.ExcludePaymentFees = false;
                }

                this.OnPropertyChanged("ExcludeTicketingFees");
            }
        }

        public IDiscountCodeModel SelectedDiscountCode
        {
            get
            {
                // When nothing is selected, the getter falls back to the first entry of
                // DiscountCodes, which is the None code after ToDefaultState. Because it reads
                // DiscountCodes[0], the collection must already hold at least one entry.
                if (this.selectedDiscountCode == null)
                {
                    var discountCode = this.DiscountCodes[0];
                    if (discountCode != null)
                    {
                        this.selectedDiscountCode = discountCode;
                    }
                }

                return this.selectedDiscountCode;
            }

            set
            {
                this.selectedDiscountCode = value;
                // The new value is dereferenced here, so null cannot be assigned. Choosing the
                // entry whose description equals the None resource erases any amount typed for the
                // previous code.
                if (this.selectedDiscountCode.Description.Equals(Resources.NONE))
                {
                    this.DiscountCodeAmount = string.Empty;
                }

                this.OnPropertyChanged("SelectedDiscountCode");
            }
        }

        public string DiscountCodeAmount
        {
            get
            {
                return this.discountCodeAmount;
            }

            set
            {
                this.discountCodeAmount = value;
                this.OnPropertyChanged("DiscountCodeAmount");
            }
        }

        public bool NoAdvancedPurchase
        {
            get
            {
                return this.noAdvancedPurchase;
            }

            set
            {
                this.noAdvancedPurchase = value;
                // Switching off any one of the three stay or purchase rules also switches off the
                // combined no-restrictions flag.
                if (!this.noAdvancedPurchase)
                {
                    this.NoRestrictions = false;
                }

                this.OnPropertyChanged("NoAdvancedPurchase");
            }
        }

        public bool NoMaximumStay
        {
            get
            {
                return this.noMaximumStay;
            }

            set
            {
                this.noMaximumStay = value;
                if (!this.noMaximumStay)
                {
                    this.NoRestrictions = false;
                }

                this.OnPropertyChanged("NoMaximumStay");
            }
        }

        public bool NoMinimumStay
        {
            get
            {
                return this.noMinimumStay;
            }

            set
            {
                this.noMinimumStay = value;
                if (!this.noMinimumStay)
                {
                    this.NoRestrictions = false;
                }

                this.OnPropertyChanged("NoMinimumStay");
            }
        }

        public bool NoRestrictions
        {
            get
            {
                // The value is derived from the three individual flags. After NoRestrictions =
                // true, all three flags are true and this reads true; setting NoMinimumStay =
                // false afterwards makes it read false.
                return this.NoMinimumStay && this.NoMaximumStay && this.NoAdvancedPurchase;
            }

            set
            {
                this.noRestrictions = value;
                // Setting true switches all three individual flags on. Setting false leaves them
                // unchanged, so the getter keeps returning true while all three stay on.
                if (value)
                {
                    this.NoMinimumStay = true;
                    this.NoMaximumStay = true;
                    this.NoAdvancedPurchase = true;
                }
            }
        }

        public bool PenaltyTolerance
        {
            get
            {
                return this.penaltyTolerance;
            }

            set
            {
                this.penaltyTolerance = value;
                // Turning penalty tolerance off resets the chosen tolerance level to 0.
                if (!this.penaltyTolerance)
                {
                    this.SelectedPenaltyTolerance = 0;
                }

                this.OnPropertyChanged("PenaltyTolerance");
            }
        }

        public int SelectedPenaltyTolerance
        {
            get
            {
                return this.selectedPenaltyTolerance;
            }

            set
            {
                this.selectedPenaltyTolerance = value;
                this.OnPropertyChanged("SelectedPenaltyTolerance");
            }
        }

        public bool TaxExempt
        {
            get
            {
                return this.taxExempt;
            }

            set
            {
                this.taxExempt = value;
                this.OnPropertyChanged("TaxExempt");
            }
        }

        public bool PrivateFieldsEnabled
        {
            get
            {
                return this.privateFieldsEnabled;
            }

            set
            {
                // Disabling the private fields clears both private-only flags before the new state
                // is stored and announced.
                if (!value)
                {
                    this.AirlinePrivateOnly = false;
                    this.AgencyPrivateOnly = false;
                }

                this.privateFieldsEnabled = value;
                this.OnPropertyChanged("PrivateFieldsEnabled");
            }
        }

        public bool AccountCodeEnabled
        {
            // Reports true when the stored flag is set or when a direct-payment carrier account
            // code is present. It can therefore read true even after the backing flag was set to
            // false.
            get { return this.accountCodeEnabled || this.SelectedDirectPaymentCarrierAccountCode != string.Empty; }

            set
            {
                // Turning account codes off also clears AccountCodeOnly.
                if (!value)
                {
                    this.AccountCodeOnly = false;
                }

                this.accountCodeEnabled = value;
                this.OnPropertyChanged("AccountCodeEnabled");
            }
        }

        public bool ExcludeEconomyFares
        {
            get
            {
                return this.excludeEconomyFares;
            }

            set
            {
                this.excludeEconomyFares = value;
                this.OnPropertyChanged("ExcludeEconomyFares");
            }
        }

        public string ChannelId
        {
            get
            {
                return this.channelId;
            }

            set
            {
                this.channelId = value;
                this.OnPropertyChanged("ChannelId");
            }
        }

        public ObservableCollection<Currency> CurrencyCollection
        {
            get
            {
                return this.currencyCollection;
            }

            set
            {
                this.currencyCollection = value;
                this.OnPropertyChanged("CurrencyCollection");
            }
        }

        public Currency SelectedCurrency
        {
            get
            {
                return this.selectedCurrency;
            }

            set
            {
                this.selectedCurrency = value;
                this.OnPropertyChanged("SelectedCurrency");
            }
        }

        public string Currency
        {
            get
            {
                return this.currency;
            }

            set
            {
                this.currency = value;
                this.OnPropertyChanged("Currency");
            }
        }

        /// <summary>
        /// The event is excluded from serialization, so a deserialized instance starts with no
        /// subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public void ApplyModifiersToLegs(IList<IAirLegModel> currentAirLegs)
        {
            // Each leg receives the result of a separate DeepCopy call on this model and the
            // currently selected account code. An empty list changes nothing.
            if (currentAirLegs.Any())
            {
                foreach (var airLeg in currentAirLegs)
                {
                    airLeg.AirPricingModifiers = this.DeepCopy<AirPricingModifiersModel>();
                    airLeg.SelectedAccountCode = this.SelectedAccountCode;
                }
            }
        }

        public void ApplyToGroup(IList<IAirLegModel> currentAirLegs, SearchGroup currentSearchGroup)
        {
            if (currentAirLegs.Any())
            {
                // Only legs whose SearchGroup equals the given group are updated, each with a
                // separate DeepCopy result and the selected account code. Legs in other groups
                // keep their current modifiers.
                var legs = currentAirLegs.Where(c => c.SearchGroup.Equals(currentSearchGroup)).ToList();
                if (legs.Any())
                {
                    foreach (var leg in legs)
                    {
                        leg.AirPricingModifiers = this.DeepCopy<AirPricingModifiersModel>();
                        leg.SelectedAccountCode = this.SelectedAccountCode;
                    }
                }
            }
        }

        /// <summary>
        /// Resets every option to its default and builds AccountCodes and DiscountCodes as new
        /// collections. Code that held the old collections keeps references to the replaced
        /// instances.
        /// </summary>
        internal void ToDefaultState()
        {
            this.AgencyPrivateOnly = false;
            this.AirlinePrivateOnly = false;
            this.AccountCodeOnly = false;
            this.TaxExempt = false;
            this.CabinDowngrade = false;
            this.DiscountCodeAmount = string.Empty;
            this.NoMinimumStay = false;
            this.NoMaximumStay = false;
            this.NoAdvancedPurchase = false;
            this.PenaltyTolerance = false;

            this.SelectedPenaltyTolerance = 0;
            // The field is written directly, not through the property, and before LoadCurrencyData
            // runs. As a result the lookup in LoadCurrencyData is skipped.
            this.currency = string.Empty;
            this.ChannelId = string.Empty;

            this.AccountCodes = new ObservableCollection<string>();
            this.SelectedAccountCode = string.Empty;
            this.SelectedDirectPaymentCarrierAccountCode = string.Empty;
            this.SelectedDirectPaymentCarrierCode = string.Empty;
            this.SelectedDirectPaymentCarrierPromoCode = string.Empty;
            this.SelectedDirectPaymentCarrierForPromoCode = string.Empty;
            // The fee exclusion options are enabled only when the current connection's GDS is
            // Sabre.
            this.ExcludeFeesOptionEnabled = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Sabre;
            // Reuses the deserialization hook with a Clone context to fill CurrencyCollection from
            // the travel data cache.
            this.LoadCurrencyData(new StreamingContext(StreamingContextStates.Clone));

            // The None entry must stay first, because both the default selection below and the
            // SelectedDiscountCode fallback take index 0. The codes for percent and base-fare
            // discounts depend on the GDS: RP and FA on Sabre, DP and DF otherwise. The patterns
            // limit the amount: None accepts only an empty string, percentages accept one or two
            // digits ('15' passes, '150' fails), and amounts accept any run of digits, including
            // none.
            this.DiscountCodes = new ObservableCollection<IDiscountCodeModel>()
            {
                new DiscountCodeModel() { Description = Resources.NONE, Value = "--", IsPercentage = false, ValidationRegEx = "^$" },
                new DiscountCodeModel() { Description = Resources.DISCOUNT_PERCENT, Value = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Sabre ? "RP" : "DP", IsPercentage = true, ValidationRegEx = "^\\d{1,2}$" },
                new DiscountCodeModel() { Description = Resources.DISCOUNT_AMOUNT_BASE_FARE, Value = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Sabre ? "FA" : "DF", IsPercentage = false, ValidationRegEx = @"^\d*$" },
                new DiscountCodeModel() { Description = Resources.DISCOUNT_AMOUNT_TOTAL_FARE, Value = "DT", IsPercentage = false, ValidationRegEx = @"^\d*$" },
                new DiscountCodeModel() { Description = Resources.INCREASE_PERCENT_BASE_FARE, Value = "IP", IsPercentage = true, ValidationRegEx = "^\\d{1,2}$" },
                new DiscountCodeModel() { Description = Resources.INCREASE_AMOUNT_BASE_FARE, Value = "IF", IsPercentage = false, ValidationRegEx = @"^\d*$" }
            };

            // Selecting None also clears DiscountCodeAmount through the setter.
            this.SelectedDiscountCode = this.DiscountCodes[0];
        }

        /// <summary>
        /// The serializer calls this method after deserialization. It rebuilds the currency list
        /// from TravelDataCacheHelper and, when a currency code was stored, looks up the matching
        /// Currency with Common.FindCurrency.
        /// </summary>
        [OnDeserialized]
        private void LoadCurrencyData(StreamingContext context)
        {
            this.CurrencyCollection = new ObservableCollection<Currency>(TravelDataCacheHelper.Instance.AllCurrencies);

            if (!string.IsNullOrEmpty(currency))
            {
                this.SelectedCurrency = Common.FindCurrency(currency, this.CurrencyCollection);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so the null check and the call use the same
            // delegate.
            var handler = this.PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
