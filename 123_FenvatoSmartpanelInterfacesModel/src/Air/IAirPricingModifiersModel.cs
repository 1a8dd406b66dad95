using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    /// <summary>
    /// Air pricing modifiers: fare restrictions, discount codes, currency, account codes, direct
    /// payment carrier codes and fee exclusions.
    /// </summary>
    public interface IAirPricingModifiersModel
    {
        #region Properties

        /// <summary>
        /// Read only collection; callers change its contents, never replace it.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<IDiscountCodeModel> DiscountCodes { get; }

        bool AccountCodeOnly { get; set; }

        bool AgencyPrivateOnly { get; set; }

        bool AirlinePrivateOnly { get; set; }

        bool CabinDowngrade { get; set; }

        IDiscountCodeModel SelectedDiscountCode { get; set; }

        /// <summary>
        /// Amount entered as text for the selected discount code; see IDiscountCodeModel for
        /// percentage and validation rules.
        /// </summary>
        string DiscountCodeAmount { get; set; }

        bool NoAdvancedPurchase { get; set; }

        bool NoMaximumStay { get; set; }

        bool NoMinimumStay { get; set; }

        bool NoRestrictions { get; set; }

        bool PenaltyTolerance { get; set; }

        /// <summary>
        /// Value paired with the PenaltyTolerance flag.
        /// </summary>
        int SelectedPenaltyTolerance { get; set; }

        bool TaxExempt { get; set; }

        bool PrivateFieldsEnabled { get; set; }

        bool AccountCodeEnabled { get; set; }

        bool ExcludeEconomyFares { get; set; }

        /// <summary>
        /// Gets or sets the channel id.
        /// </summary>
        string ChannelId { get; set; }

        /// <summary>
        /// Gets or sets the selected currency.
        /// </summary>
        Currency SelectedCurrency { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        string Currency { get; set; }

        /// <summary>
        /// Gets or sets the currency collection.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Currency> CurrencyCollection { get; set; }

        /// <summary>
        /// Gets or sets the IsAchAccountOrVendorCodeEmpty.
        /// </summary>
        bool IsAchAccountOrVendorCodeEmpty { get; set; }

        /// <summary>
        /// Gets or sets the AccountCodes.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<string> AccountCodes { get; set; }
                                                                                   
        /// <summary>
        /// Gets or sets the selected account code.
        /// </summary>
        string SelectedAccountCode { get; set; }

        /// <summary>
        /// Account code and carrier code for direct payment carrier pricing.
        /// </summary>
        string SelectedDirectPaymentCarrierAccountCode { get; set; }

        string SelectedDirectPaymentCarrierCode { get; set; }

        /// <summary>
        /// Gets or sets the direct payment carrier for the promo code.
        /// </summary>
        string SelectedDirectPaymentCarrierForPromoCode { get; set; }

        /// <summary>
        /// Gets or sets the SelectedDirectPaymentCarrierPromoCode.
        /// </summary>
        string SelectedDirectPaymentCarrierPromoCode { get; set; }

        /// <summary>
        /// Gets or sets the DirectPaymentCarrierAccountCodes.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<string> DirectPaymentCarrierAccountCodes { get; set; }

        /// <summary>
        /// Gets or sets the DirectPaymentCarrierPromoCodes.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<string> DirectPaymentCarrierPromoCodes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all fees are excluded.
        /// </summary>
        bool ExcludeFeesAll { get; set; }

        /// <summary>
        /// Gets or sets the Exclude Fees Option Enabled property.
        /// </summary>
        bool ExcludeFeesOptionEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether payment fees are excluded.
        /// </summary>
        bool ExcludePaymentFees { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ticketing fees are excluded.
        /// </summary>
        bool ExcludeTicketingFees { get; set; }

        #endregion Properties

        #region Apply Modifiers Functions

        /// <summary>
        /// Same apply operations as IBaseAirModifiersModel, declared again here.
        /// </summary>
        void ApplyModifiersToLegs(IList<IAirLegModel> currentAirLegs);

        void ApplyToGroup(IList<IAirLegModel> currentAirLegs, SearchGroup currentSearchGroup);

        #endregion #Apply Modifiers Functions
    }
}
