/*
 * Holds a location code with its name, city, state, coordinates, an airport flag and the country
 * it belongs to, and lists the zones it is part of.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class Iatas:BaseEntity
    {
        /// <summary>
        /// Zones starts as an empty set, so it can be filled without a null check.
        /// </summary>
        public Iatas()
        {
            Zones = new HashSet<Zones>();
        }
        #region Properties
        /// <summary>
        /// Every string here allows empty but not null. IataCode is capped at 5 characters, city
        /// and state codes at 4, and names at 100, so a six-character IataCode fails validation.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(5)]
        public string IataCode { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(100)]
        public string Name { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string CityCode { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(100)]
        public string CityName { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string StateCode { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(100)]
        public string StateName { get; set; }

        /// <summary>
        /// Stored as doubles with no range attribute, so this class does not reject values outside
        /// -90..90 or -180..180.
        /// </summary>
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public bool IsAirport { get; set; }
        /// <summary>
        /// Non-nullable, so each location must reference a country through the Country navigation
        /// below.
        /// </summary>
        [DataMember]
        public long Country_Id { get; set; }

        #endregion
        #region Navigation Properties
        [ForeignKey("Country_Id")]
        public virtual Countries Country { get; set; }
        public virtual ICollection<Zones> Zones { get; set; }

        #endregion
    }
}
