using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// Object for Ownership Management type.
    /// </summary>
    public class HcpApiOwnershipManagementInfo
    {
        /// <summary>
        /// 07 - Managed by Franchisor.
        /// 08 - Owned by Franchisor.
        /// 13 - Managed by corporate office.
        /// 14 - Owned by corporate office.
        /// 15 - Managed by third-party company.
        /// 16 - Owned by third-party company.
        /// 22 - Franchised.
        /// 23 - Managed by partnership.
        /// 24 - Owned by joint venture partnership.
        /// 28 - Affiliate.
        /// 30 - Managed by franchise/owned by owner.
        /// 31 - Managed by owner/owned by franchise.
        /// 32 - Managed by owner/owned by corporate office.
        /// 33 - Managed by corporate office/owned by owner.
        /// 35 - Managed by franchrise/owned by corporate office.
        /// 36 - Managed by corporate office/owned by franchise.
        /// 37 - Managed by owner/owned by third-party company.
        /// 38 - Managed by third-party company/owned by owner.
        /// </summary>
        [JsonProperty(PropertyName = "RelationshipTypeCode")]
        public string RelationshipTypeCode { get; set; }
    }
}
