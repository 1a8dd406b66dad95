/*
 * One field rule within a booking assistant configuration: a field name, a GDS, a type and a
 * value, plus three flags. The parent configuration and the type are required because their key
 * properties are non-nullable.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

namespace Fenvato.Smartpoint.Enterprise.Model.NonHostContent
{
    public class BookingAssistantConfigurationDetail : BaseEntity
    {
        public BookingAssistantConfigurationDetail()
        {
            // New instances default to NotDefined so the required Gds check passes even when Gds is
            // never set.
            Gds = global::Fenvato.Smartpoint.Enterprise.Utilities.Enums.Gds.NotDefined;
        }

        [DataMember()]
        public long BookingAssistantConfigurationIdFky { get; set; }

        [ForeignKey("BookingAssistantConfigurationIdFky")]
        public virtual BookingAssistantConfiguration BookingAssistantConfiguration { get; set; }

        /// <summary>
        /// FieldName must be non-empty and at most 50 characters long.
        /// </summary>
        [DataMember()]
        [Required]
        [MaxLength(50)]
        public string FieldName { get; set; }

        /// <summary>
        /// Required makes validation reject null even though the type is nullable, so a saved row
        /// always carries a GDS value, NotDefined at the least.
        /// </summary>
        [DataMember()]
        [Required()]
        public Gds? Gds { get; set; }

        [DataMember()]
        public long BookingAssistantConfigurationTypeIdFky { get; set; }

        [ForeignKey("BookingAssistantConfigurationTypeIdFky")]
        public virtual BookingAssistantConfigurationType Type { get; set; }

        /// <summary>
        /// AllowEmptyStrings lets an empty Value pass validation while null still fails; an empty
        /// string saves, but a 501-character string does not.
        /// </summary>
        [DataMember()]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(500)]
        public string Value { get; set; }

        [DataMember()]
        public bool IsRegex { get; set; }

        [DataMember()]
        public bool AllowItemOverwrite { get; set; }

        [DataMember()]
        public bool AllowItemDisplay { get; set; }
    }
}
