/*
 * Adds a marking Code of up to 200 characters, with a Description of up to 100, to a FileFinishing
 * setup for a GDS. The GDS is referenced by MarkingGdsId.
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
    public class FileFinishingMarking : BaseEntityAggregate
    {
        [DataMember]
        public long FileFinishingIdFky { get; set; }

        [ForeignKey("FileFinishingIdFky")]
        public virtual FileFinishing FileFinishing { get; set; }

        /// <summary>
        /// FileFinishing has no collection for these rows, so they are found only through queries
        /// on FileFinishingIdFky.
        /// </summary>
        [DataMember]
        public long MarkingGdsId { get; set; }

        [ForeignKey("MarkingGdsId")]
        public virtual GDS MarkingGds { get; set; }

        [DataMember]
        [MaxLength(200)]
        public string Code { get; set; }

        [DataMember]
        [MaxLength(100)]
        public string Description { get; set; }
    }
}
