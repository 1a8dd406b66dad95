/*
 * Enables or disables an entry for a Pcc of up to 4 characters under one GDS, and the non-nullable
 * GdsIdFKy makes that GDS required.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Fenvato.Smartpoint.Enterprise.Model.Core;

    [DataContract]
    [Serializable]
    public class GlobalValuesActivation : BaseEntityAggregate
    {
        [DataMember]
        [MaxLength(4)]
        public string Pcc { get; set; }

        [DataMember]
        public long GdsIdFKy { get; set; }

        /// <summary>
        /// Only the id carries DataMember, so this navigation is left out when the contract is
        /// serialized.
        /// </summary>
        [ForeignKey("GdsIdFKy")]
        public virtual GDS Gds { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }
    }
}
