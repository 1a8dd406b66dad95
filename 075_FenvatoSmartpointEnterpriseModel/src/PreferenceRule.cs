/*
 * Describes one corporate account's fare preference rule as stored flags and integer settings. The
 * non-nullable CorporateAccountIdFky makes that account required, while the external connection
 * parameter and the session variable links are optional. Entries such as account codes, carriers
 * and tax exemptions live as PreferenceRuleDetail children told apart by Type, and the NotMapped
 * list properties filter that one collection in memory. SmartpanelPreferenceRule and
 * BenchmarkingPreferenceRule extend a rule one-to-one by sharing its Id and stay null when no such
 * row exists.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using Fenvato.Smartpoint.Enterprise.Model.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Runtime.Serialization;
    using PreferenceRuleDetailType = Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules.eDetailType;

    [DataContract]
    [Serializable]
    public class PreferenceRule : BaseEntityAggregate, IBaseFlow
    {
        /// <summary>
        /// The detail collection must be non-null because every list property below calls Where on
        /// it; this constructor guarantees that unless the property is later reassigned to null.
        /// </summary>
        public PreferenceRule()
        {
            PreferenceRuleDetail = new HashSet<PreferenceRuleDetail>();
            DocumentEntryFormat = new HashSet<DocumentEntryFormat>();
        }
        [DataMember]
        public int CommandType { get; set; }

        [DataMember]
        public int CabinType { get; set; }

        [DataMember]
        public bool AgencyPrivateOnly { get; set; }

        [DataMember]
        public bool AirlinePrivateOnly { get; set; }

        [DataMember]
        public bool AccountCodesOnly { get; set; }

        [NotMapped]
        public List<PreferenceRuleDetail> AccountCodesList 
        {
            // Builds a new list on each read, holding the same detail objects: edits to an item
            // reach the rule, but adding to the list does not. Keys sort as strings with the
            // default comparer, so keys "10", "2" and "1" come out as "1", "10", "2".
            get { return PreferenceRuleDetail.Where(d => d.Type == (int)PreferenceRuleDetailType.AccountCodes).OrderBy(d => d.Key).ToList(); }
        }

        [DataMember]
        public bool NoMinimumStay { get; set; }

        [DataMember]
        public bool NoMaximumStay { get; set; }

        [DataMember]
        public bool NoAdvancePurchase { get; set; }

        /// <summary>
        /// The flag and the tolerance are stored independently, and nothing in this class resets
        /// PenaltyTolerance when HasPenaltyTolerance is false. The same holds for HasConnection
        /// with Connection and HasOvernights with Overnights.
        /// </summary>
        [DataMember]
        public bool HasPenaltyTolerance { get; set; }

        [DataMember]
        public int PenaltyTolerance { get; set; }

        [DataMember]
        public int? DiscountType { get; set; }

        [DataMember]
        public int Discount { get; set; }

        [DataMember]
        public bool StopDirect { get; set; }

        [DataMember]
        public bool NonStopDirect { get; set; }

        [DataMember]
        public bool Single { get; set; }

        [DataMember]
        public bool Double { get; set; }

        [DataMember]
        public bool Online { get; set; }

        [DataMember]
        public bool Interline { get; set; }

        [DataMember]
        public int? TimeOfDay { get; set; }

        [DataMember]
        public bool MultiAirport { get; set; }

        [DataMember]
        public bool HasConnection { get; set; }

        [DataMember]
        public int? Connection { get; set; }

        [DataMember]
        public bool HasOvernights { get; set; }

        [DataMember]
        public int? Overnights { get; set; }

        [DataMember]
        public int? CarrierAction { get; set; }

        [NotMapped]
        public List<PreferenceRuleDetail> CarriersList 
        {
            // Works like AccountCodesList, but keeps only details whose Type is the Carriers
            // value, ordered by Key as strings.
            get { return PreferenceRuleDetail.Where(d => d.Type == (int)PreferenceRuleDetailType.Carriers).OrderBy(d => d.Key).ToList(); }
        }

        [DataMember]
        public bool OverrideAccountCodes { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string DefaultAccountCode { get; set; }

        [DataMember]
        public int? TaxExemptType { get; set; }

        [NotMapped]
        public List<PreferenceRuleDetail> TaxExemptList
        {
            // There is no OrderBy here, so items come in the collection's own enumeration order,
            // which for the HashSet created in the constructor is not sorted.
            get { return PreferenceRuleDetail.Where(d => d.Type == (int)PreferenceRuleDetailType.TaxExempt).ToList(); }
        }

        [DataMember]
        public int? TimeWindowPolicy { get; set; }

        [DataMember]
        public long? ExternalConnectionParameterIdFky { get; set; }

        [DataMember]
        public long? CorporateAccountSessionVariableIdFky { get; set; }
        
        /// <summary>
        /// Being non-nullable, this id makes every rule belong to exactly one CorporateAccount,
        /// unlike the two optional ids above.
        /// </summary>
        [DataMember]
        public long CorporateAccountIdFky { get; set; }

        [ForeignKey("CorporateAccountIdFky")]
        public virtual CorporateAccount CorporateAccount { get; set; }

        [ForeignKey("ExternalConnectionParameterIdFky")]
        public virtual ExternalConnectionParameter ExternalConnectionParameter { get; set; }

        [ForeignKey("CorporateAccountSessionVariableIdFky")]
        public virtual CorporateAccountSessionVariable CorporateAccountSessionVariable { get; set; }

        /// <summary>
        /// Neither navigation declares a key on this side; the dependent class marks its own Id as
        /// the foreign key back to this rule.
        /// </summary>
        public virtual SmartpanelPreferenceRule SmartpanelPreferenceRule { get; set; }

        public virtual BenchmarkingPreferenceRule BenchmarkingPreferenceRule { get; set; }

        /// <summary>
        /// All typed entries share this one collection, and the NotMapped lists above are filtered
        /// views of it rather than stored data.
        /// </summary>
        public virtual ICollection<PreferenceRuleDetail> PreferenceRuleDetail { get; set; }

        public virtual ICollection<DocumentEntryFormat> DocumentEntryFormat { get; set; }


    }
}
