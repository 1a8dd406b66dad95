/*
 * Records whether a customer is authorized for a product. It groups the activity log entries,
 * detail rows and provider credentials that belong to that authorization. It extends
 * BaseCustomerEntity, and the constructor starts all three collections empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class Authorization : BaseCustomerEntity
    {
        public Authorization()
        {
            ActivityLog = new HashSet<ActivityLog>();
            AuthorizationDetails = new HashSet<AuthorizationDetails>();
            ProviderCredentials = new HashSet<ProviderCredentials>();
        }

        [DataMember]
        public bool Authorized { get; set; }

        /// <summary>
        /// This class does not declare the CustomerIdFky key, so it comes from BaseCustomerEntity.
        /// </summary>
        [ForeignKey("CustomerIdFky")]
        public virtual Customer Customer { get; set; }

        /// <summary>
        /// Non-nullable, so each authorization needs a product.
        /// </summary>
        [DataMember]
        public long ProductIdFky { get; set; }

        [ForeignKey("ProductIdFky")]        
        public virtual Product Product { get; set; }

        public virtual ICollection<ActivityLog> ActivityLog { get; set; }

        public virtual ICollection<AuthorizationDetails> AuthorizationDetails { get; set; }

        public virtual ICollection<ProviderCredentials> ProviderCredentials { get; set; }
    }
}
