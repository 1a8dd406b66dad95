/*
 * Holds a provider's settings: three timeout values, the shop, price, book and context sharing
 * switches, and required links to a content provider type and a credential type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class NonHostProviderConfiguration : BaseEntity
    {
        /// <summary>
        /// The three timeouts are plain ints, and this class checks neither their unit nor their
        /// range.
        /// </summary>
        [DataMember]
        public int Timeout1 { get; set; }

        [DataMember]
        public int Timeout2 { get; set; }

        [DataMember]
        public int Timeout3 { get; set; }

        [DataMember]
        public bool IsShopEnabled { get; set; }

        [DataMember]
        public bool IsPriceEnabled { get; set; }

        [DataMember]
        public bool IsBookEnabled { get; set; }

        [DataMember]
        public bool IsContextSharingEnabled { get; set; }

        /// <summary>
        /// Both keys are non-nullable longs, so each configuration needs both types.
        /// </summary>
        [DataMember]
        public long ContentProviderTypesIdFky { get; set; }

        [ForeignKey("ContentProviderTypesIdFky")]
        public virtual ContentProviderTypes ContentProviderType { get; set; }

        [DataMember]
        public long ProviderCredentialTypesIdFky { get; set; }

        [ForeignKey("ProviderCredentialTypesIdFky")]
        public virtual ProviderCredentialTypes CredentialType { get; set; }
    }
}
