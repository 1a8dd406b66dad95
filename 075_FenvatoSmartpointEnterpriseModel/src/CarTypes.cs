/*
 * Lists car types by a required code of at most 4 characters. The unique index IX_LabelPerCarTypes
 * keeps codes distinct in the database, so saving a duplicate code fails there.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class CarTypes : BaseEntity
    {
        [DataMember]
        [Required]
        [MaxLength(4)]
        [Index("IX_LabelPerCarTypes", 1, IsUnique = true)]
        public string Code { get; set; }

        [DataMember]
        [MaxLength(100)]
        public string Name { get; set; }
    }
}
