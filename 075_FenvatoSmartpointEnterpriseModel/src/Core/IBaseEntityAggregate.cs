/*
 * Contract for entities that belong to a Tenant through ReplicationServiceId, which serves as the
 * foreign key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    public interface IBaseEntityAggregate : IBaseEntity
    {
        [DataMember]
        long ReplicationServiceId { get; set; }

        [ForeignKey("ReplicationServiceId")]
        Tenant Tenant { get; set; }
    }
}
