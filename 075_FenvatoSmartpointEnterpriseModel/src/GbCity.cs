/*
 * Models a city for group bookings as a stored entity that can also be serialized with data
 * contracts. Only the scalar members carry DataMember, so a serialized city holds codes, names and
 * coordinates but none of its navigation properties. Country_Id and Country form an optional link
 * to GbCountry. The collections are the reverse sides of references from enquiries, travellers and
 * GbFenvaTo records.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbCity : BaseEntity
    {
        /// <summary>
        /// Starts every navigation collection as an empty HashSet, so callers can add to a new city
        /// without null checks.
        /// </summary>
        public GbCity()
        {
            GroupEnquiries = new HashSet<GbGroupEnquiry>();
            CityTravellers = new HashSet<GbTraveller>();
            BirthPlaceCityTravellers = new HashSet<GbTraveller>();
            VisaIssueCityTravellers = new HashSet<GbTraveller>();
            FenvaTos = new HashSet<GbFenvaTo>();
        }

        /// <summary>
        /// Validation rejects null, empty or whitespace-only codes, and the code may be at most 3
        /// characters.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(3)]
        public string Code { get; set; }

        [DataMember]
        [MaxLength(1)]
        public string synonym { get; set; }

        [DataMember]
        [UIHint("CityEditor")]
        [MaxLength(30)]
        public string Name { get; set; }

        [DataMember]
        public long? Country_Id { get; set; }

        /// <summary>
        /// The 30-character limit here matches the limit on GbCountry.Code.
        /// </summary>
        [DataMember]
        [MaxLength(30)]
        public string CountryCode { get; set; }

        [DataMember]
        [MaxLength(2)]
        public string StateCode { get; set; }

        [DataMember]
        public double? Latitude { get; set; }

        [DataMember]
        public double? Longitude { get; set; }

        [ForeignKey("Country_Id")]
        public virtual GbCountry Country { get; set; }

        public virtual ICollection<GbGroupEnquiry> GroupEnquiries { get; set; }

        public virtual ICollection<GbFenvaTo> FenvaTos { get; set; }

        /// <summary>
        /// Three collections share the GbTraveller element type, so EF cannot pair them with
        /// traveller properties by type alone.
        /// </summary>
        public virtual ICollection<GbTraveller> CityTravellers { get; set; }

        public virtual ICollection<GbTraveller> BirthPlaceCityTravellers { get; set; }

        public virtual ICollection<GbTraveller> VisaIssueCityTravellers { get; set; }
    }
}
