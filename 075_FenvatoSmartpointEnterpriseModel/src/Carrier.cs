/*
 * Describes a carrier with a required code and short name, and holds the ticket preferences that
 * point to it through TicketPreference.CarrierIdFky.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class Carrier : BaseEntity
    {
        public Carrier()
        {
            // The set starts empty so that preferences can be added to a new carrier before it is
            // saved.
            TicketPreferences = new HashSet<TicketPreference>();
        }
        [DataMember]
        [Required]
        [MaxLength(03)]
        public string Code { get; set; }
        [DataMember]
        [Required]
        [MaxLength(50)]
        public string ShortName { get; set; }
        [DataMember]
        [MaxLength(50)]
        public string Name { get; set; }
        [DataMember]
        [MaxLength(01)]
        public string Type { get; set; }
        public virtual ICollection<TicketPreference> TicketPreferences { get; set; }
    }
}
