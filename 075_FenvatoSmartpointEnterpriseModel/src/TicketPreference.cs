/*
 * Stores one ticket preference under a ticket modifier, optionally narrowed to a carrier, cabin
 * class and fare type, and holds the preference modifiers that apply to it.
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
    public class TicketPreference : BaseEntityAggregate
    {
        public TicketPreference()
        {
            PreferenceModifier = new HashSet<PreferenceModifier>();
        }
        
        /// <summary>
        /// The four Index attributes share one name with orders 1 to 4, which makes them a single
        /// composite unique index. For a given modifier, each combination of carrier, cabin class
        /// and fare type can appear only once.
        /// </summary>
        [DataMember]
        [Index("IX_TicketPreferencePerCarrierPerCabinPerFare",1,IsUnique=true)]
        public long TicketModifierIdFky { get; set; }
        [DataMember]
        [Index("IX_TicketPreferencePerCarrierPerCabinPerFare", 2 , IsUnique=true)]
        public long? CarrierIdFky { get; set; }
        [DataMember]
        [Index("IX_TicketPreferencePerCarrierPerCabinPerFare", 3 , IsUnique=true)]
        public  int? CabinClass { get; set; }
        [DataMember]
        [Index("IX_TicketPreferencePerCarrierPerCabinPerFare", 4 , IsUnique=true)]
        public  int? FareType { get; set; }

        [ForeignKey("TicketModifierIdFky")]
        public virtual TicketModifier TicketModifier { get; set; }

        [ForeignKey("CarrierIdFky")]
        public virtual Carrier Carrier { get; set; }
        public virtual ICollection<PreferenceModifier> PreferenceModifier { get; set; }
        
    }
}
