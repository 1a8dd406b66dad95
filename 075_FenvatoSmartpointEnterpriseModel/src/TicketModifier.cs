/*
 * Ties a ticket modifier to exactly one corporate account and optionally to an external
 * connection, and owns the ticket preferences that reference it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class TicketModifier : BaseEntityAggregate , IBaseFlow
    {
        public TicketModifier()
        {
            TicketPreference = new HashSet<TicketPreference>();
        }
        /// <summary>
        /// This is a single-column unique index, so the database allows at most one modifier per
        /// corporate account.
        /// </summary>
        [DataMember]
        [Index("IX_TicketModifierPerCorporate", 1, IsUnique = true)]
        public long CorporateAccountIdFky { get; set; }
        [DataMember]
        public long? ExternalConnectionIdFky { get; set; }

        [ForeignKey("CorporateAccountIdFky")]
        public virtual CorporateAccount CorporateAccount { get; set; }
                
        [ForeignKey("ExternalConnectionIdFky")]
        public virtual ExternalConnection ExternalConnection { get; set; }

        /// <summary>
        /// The constructor starts this as an empty set; it pairs with
        /// TicketPreference.TicketModifierIdFky.
        /// </summary>
        public virtual ICollection<TicketPreference> TicketPreference { get; set; }
      
    }
}
