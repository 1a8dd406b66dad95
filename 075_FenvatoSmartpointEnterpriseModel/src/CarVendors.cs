/*
 * Lists car vendors by a required code of at most 3 characters, kept unique by the index
 * IX_LabelPerCarVendors, along with a name and a short name. SmartpanelPreferenceRule points here
 * through SupplierTypeIdFky.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class CarVendors : BaseEntity
    {
        [DataMember]
        [Required]
        [MaxLength(3)]
        [Index("IX_LabelPerCarVendors", 1, IsUnique = true)]
        public string Code { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Name { get; set; }

        [DataMember]
        [MaxLength(25)]
        public string ShortName { get; set; }
    }
}
