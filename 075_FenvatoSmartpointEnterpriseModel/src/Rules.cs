/*
 * Defines a rule: a description, an enabled flag, an effective period, change audit fields,
 * departure, arrival and booking date ranges, two fare counts and a status. It links to a module,
 * to origin and destination zones, and optionally to action, passenger type and cabin class rows.
 * A rule can point to another rule through OriginRuleId and is related many-to-many with pseudo
 * city codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.SsSfNhc;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class Rules : BaseEntity
    {
        /// <summary>
        /// Both collections start empty so that codes and vendors can be attached to a new rule
        /// before it is saved.
        /// </summary>
        public Rules()
        {
            PseudoCityCodes = new HashSet<PseudoCityCodes>();
            Vendors = new HashSet<Vendors>();
        }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        [DataMember] public bool Enabled { get; set; }
        /// <summary>
        /// Every DateTime in this class is non-nullable, so one that is never set holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember] public DateTime EffectiveOnStart { get; set; }
        [DataMember] public DateTime EffectiveOnEnd { get; set; }
        [DataMember] public DateTime LastChange { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string ChangedBy { get; set; }

        [DataMember] public DateTime DepartureRangeFromCriteria { get; set; }
        [DataMember] public DateTime DepartureRangeToCriteria { get; set; }
        [DataMember] public DateTime ArrivalRangeFromCriteria { get; set; }
        [DataMember] public DateTime ArrivalRangeToCriteria { get; set; }
        [DataMember] public DateTime RequestBookingDateFromCriteria { get; set; }
        [DataMember] public DateTime RequestBookingDateToCriteria { get; set; }
        [DataMember] public int FaresToMarkup { get; set; }
        [DataMember] public int FaresToClient { get; set; }
        /// <summary>
        /// Module_Id, OriginCriteria_Id and DestinationCriteria_Id are non-nullable, so a rule
        /// needs all three rows; the nullable keys between them mark optional links.
        /// </summary>
        [DataMember] public long Module_Id { get; set; }
        [DataMember] public long OriginCriteria_Id { get; set; }
        [DataMember] public long? ActionShoppingBroker_Id { get; set; }
        [DataMember] public long? ActionMarkupMngr_Id { get; set; }
        [DataMember] public long? PtcCriteria_Id { get; set; }
        [DataMember] public long? CabinClassCriteria_Id { get; set; }
        [DataMember] public long DestinationCriteria_Id { get; set; }
        [ForeignKey("ActionMarkupMngr_Id")] public virtual ActionMarkupMngrs ActionMarkupMngr { get; set; }
        [ForeignKey("ActionShoppingBroker_Id")] public virtual ActionShoppingBrokers ActionShoppingBroker { get; set; }
        [ForeignKey("CabinClassCriteria_Id")] public virtual CabinClasses CabinClass { get; set; }
        [ForeignKey("Module_Id")] public virtual Modules Module { get; set; }
        [ForeignKey("PtcCriteria_Id")] public virtual PassengerTypeCodes PassengerTypeCode { get; set; }
        /// <summary>
        /// Origin and destination both target Zones, each through its own key, so the same zone can
        /// be either end of different rules.
        /// </summary>
        [ForeignKey("OriginCriteria_Id")] public virtual Zones OriginCriteria { get; set; }
        [ForeignKey("DestinationCriteria_Id")] public virtual Zones DestinationCriteria { get; set; }
        [DataMember] public DateTime CreationDate { get; set; }
        [DataMember] public eRulesStatus Status { get; set; }
        /// <summary>
        /// OriginRuleId refers back to this same type, and a null value means the rule has no
        /// origin rule.
        /// </summary>
        [DataMember] public long? OriginRuleId { get; set; }

        [ForeignKey("OriginRuleId")] public virtual Rules OriginRule { get; set; }

        public virtual ICollection<PseudoCityCodes> PseudoCityCodes { get; set; }
        public virtual ICollection<Vendors> Vendors { get; set; }
    }
}
