using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    ///     Session Variable Details
    /// </summary>
    [DataContract]
    [Serializable()]
    public class SessionVariableDetail : BaseEntityAggregate
    {
        /// <summary>
        ///     Entity Code
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string Code { get; set; }

        /// <summary>
        ///      Entity Description
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string Description { get; set; }

        /// <summary>
        /// rowOrder
        /// </summary>
        [DataMember]
        public int? RowOrder { get; set; }

        /// <summary>
        /// CorporateAccountSessionVariableIdFky 
        /// </summary>
        [DataMember]
        public long? CorporateAccountSessionVariableIdFky { get; set; }

        /// <summary>
        /// Foreign key Corporate Account Session Variable ID
        /// </summary>
        [ForeignKey("CorporateAccountSessionVariableIdFky")]
        public virtual CorporateAccountSessionVariable CorporateAccountSessionVariable { get; set; }


    }
}
