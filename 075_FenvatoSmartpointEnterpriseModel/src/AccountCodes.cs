/*
 * Holds an account code with its description and three flags, and links it to action shopping
 * brokers. Only members marked DataMember are part of the data contract, so the broker collection
 * is left out when the contract is serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class AccountCodes : BaseEntityAggregate
    {
        #region Properties
        [DataMember]
        [Required]
        public string Code { get; set; }

        [DataMember]
        [Required]
        public string Description { get; set; }

        [DataMember]
        public bool AccCodesPF { get; set; }

        [DataMember]
        public bool AccCodesNet { get; set; }

        [DataMember]
        public bool AccCodesITX { get; set; }

        #endregion

        #region Navigation Properties
        public virtual ICollection<ActionShoppingBrokers> ActionShoppingBrokers { get; set; }
        #endregion
        
        public AccountCodes()
        {
            // Created here so the collection is never null on a new instance.
            // ActionShoppingBrokers holds a matching AccountCodes collection, so the link is
            // many-to-many.
            this.ActionShoppingBrokers = new HashSet<ActionShoppingBrokers>();
        }
    }
}
