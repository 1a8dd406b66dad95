/*
 * Holds booking assistant settings for one area, optionally tied to a BookingDetails row, with
 * flags and two child collections. BookingDetails lists these in BookingAssistantConfigurations,
 * and each BookingAssistantConfigurationDetail points back here through
 * BookingAssistantConfigurationIdFky.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

namespace Fenvato.Smartpoint.Enterprise.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class BookingAssistantConfiguration : BaseEntity
    {
        public BookingAssistantConfiguration()
        {
            // Both collections start empty, so items can be added to a new instance before it is
            // saved or loaded.
            Bars = new HashSet<BARIdentifiers>();
            Details = new HashSet<BookingAssistantConfigurationDetail>();
        }

        /// <summary>
        /// Nullable, so a configuration can exist without BookingDetails; the area key below is not
        /// nullable, so an area is required.
        /// </summary>
        [DataMember()] 
        public long? BookingDetailsIdFky { get; set; }

        [ForeignKey("BookingDetailsIdFky")]
        public virtual BookingDetails BookingDetails { get; set; }   
        
        [DataMember()]
        public long BookingAssistantAreaIdFky { get; set; }

        [ForeignKey("BookingAssistantAreaIdFky")]
        public virtual BookingAssistantArea Area { get; set; }

        [DataMember()]
        public bool ReadCreditCardFromBAR { get; set; }

        [DataMember()]
        public bool AllowOverwrite { get; set; }

        [DataMember()]
        public bool AllowDisplay { get; set; }

        /// <summary>
        /// Neither collection is a data member, so serialized copies omit the bars and details.
        /// </summary>
        public virtual ICollection<BARIdentifiers> Bars { get; set; }

        public virtual ICollection<BookingAssistantConfigurationDetail> Details { get; set; }
    }
}
