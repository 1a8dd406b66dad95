/*
 * Adds benchmarking settings to one PreferenceRule through a one-to-one link that shares the
 * primary key. Id is both this row's key and the foreign key to the PreferenceRule with the same
 * Id. A row therefore cannot exist without its parent rule, and a rule has at most one of these
 * rows.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Fenvato.Smartpoint.Enterprise.Model.Core;

    [DataContract]
    [Serializable]
    public class BenchmarkingPreferenceRule : BaseEntityAggregate
    {
        [Key]
        [DataMember]
        [ForeignKey("PreferenceRule")]
        public long Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int? PricePoint { get; set; }

        [DataMember]
        public bool Net { get; set; }

        [DataMember]
        public bool Published { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsEditable { get; set; }

        [DataMember]
        public bool IsAutomatic { get; set; }

        [DataMember]
        public bool IsClfsAlternative { get; set; }

        [DataMember]
        public int? ClfsAlternativeId { get; set; }

        /// <summary>
        /// A new instance starts false because that is the bool default. DefaultValue only records
        /// this as metadata and assigns nothing.
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        public bool UsePenaltyModifiersFromRequest { get; set; }

        [ForeignKey("Id")]
        public virtual PreferenceRule PreferenceRule { get; set; }
    }
}
