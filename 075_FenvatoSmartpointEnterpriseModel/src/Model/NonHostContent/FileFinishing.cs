/*
 * Describes one file-finishing setup for a GDS and a product: the PccValue, MarkingId, Identifier
 * kind and Keyword it matches on, and flags that turn the Mir, Vtng and CommitPnr steps on or off.
 * FileFinishingCustomCommand, FileFinishingAppendMirCommand and FileFinishingAppendVtngCommand
 * rows each point back here through FileFinishingIdFky. The three collections are the inverse side
 * of those keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class FileFinishing : BaseEntityAggregate
    {
        public FileFinishing()
        {
            // All three sets start empty, so a new FileFinishing can collect child commands before
            // it is saved.
            CustomCommandCollection = new HashSet<FileFinishingCustomCommand>();
            AppendMirCommandCollection = new HashSet<FileFinishingAppendMirCommand>();
            AppendVtngCommandCollection = new HashSet<FileFinishingAppendVtngCommand>();
        }

        [DataMember]
        public string PccValue { get; set; }

        [DataMember]
        public string MarkingId { get; set; }

        [DataMember]
        public FileFinishingIdentifierType Identifier { get; set; }

        [DataMember]
        public long GdsIdFKy { get; set; }

        [ForeignKey("GdsIdFKy")]
        public virtual GDS Gds { get; set; }

        /// <summary>
        /// [MaxLength] caps this at 50 characters, both for the column size and for validation.
        /// </summary>
        [DataMember]
        [MaxLength(50)]
        public string Keyword { get; set; }

        /// <summary>
        /// These flags are stored apart from the command sets, so MirEnabled can be false while
        /// AppendMirCommandCollection still holds rows.
        /// </summary>
        [DataMember]
        public bool MirEnabled { get; set; }

        [DataMember]
        public bool VtngEnabled { get; set; }

        [DataMember]
        public bool CommitPnrEnabled { get; set; }

        [DataMember]
        public long ProductIdFky { get; set; }

        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }

        public virtual ICollection<FileFinishingCustomCommand> CustomCommandCollection { get; set; }
        public virtual ICollection<FileFinishingAppendMirCommand> AppendMirCommandCollection { get; set; }
        public virtual ICollection<FileFinishingAppendVtngCommand> AppendVtngCommandCollection { get; set; }
    }
}
