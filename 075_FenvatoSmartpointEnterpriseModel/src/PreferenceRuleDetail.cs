/*
 * Stores one typed key/value entry of a PreferenceRule. Type holds an eDetailType value as an int,
 * and the rule's list properties filter on it, so a single collection carries account codes,
 * carriers, tax exemptions and rate entries. The non-nullable PreferenceRuleIdFky requires a
 * parent rule.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using Fenvato.Smartpoint.Enterprise.Model.Core;
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations.Schema;

    [DataContract]
    [Serializable]
    public class PreferenceRuleDetail : BaseEntityAggregate
    {
        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public long PreferenceRuleIdFky { get; set; }

        [ForeignKey("PreferenceRuleIdFky")]
        public virtual PreferenceRule PreferenceRule { get; set; }
    }
}
