/*
 * Models zones as a tree through the nullable ParentZone_Id, and links each zone to its Iatas
 * entries, vendor inclusion and preference lists, and rules.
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
    public class Zones : BaseEntity
    {
        /// <summary>
        /// All five collections start as empty sets so that child zones, Iatas entries and vendor
        /// lists can be added before the zone is saved.
        /// </summary>
        public Zones()
        {
            IncludedExcludedVendors = new HashSet<IncludedExcludedVendors>();
            PreferenceVendors = new HashSet<PreferenceVendors>();
            Rules = new HashSet<Rules>();
            ChildZones = new HashSet<Zones>();
            Iatas = new HashSet<Iatas>();
        }
        /// <summary>
        /// Code, Description and Type must be non-null under validation, but empty strings are
        /// accepted.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Code { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Type { get; set; }
        [DataMember] public long? ParentZone_Id { get; set; }
        [ForeignKey("ParentZone_Id")] public virtual Zones ParentZone { get; set; }
        public virtual ICollection<IncludedExcludedVendors> IncludedExcludedVendors { get; set; }
        public virtual ICollection<PreferenceVendors> PreferenceVendors { get; set; }
        public virtual ICollection<Rules> Rules { get; set; }
        public virtual ICollection<Zones> ChildZones { get; set; }
        public virtual ICollection<Iatas> Iatas { get; set; }
    }
}
