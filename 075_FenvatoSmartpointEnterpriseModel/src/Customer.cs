/*
 * Stores a customer with a name, a license key, status flags, a site id and an optional date for
 * reactivation expiry. It links to one Tenant and to the customer's authorizations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class Customer : BaseEntity
    {
        public Customer()
        {
            Authorizations = new HashSet<Authorization>();
        }

        /// <summary>
        /// AllowEmptyStrings false rejects a null, empty or whitespace name, while LicenseKey below
        /// allows an empty value but not null.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string CustomerName { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string LicenseKey { get; set; }

        [DataMember]
        public string MCN { get; set; }

        [DataMember]
        public bool IsFenvatoHosted { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public string SiteId { get; set; }

        [DataMember]
        public long ReplicationServiceId { get; set; }

        /// <summary>
        /// DefaultValue is metadata only and assigns nothing, and the nullable date starts as null
        /// on its own.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public DateTime? ExpirationDateToBeReactivated { get; set; }

        /// <summary>
        /// The key for Tenant is ReplicationServiceId, not a property named after Tenant.
        /// </summary>
        [ForeignKey("ReplicationServiceId")]
        public virtual Tenant Tenant { get; set; }

        public virtual ICollection<Authorization> Authorizations { get; set; }
    }
}
