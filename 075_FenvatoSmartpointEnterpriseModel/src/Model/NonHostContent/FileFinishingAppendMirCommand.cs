/*
 * Join row that attaches one MasterMirCommand, together with an action, to a FileFinishing setup.
 * Its three long keys point at FileFinishing, MasterMirCommand and FileFinishingAction, and
 * FileFinishing gathers these rows in AppendMirCommandCollection.
 */
using System;

using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class FileFinishingAppendMirCommand : BaseEntityAggregate
    {
        [DataMember]
        public long FileFinishingIdFky { get; set; }

        [ForeignKey("FileFinishingIdFky")]
        public virtual FileFinishing FileFinishing { get; set; }

        [DataMember]
        public long MasterMirCommandIdFky { get; set; }

        /// <summary>
        /// The command text and its Length live on MasterMirCommand, not on this row.
        /// </summary>
        [ForeignKey("MasterMirCommandIdFky")]
        public virtual MasterMirCommand MasterMirCommand { get; set; }

        [DataMember]
        public long FileFinishingActionIdFky { get; set; }

        [ForeignKey("FileFinishingActionIdFky")]
        public virtual FileFinishingAction FileFinishingAction { get; set; }
    }
}
