using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    ///     Platform Connection related static list data
    /// </summary>
    [DataContract]
    [Serializable()]
    public class WsdlConnectionParameter : BaseEntityAggregate
    {
        /// <summary>
        /// Parameter name
        /// </summary>
        [MaxLength(500)]
        [DataMember]
        public string ParameterName { get; set; }

        /// <summary>
        /// Parameter value
        /// </summary>
        [MaxLength(500)]
        [DataMember]
        public string ParameterValue { get; set; }

        /// <summary>
        /// Row order
        /// </summary>
        [DataMember]
        public Int32? RowOrder { get; set; }

        /// <summary>
        /// Parameter Type
        /// </summary>
        [MaxLength(50)]
        [DataMember]
        public string ParameterType { get; set; }

        /// <summary>
        /// Identification of the WsdlConnection Parent row
        /// </summary>
        [DataMember]
        public long? WsdlConnectionIdFky { get; set; }

        /// <summary>
        /// Foreign Key of WsdlConnection
        /// </summary>
        [ForeignKey("WsdlConnectionIdFky")]
        public virtual WsdlConnection WsdlConnection { get; set; }
    }
}
