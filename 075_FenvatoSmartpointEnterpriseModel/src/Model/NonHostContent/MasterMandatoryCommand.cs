/*
 * Holds one mandatory command text of up to 200 characters for a product, a GDS and an action.
 * Unlike MasterMirCommand and MasterVtngCommand, its GDS navigation is named MandatoryCommandGds
 * and it has no Length.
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
    public class MasterMandatoryCommand : BaseEntity
    {
        [DataMember]
        public long ProductIdFky { get; set; }

        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }

        /// <summary>
        /// The [ForeignKey] string below must match this exact spelling, GdsIdFky.
        /// </summary>
        [DataMember]
        public long GdsIdFky { get; set; }

        [ForeignKey("GdsIdFky")]
        public virtual GDS MandatoryCommandGds { get; set; }

        [DataMember]
        public long FileFinishingActionIdFky { get; set; }

        [ForeignKey("FileFinishingActionIdFky")]
        public virtual FileFinishingAction FileFinishingAction { get; set; }

        [DataMember]
        [MaxLength(200)]
        public string Command { get; set; }
    }
}
