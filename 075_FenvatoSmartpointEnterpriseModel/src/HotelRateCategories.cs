/*
 * Entity Framework entity for a hotel rate category, identified by a one-character Code1 and a
 * three-character Code2, with an optional name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class HotelRateCategories : BaseEntity
    {
        /// <summary>
        /// Code1 and Code2 form one unique index in that column order: ("X","ABC") and ("X","ABD")
        /// can both exist, but the database rejects a second ("X","ABC").
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(1)]
        [Index("IX_LabelPerHotelRateCategories", 1, IsUnique = true)]
        public string Code1 { get; set; }

        [DataMember]
        [Required]
        [MaxLength(3)]
        [Index("IX_LabelPerHotelRateCategories", 2, IsUnique = true)]
        public string Code2 { get; set; }

        [DataMember]
        [MaxLength(200)]
        public string Name { get; set; }
    }
}
