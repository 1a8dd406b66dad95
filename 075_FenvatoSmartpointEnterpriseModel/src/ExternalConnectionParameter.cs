using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main enitity for external payment gateway parameter
    /// </summary>
    [Serializable]
    [DataContract]
    public class ExternalConnectionParameter : BaseEntityAggregate, IBaseNullableFlow
    {
        #region Members
        /// <summary>
        /// Name of the parameter
        /// </summary>
        [DataMember(Name = "ParameterName")]
        [MaxLength(500)]
        public string ParameterName { get; set; }

        /// <summary>
        /// Static value in the XML node attribute corresponding to the parameter name
        /// </summary>
        [DataMember(Name = "ParameterValue")]
        [MaxLength(500)]
        public string ParameterValue { get; set; }

        /// <summary>
        /// Used to generate XML from table data
        /// </summary>
        [DataMember(Name = "RowOrder")]
        public int? RowOrder { get; set; }

        /// <summary>
        /// Element Type: Request or Response
        /// </summary>
        [DataMember(Name = "ParameterType")]
        [MaxLength(50)]
        public string ParameterType { get; set; }
        #endregion

        /// <summary>
        /// Foreign key to corporate account
        /// </summary>
        [DataMember(Name = "CorporateAccountIdFky")]
        public long? CorporateAccountIdFky { get; set; }

        /// <summary>
        /// Foreign key to external connection
        /// </summary>
        [DataMember(Name = "ExternalConnectionIdFky")]
        public long? ExternalConnectionIdFky { get; set; }

        /// <summary>
        /// External connection forign key navigation property for Entity Framework
        /// </summary>
        [ForeignKey("ExternalConnectionIdFky")]
        public virtual ExternalConnection ExternalConnection { get; set; }

        /// <summary>
        /// Corporate Account forign key navigation property for Entity Framework
        /// </summary>
        [ForeignKey("CorporateAccountIdFky")]
        public virtual CorporateAccount CorporateAccount { get; set; }

        /// <summary>
        /// Child collection for External Connection Paramters. Used for dynamic population of the respective request and response fields.
        /// </summary>
        public virtual ICollection<AutoPopulateSource> AutoPopulateSources { get; set; }
    }
}
