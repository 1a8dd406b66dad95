/*
 * Join row that attaches one MasterVtngCommand, together with an action, to a FileFinishing setup.
 * Its three long keys point at FileFinishing, MasterVtngCommand and FileFinishingAction, and
 * FileFinishing gathers these rows in AppendVtngCommandCollection.
 */
using System;

using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class FileFinishingAppendVtngCommand : BaseEntityAggregate
    {
        [DataMember]
        public long FileFinishingIdFky { get; set; }

        [ForeignKey("FileFinishingIdFky")]
        public virtual FileFinishing FileFinishing { get; set; }

        [DataMember]
        public long MasterVtngCommandIdFky { get; set; }

        /// <summary>
        /// The command text and its Length live on MasterVtngCommand, not on this row.
        /// </summary>
        [ForeignKey("MasterVtngCommandIdFky")]
        public virtual MasterVtngCommand MasterVtngCommand { get; set; }

        [DataMember]
        public long FileFinishingActionIdFky { get; set; }

        [ForeignKey("FileFinishingActionIdFky")]
        public virtual FileFinishingAction FileFinishingAction { get; set; }
    }
}
