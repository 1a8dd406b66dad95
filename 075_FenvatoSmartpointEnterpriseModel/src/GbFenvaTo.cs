/*
 * Entity Framework entity for a location row that carries a three-character code, a name, country
 * and city data, a phone prefix and coordinates, and serves as the from and to ends of group
 * sub-enquiries. Its optional Country and City references are set through Country_Id and City_Id,
 * and CountryCode and CityCode hold codes next to those keys. Entity Framework fills the three
 * collections from the other side: PortFromSubGroupEnquiries and PortToSubGroupEnquiries pair with
 * FenvaToFrom and FenvaToTo through InverseProperty on GbSubGroupEnquiry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    [DataContract]
    [Serializable]
    public class GbFenvaTo : BaseEntity
    {
        public GbFenvaTo()
        {
            // New instances start with empty sets, so enquiries can be added before the entity is
            // saved or loaded.
            GroupEnquiries = new HashSet<GbGroupEnquiry>();
            PortFromSubGroupEnquiries = new HashSet<GbSubGroupEnquiry>();
            PortToSubGroupEnquiries = new HashSet<GbSubGroupEnquiry>();
        }

        /// <summary>
        /// Required with AllowEmptyStrings false rejects null, empty and whitespace-only codes, and
        /// MaxLength allows at most three characters.
        /// </summary>
        [DataMember]        
        [MaxLength(3)]
        [Required(AllowEmptyStrings = false)]
        public string Code { get; set; }
        
        [DataMember]        
        [MaxLength(50)]
        public string Name { get; set; }
        
        [DataMember]
        public long? Country_Id { get; set; }

        [DataMember]        
        [MaxLength(30)]
        public string CountryCode { get; set; }
        
        [DataMember]        
        [MaxLength(50)]
        public string StateCode { get; set; }
        
        [DataMember]        
        [MaxLength(50)]
        public string MetroCode { get; set; }
        
        [DataMember]
        public long? City_Id { get; set; }

        [DataMember]        
        [MaxLength(3)]
        public string CityCode { get; set; }
        
        [DataMember]        
        [MaxLength(50)]
        public string PhonePrefix { get; set; }
        
        [DataMember]        
        public int? Type { get; set; }
        
        [DataMember]        
        public double? Latitude { get; set; }
        
        [DataMember]        
        public double? Longitude { get; set; }

        [DataMember]
        [ForeignKey("City_Id")]
        public virtual GbCity City { get; set; }

        [DataMember]
        [ForeignKey("Country_Id")]
        public virtual GbCountry Country { get; set; }
        
        public virtual ICollection<GbGroupEnquiry> GroupEnquiries { get; set; }
        
        public virtual ICollection<GbSubGroupEnquiry> PortFromSubGroupEnquiries { get; set; }
        
        public virtual ICollection<GbSubGroupEnquiry> PortToSubGroupEnquiries { get; set; }
    }
}
