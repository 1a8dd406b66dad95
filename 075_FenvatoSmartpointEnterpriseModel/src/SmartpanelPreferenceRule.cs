/*
 * Extends one PreferenceRule one-to-one with fare, hotel, car and discount settings, keyed by the
 * same Id as the rule. Optional foreign keys point to a CarVendors row and a CarTypes row. Rate
 * access and rate category entries are not kept here: the NotMapped lists read them from the
 * parent rule's PreferenceRuleDetail collection, so the PreferenceRule navigation must be loaded
 * or lazily loadable before they are read.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Runtime.Serialization;
    using Fenvato.Smartpoint.Enterprise.Model.Core;
    using Fenvato.Smartpoint.Enterprise.Utilities.Helpers.Attributes;
    using PreferenceRuleDetailType = Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules.eDetailType;

    [DataContract]
    [Serializable]
    public class SmartpanelPreferenceRule : BaseEntityAggregate
    {
        public SmartpanelPreferenceRule()
        {
        }
        /// <summary>
        /// Id is both this row's primary key and the foreign key to the PreferenceRule with the
        /// same Id, so a row cannot exist without that rule.
        /// </summary>
        [Key]
        [DataMember]
        [ForeignKey("PreferenceRule")]
        public long Id { get; set; }

        [DataMember]
        public int FareType { get; set; }

        [DataMember]
        public string SingleVia { get; set; }

        [DataMember]
        public string DoubleVia { get; set; }

        /// <summary>
        /// This property and the seven bool properties after it carry the GroupBy tag
        /// "ColumnPicker" plus a Description label, so reflection over these attributes can find
        /// the eight of them as one group.
        /// </summary>
        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("MultiAirport From")]
        public bool MultiAirportFrom { get; set; }

        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("MultiAirport To")]
        public bool MultiAirportTo { get; set; }

        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("Time")]
        public bool Time { get; set; }

        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("Cabin")]
        public bool Cabin { get; set; }

        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("Direct")]
        public bool Direct { get; set; }

        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("I/E/O Carriers")]
        public bool Carriers { get; set; }

        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("I/E/S Connection One")]
        public bool ConnectionOne { get; set; }

        [DataMember]
        [GroupBy("ColumnPicker")]
        [Description("I/E/S Connection Two")]
        public bool ConnectionTwo { get; set; }

        [DataMember]
        public bool NoCabinDowngrade { get; set; }

        [DataMember]
        public string ChainCode { get; set; }

        [DataMember]
        public string HotelName { get; set; }

        /// <summary>
        /// Range checks each rating on its own: a null passes, and values such as 0 or 6 fail
        /// validation. Min is never compared with Max in this class.
        /// </summary>
        [DataMember]
        [Range(1, 5)]
        public int? MinNtmRating { get; set; }

        [DataMember]
        [Range(1, 5)]
        public int? MaxNtmRating { get; set; }

        [DataMember]
        [Range(1, 5)]
        public int? MinAaaRating { get; set; }

        [DataMember]
        [Range(1, 5)]
        public int? MaxAaaRating { get; set; }

        [DataMember]
        public string FlyerFrequentNumber { get; set; }

        [NotMapped]
        public List<PreferenceRuleDetail> RateAccessList
        {
            // A new list on each read, filtered by the RateAccess type and ordered by Key as
            // strings. If PreferenceRule is null, this throws NullReferenceException.
            get { return this.PreferenceRule.PreferenceRuleDetail.Where(d => d.Type == (int)PreferenceRuleDetailType.RateAccess).OrderBy(d => d.Key).ToList(); }
        }

        [NotMapped]
        public List<PreferenceRuleDetail> RateCategoriesList
        {
            // Works like RateAccessList, but keeps details whose Type is the RateCategories value.
            get { return this.PreferenceRule.PreferenceRuleDetail.Where(d => d.Type == (int)PreferenceRuleDetailType.RateCategories).OrderBy(d => d.Key).ToList(); }
        }

        /// <summary>
        /// An optional id for the CarVendors row below, exposed through the CarVendor navigation.
        /// </summary>
        [DataMember]
        public long? SupplierTypeIdFky { get; set; }

        [ForeignKey("SupplierTypeIdFky")]
        public virtual CarVendors CarVendor { get; set; }

        [DataMember]
        public long? CarTypeIdFky { get; set; }

        [ForeignKey("CarTypeIdFky")]
        public virtual CarTypes CarType { get; set; }

        [DataMember]
        public string DefaultCorporateDiscount { get; set; }

        [DataMember]
        public string AlternateCorporateDiscount { get; set; }

        /// <summary>
        /// This mirrors the ForeignKey on Id, so both sides name the same shared-key link to the
        /// parent rule.
        /// </summary>
        [ForeignKey("Id")]
        public virtual PreferenceRule PreferenceRule { get; set; }
    }
}
