/*
 * Stores one benchmarking rule as a database entity: ordering, activation and command settings, an
 * optional owning CorporateAccount and two child collections. Only the [DataMember] scalars travel
 * through data-contract serialization, so clients see the account key but not the related objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;


namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class BenchmarkingRule : BaseEntityAggregate, IBaseNullableFlow
    {
        [DataMember]
        public int? Sequence { get; set; }

        /// <summary>
        /// Nullable, so a rule can be active, inactive or unset, and readers must treat null apart
        /// from false.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string CommandType { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool? IsEditable { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string TravelDataClassName { get; set; }

        [DataMember]
        public bool IsAutomatic { get; set; }

        [DataMember]
        public Nullable<long> CorporateAccountIdFky { get; set; }

        [ForeignKey("CorporateAccountIdFky")]
        public virtual CorporateAccount CorporateAccount { get; set; }

        /// <summary>
        /// No constructor creates these collections, so on a new instance they stay null until
        /// assigned or loaded.
        /// </summary>
        public virtual ICollection<BenchmarkingRuleModifier> BenchmarkingRuleModifier { get; set; }

        public virtual ICollection<DocumentEntryFormat> DocumentEntryFormat { get; set; }
    }
}
