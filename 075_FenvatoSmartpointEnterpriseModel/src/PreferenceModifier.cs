using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Modifier of a ticket preference
    /// </summary>
    [Serializable]
    [DataContract]
    public class PreferenceModifier : BaseEntityAggregate
    {
        /// <summary>
        /// Modifier Name
        /// </summary>
        [DataMember(Name = "ModifierName")]
        [MaxLength(500)]
        [Index("IX_ModifierPerNamePerTicketPreference", 1, IsUnique = true)]
        public string ModifierName { get; set; }

        /// <summary>
        /// Modifier Value
        /// </summary>
        [DataMember(Name = "ModifierValue")]
        [MaxLength(500)]
        public string ModifierValue { get; set; }

        /// <summary>
        /// Ticket Preference ID
        /// </summary>
        [DataMember(Name = "TicketPreferenceIdFky")]
        [Index("IX_ModifierPerNamePerTicketPreference", 2, IsUnique = true)]
        public long TicketPreferenceIdFky { get; set; }

        /// <summary>
        /// Ticket Preference navigational property
        /// </summary>
        [ForeignKey("TicketPreferenceIdFky")]
        public virtual TicketPreference TicketPreference { get; set; }
    }
}
