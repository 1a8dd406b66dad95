/*
 * Holds a labelled modifier under a BenchmarkingRule, with a collection of detail rows beneath it.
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
    public class BenchmarkingRuleModifier : BaseEntityAggregate
    {
        [MaxLength(500)]
        [DataMember]
        public string TDPropertyName { get; set; }

        /// <summary>
        /// Label (column 1) and BenchmarkingRuleIdFky (column 2) share one unique index, so a Label
        /// can appear only once per rule: two modifiers labelled alike under rule 7 fail on insert,
        /// while the same label under rules 7 and 8 is accepted.
        /// </summary>
        [Index("IX_LabelPerBenchmarkingRule", 1, IsUnique = true)]
        [MaxLength(500)]
        [DataMember]
        public string Label { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        [Index("IX_LabelPerBenchmarkingRule", 2, IsUnique = true)]
        public Nullable<long> BenchmarkingRuleIdFky { get; set; }

        [ForeignKey("BenchmarkingRuleIdFky")]
        public virtual BenchmarkingRule BenchmarkingRule { get; set; }

        public virtual ICollection<BenchmarkingRuleModifierDetail> BenchmarkingRuleModifierDetail { get; set; }
    }
}
