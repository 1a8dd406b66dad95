using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Represents the Pseudo City Model
    /// </summary>
    [DataContract]
    [Serializable()]
    public class PseudoCity : BaseEntityAggregate
    {
        /// <summary>
        /// Identification of the Active Pcc
        /// </summary>
        [DataMember]
        public long? ActivePccIdFky { get; set; }

        /// <summary>
        /// Identification of the PseudoCityCodes
        /// </summary>
        [DataMember]
        public long PseudoCityCodeIdFky { get; set; }

        /// <summary>
        /// Foreign key Active Pcc ID
        /// </summary>
        [ForeignKey("ActivePccIdFky")]
        public virtual PseudoCity ActivePcc { get; set; }

        /// <summary>
        /// Foreign key PseudoCityCodes ID
        /// </summary>
        [ForeignKey("PseudoCityCodeIdFky")]
        public virtual PseudoCityCodes PseudoCityCode { get; set; }
    }
}
