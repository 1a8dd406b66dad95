/*
 * Abstract entity that links a row to its Tenant, using ReplicationServiceId as the foreign key
 * column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    [Serializable]
    [DataContract]
    public abstract class BaseEntityAggregate : BaseEntity, IBaseEntityAggregate
    {
        [DataMember]
        public long ReplicationServiceId { get; set; }

        /// <summary>
        /// The ForeignKey attribute binds this navigation to ReplicationServiceId, and being
        /// virtual lets Entity Framework load it lazily through proxies.
        /// </summary>
        [ForeignKey("ReplicationServiceId")]
        public virtual Tenant Tenant { get; set; }
    }
}
