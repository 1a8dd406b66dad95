using System;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains AAA and AAT settings used by Smartpoint.
    /// </summary>
    public sealed class AAAandAATInformation
    {
        /// <summary>
        /// Indicates if the agency supports the UAPI OB Fees module or not.
        /// </summary>
        public bool OBFeeIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports best buy quoting.
        /// </summary>
        public bool BestBuyQuoteIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports SHOP commands.
        /// </summary>
        public bool ShopIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports agency private fares.
        /// </summary>
        public bool AgencyPrivateFareIndicator { get; internal set; }

        /// <summary>
        /// Indicates if fares are quoted in Euros by default.
        /// </summary>
        public bool DefaultEuroIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports default long-short fare displays.
        /// </summary>
        public bool DefaultLongShortFareIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports default high-low flights displays.
        /// </summary>
        public bool DefaultHighLowFareIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports default inclusive or exclusive of tax fares.
        /// </summary>
        public bool IncludeExcludeTaxIndicator { get; internal set; }

        /// <summary>
        /// Indicates of the agency supports default NUC fare displays.
        /// </summary>
        public bool DefaultFareNUCIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports default VUSA fare displays.
        /// </summary>
        public bool DefaultFareVUSAIndicator { get; internal set; }

        /// <summary>
        /// The PCC to use for private fare searches.
        /// </summary>
        public string DefaultPrivateFarePCC { get; internal set; }

        /// <summary>
        /// PCC 1 to use for private fare searches.
        /// </summary>
        public string DefaultPrivateFarePCC1 { get; internal set; }

        /// <summary>
        /// PCC 2 to use for private fare searches.
        /// </summary>
        public string DefaultPrivateFarePCC2 { get; internal set; }

        /// <summary>
        /// PCC 3 to use for private fare searches.
        /// </summary>
        public string DefaultPrivateFarePCC3 { get; internal set; }

        /// <summary>
        /// Account code 1 to use for private fare searches.
        /// </summary>
        public string DefaultPrivateFareAcctCd1 { get; internal set; }

        /// <summary>
        /// Account code 2 to use for private fare searches.
        /// </summary>
        public string DefaultPrivateFareAcctCd2 { get; internal set; }

        /// <summary>
        /// Account code 3 to use for private fare searches.
        /// </summary>
        public string DefaultPrivateFareAcctCd3 { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports airline private fares.
        /// </summary>
        public bool AirlinePrivateFare { get; internal set; }

        /// <summary>
        /// Indicates if the agency support calendar shop.
        /// </summary>
        public bool CalendarShopIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency support next generation global fares for air shopping.
        /// </summary>
        public bool NextGenGlobalFare { get; internal set; }

        /// <summary>
        /// Obsolete. Indicates if the agency supports the new low fare shop.
        /// </summary>
        [Obsolete("This field is no longer used and will be removed in next Smartpoint release.")]
        public string NewLowFareShopAllow { get; internal set; }

        /// <summary>
        /// Obsolete. Number of solutions returned.
        /// </summary>
        [Obsolete("This field is no longer used and will be removed in next Smartpoint release.")]
        public string NumsOfSolutions { get; internal set; }

        /// <summary>
        /// Obsolete. Value of FUNC.
        /// </summary>
        [Obsolete("This field is no longer used and will be removed in next Smartpoint release.")]
        public string ValueOfFunc { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports rapid reprice.
        /// </summary>
        public bool RapidRepriceIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports graphical ads.
        /// </summary>
        public bool GraphicalAdsIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency supports automatic hotel searches when in a Smartpoint booking
        /// file.
        /// </summary>
        public bool HotelAutoSearchActivationIndicator { get; internal set; }

        /// <summary>
        /// Indicates if the agency is Smartpoint enabled.
        /// </summary>
        public bool SmartpointEnabledIndicator { get; internal set; }

        /// <summary>
        /// The major city PCC for time city lookups (i.e. 17R8 for Chicago).
        /// </summary>
        public string TimeCity { get; internal set; }

        /// <summary>
        /// The currency for the agency.
        /// </summary>
        public Currency AatCurrency { get; internal set; }

        /// <summary>
        /// Gets the Graphical Ads Search Indicator value set in the agency profile.
        /// 
        /// 0 -> Use native attributes only (old design)
        /// 1 -> Use graphical attributes only (ATT)
        /// 2 -> Use graphical attributes and native attributes (GLB)
        /// </summary>
        public string GraphicalAdsInd { get; internal set; }

        /// <summary>
        /// Native Air Lock (NAL) account code.
        /// </summary>
        public string NALAccCode { get; internal set; }

        /// <summary>
        /// Multiple NALs or NAT Account Code.
        /// </summary>
        public string MulNATAccCode { get; internal set; }

        /// <summary>
        /// Hotel Booker Optimization Indicator value.
        /// </summary>
        public string HotelBookerOptimizationIndicator { get; internal set; }
    }
}
