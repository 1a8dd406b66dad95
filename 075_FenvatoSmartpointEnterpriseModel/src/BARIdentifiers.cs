/*
 * Names one identifier of up to 50 characters that belongs to a BookingAssistantConfiguration. The
 * non-nullable BookingAssistantConfigurationIdFky makes that link required.
 */
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fenvato.Smartpoint.Enterprise.Model.NonHostContent;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class BARIdentifiers : BaseEntity
    {
        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(50)]
        public string Name { get; set; }

        [DataMember]
        public long BookingAssistantConfigurationIdFky { get; set; }	

        /// <summary>
        /// This navigation is not virtual, so EF will not lazy-load it. It is filled only when
        /// included in a query or when the entity is already tracked.
        /// </summary>
        [ForeignKey("BookingAssistantConfigurationIdFky")]
        public BookingAssistantConfiguration BookingAssistantConfig { get; set; }     
    }
}
