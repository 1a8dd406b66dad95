/*
 * Holds a login for one provider: a user name, a password, a branch, an endpoint and a boolean
 * flag. It ties to one required Provider, and many authorizations can share it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class ProviderCredentials : BaseEntity
    {
        public ProviderCredentials()
        {
            Authorizations = new HashSet<Authorization>();
        }

        /// <summary>
        /// AllowEmptyStrings false, so a null, empty or whitespace user name or password fails
        /// validation.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string UserName { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string Password { get; set; }

        [DataMember]
        public string Branch { get; set; }

        [DataMember]
        public string Endpoint { get; set; }

        [DataMember]
        public bool IsFenvatoCredential { get; set; }

        [DataMember]
        public long ProviderIdFky { get; set; }

        [ForeignKey("ProviderIdFky")]
        public virtual Provider Provider { get; set; }

        /// <summary>
        /// No constructor sets this collection, so on an object built with new it is null until it
        /// is assigned or loaded.
        /// </summary>
        public virtual ICollection<ConfiguredVendorsProvider> ConfiguredVendorsProvider { get; set; }
        /// <summary>
        /// Authorization.ProviderCredentials is also a collection, so the two sides form a
        /// many-to-many link.
        /// </summary>
        public virtual ICollection<Authorization> Authorizations { get; set; }
    }
}
