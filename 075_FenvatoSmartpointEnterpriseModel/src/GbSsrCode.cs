/*
 * Describes a code of up to 4 characters, with a name and several one-character attributes, as a
 * contract-serialized entity. Its collections hold the GbSpecialService rows and travellers linked
 * to it, and neither collection is serialized.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbSsrCode : BaseEntity
    {
        /// <summary>
        /// Both collections start as empty HashSets, so a new code can take related items at once.
        /// </summary>
        public GbSsrCode()
        {
            Traveller = new HashSet<GbTraveller>();
            SpecialService = new HashSet<GbSpecialService>();
        }

        [DataMember]
        [MaxLength(4)]
        public string Code { get; set; }

        /// <summary>
        /// MaxLength(1) limits each of these fields to a single character.
        /// </summary>
        [DataMember]
        [MaxLength(1)]
        public string CoreSystem { get; set; }

        [DataMember]
        [MaxLength(1)]
        public string Type { get; set; }

        [DataMember]
        [MaxLength(1)]
        public string TextOption { get; set; }

        [DataMember]
        [MaxLength(1)]
        public string TextStyle { get; set; }

        [DataMember]
        [MaxLength(1)]
        public string DisplayOption { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Name { get; set; }

        public virtual ICollection<GbTraveller> Traveller { get; set; }

        public virtual ICollection<GbSpecialService> SpecialService { get; set; }
    }
}
