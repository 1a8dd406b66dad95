/*
 * Abstract base for tenant-linked entities that records when and by whom a row was last changed,
 * plus a soft-delete flag; ModifiedBy allows at most 50 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    [Serializable, DataContract]
    public abstract class AuditInfo : BaseEntityAggregate, IAuditInfo
    {
        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [DataMember, MaxLength(50)]
        public string ModifiedBy { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
