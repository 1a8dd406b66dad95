/*
 * Defines a product with its keys, a description and a client-side flag. It collects the
 * authorizations, pseudo city codes and services tied to it, and the constructor starts each of
 * these as an empty set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class Product : BaseEntity
    {
        public Product()
        {
            Authorization = new HashSet<Authorization>();
            PseudoCityCodes = new HashSet<PseudoCityCodes>();
            Services = new HashSet<Service>();
        }

        /// <summary>
        /// AllowEmptyStrings true on the four strings lets an empty value pass and rejects only
        /// null, and ProductKey is also capped at 25 characters.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string PrivateKey { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(25)]
        public string ProductKey { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string PublicKey { get; set; }

        [DataMember]
        public bool IsClientSideProduct { get; set; }

        /// <summary>
        /// Inverse of Authorization.Product.
        /// </summary>
        public virtual ICollection<Authorization> Authorization { get; set; }
        public virtual ICollection<PseudoCityCodes> PseudoCityCodes { get; set; }
        public virtual ICollection<Service> Services { get; set; }
    }
}
