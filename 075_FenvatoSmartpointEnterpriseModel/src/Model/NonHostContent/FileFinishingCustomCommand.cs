/*
 * Stores one free-text command of up to 200 characters for a FileFinishing setup, with its action
 * and a GDS of its own. FileFinishing lists these rows in CustomCommandCollection.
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
    public class FileFinishingCustomCommand : BaseEntityAggregate
    {
        [DataMember]
        public long FileFinishingIdFky { get; set; }

        [ForeignKey("FileFinishingIdFky")]
        public virtual FileFinishing FileFinishing { get; set; }

        [DataMember]
        public long FileFinishingActionIdFky { get; set; }

        [ForeignKey("FileFinishingActionIdFky")]
        public virtual FileFinishingAction FileFinishingAction { get; set; }

        [DataMember]
        [MaxLength(200)]
        public string Command { get; set; }

        /// <summary>
        /// This GDS key is separate from FileFinishing.GdsIdFKy, and nothing in the model requires
        /// the two to match.
        /// </summary>
        [DataMember]
        public long GdsIdFKy { get; set; }

        [ForeignKey("GdsIdFKy")]
        public virtual GDS Gds { get; set; }
    }
}
