/*
 * Models a country for group bookings as a stored, contract-serialized entity. The scalar members
 * hold codes, name, currency and postal-code length, and only these carry DataMember. The
 * collections are the reverse sides of references to a country from cities, enquiries, GbFenvaTo
 * records and travellers.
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
    public class GbCountry : BaseEntity
    {
        /// <summary>
        /// Starts each of the eight navigation collections as an empty HashSet, so a new country
        /// can take related items before any are loaded.
        /// </summary>
        public GbCountry()
        {
            GbCities = new HashSet<GbCity>();
            GroupEnquiries = new HashSet<GbGroupEnquiry>();
            FenvaTos = new HashSet<GbFenvaTo>();
            AddressCountryTravellers = new HashSet<GbTraveller>();
            DocIssueCountryTravellers = new HashSet<GbTraveller>();
            DocNationalityCountryTravellers = new HashSet<GbTraveller>();
            BirthPlaceCountryTravellers = new HashSet<GbTraveller>();
            VisaValidCountryTravellers = new HashSet<GbTraveller>();
        }

        /// <summary>
        /// Validation rejects null, empty or whitespace-only values; the 30-character limit matches
        /// GbCity.CountryCode.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(30)]
        public string Code { get; set; }

        [DataMember]
        [UIHint("CountryEditor")]
        [MaxLength(50)]
        public string Name { get; set; }

        [DataMember]
        [MaxLength(5)]
        public string CurrencyCode { get; set; }

        [DataMember]
        [MaxLength(5)]
        public string CountryIATACode { get; set; }

        [DataMember]
        public int? PostalCodeDigits { get; set; }

        public virtual ICollection<GbCity> GbCities { get; set; }

        public virtual ICollection<GbGroupEnquiry> GroupEnquiries { get; set; }

        public virtual ICollection<GbFenvaTo> FenvaTos { get; set; }

        /// <summary>
        /// Five collections share the GbTraveller element type, so EF cannot pair them with
        /// traveller properties by type alone.
        /// </summary>
        public virtual ICollection<GbTraveller> AddressCountryTravellers { get; set; }

        public virtual ICollection<GbTraveller> DocIssueCountryTravellers { get; set; }

        public virtual ICollection<GbTraveller> DocNationalityCountryTravellers { get; set; }

        public virtual ICollection<GbTraveller> BirthPlaceCountryTravellers { get; set; }

        public virtual ICollection<GbTraveller> VisaValidCountryTravellers { get; set; }
    }
}
