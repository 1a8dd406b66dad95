/*
 * Master row for a Vtng command: the command text, at most 200 characters, with a Length, scoped
 * to one GDS, one product and one action. FileFinishingAppendVtngCommand rows select these through
 * MasterVtngCommandIdFky.
 */
using System;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class MasterVtngCommand : BaseEntity
    {
        [DataMember]
        public long GdsIdFKy { get; set; }

        [ForeignKey("GdsIdFKy")]
        public virtual GDS Gds { get; set; }

        [DataMember]
        public long FileFinishingActionIdFky { get; set; }

        [ForeignKey("FileFinishingActionIdFky")]
        public virtual FileFinishingAction FileFinishingAction { get; set; }

        [DataMember]
        public long ProductIdFky { get; set; }

        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }

        /// <summary>
        /// Length is a plain int, so an unset value is stored as 0.
        /// </summary>
        [DataMember]
        public int Length { get; set; }

        [DataMember]
        [MaxLength(200)]
        public string Command { get; set; }
    }
}
