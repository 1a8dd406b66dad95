/*
 * Maps a voucher record whose JSON keys are camelCase. It holds the billing number, supplier and
 * voucher identifiers, value type, series code, an electronic flag and a validity range.
 */
using System;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiVoucher
    {
        [JsonProperty(PropertyName = "billingNumber")]
        public string BillingNumber { get; set; }

        [JsonProperty(PropertyName = "supplierIdentifier")]
        public string SupplierIdentifier { get; set; }

        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { get; set; }

        [JsonProperty(PropertyName = "valueType")]
        public string ValueType { get; set; }

        [JsonProperty(PropertyName = "electronicIndicator")]
        public bool? ElectronicIndicator { get; set; }

        [JsonProperty(PropertyName = "seriesCode")]
        public string SeriesCode { get; set; }

        [JsonProperty(PropertyName = "effectiveDate")]
        public string EffectiveDate { get; set; }

        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }

        /// <summary>
        /// The validity dates stay as strings. This nullable flag sits beside them and is null when
        /// its key is absent, so treat null as unknown rather than false.
        /// </summary>
        [JsonProperty(PropertyName = "expireDateExclusiveIndicator")]
        public bool? ExpireDateExclusiveIndicator { get; set; }
    }
}
