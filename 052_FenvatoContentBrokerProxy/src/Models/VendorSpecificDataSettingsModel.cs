/*
 * Settings for one supplier, provider and carrier: flags for pricing, hold, cancel, store, test
 * mode and price lock, plus credential type, request strings, and token and finishing objects.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    using Fenvato.ContentBrokerProxy.Models.VSD;

    public class VendorSpecificDataSettingsModel
    {
        public string Supplier { get; set; }
        public string Provider { get; set; }
        public string Carrier { get; set; }
        public string ContentType { get; set; }
        public bool CCFeeIncludedInBaseFare { get; set; }
        public bool ProviderHoldEnabled { get; set; }
        public bool ProviderCancelEnabled { get; set; }
        public string CarrierHoldType { get; set; }
        public bool CarrierCancelEnabled { get; set; }
        /// <summary>
        /// A numeric credential type with a separate description string; nothing here keeps the two
        /// in step.
        /// </summary>
        public int ProviderCredentialsType { get; set; }
        public string ProviderCredentialsTypeDescription { get; set; }
        public string BookingReference { get; set; }
        public bool PricingEnabled { get; set; }
        public string Service { get; set; }
        public string BookReqType { get; set; }
        public bool StoreEnabled { get; set; }
        public string MetadataPriceRequest { get; set; }
        /// <summary>
        /// ModifyMods is a string here, while VendorSpecificData holds a typed ModifyMods object.
        /// </summary>
        public string ModifyMods { get; set; }
        /// <summary>
        /// AuthorizationInfo, ContextSharingTokenInfo and FileFinishingValues are not created and
        /// stay null until set.
        /// </summary>
        public AuthorizationInfo AuthorizationInfo { get; set; }
        public ContextSharingTokenInfo ContextSharingTokenInfo { get; set; }
        public FileFinishingValues FileFinishingValues { get; set; }
        public bool IsTestMode { get; set; }
        public bool IsPriceLockEnabled { get; set; }
    }
}
