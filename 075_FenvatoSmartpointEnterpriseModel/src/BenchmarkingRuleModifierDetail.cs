/*
 * Stores one detail row of a BenchmarkingRuleModifier: a name and up to three free-text values of
 * at most 500 characters each.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;


namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class BenchmarkingRuleModifierDetail : BaseEntityAggregate
    {
        [MaxLength(500)]
        [DataMember]
        public string Name { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string Value1 { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string Value2 { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string Value3 { get; set; }

        /// <summary>
        /// Non-nullable, so every detail must point to a modifier; left unset it stays 0.
        /// </summary>
        [DataMember]
        public long BenchmarkingRuleModifierIdFky { get; set; }

        [ForeignKey("BenchmarkingRuleModifierIdFky")]
        public virtual BenchmarkingRuleModifier BenchmarkingRuleModifier { get; set; }
    }
}
