/*
 * Describes one kind of hotel room within a sub-group enquiry: bed and bunk counts, wheelchair
 * access, floor and a count. It links to a GbSubGroupEnquiry through an optional key. Its
 * collections hold travellers and the GbHotelRoomNumber rows that point back to it.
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
    public class GbHotelRoomConfiguration : BaseEntity
    {
        /// <summary>
        /// Both collections start as empty HashSets, so they are never null on a new instance.
        /// </summary>
        public GbHotelRoomConfiguration()
        {
            Travellers = new HashSet<GbTraveller>();
            HotelRoomNumbers = new HashSet<GbHotelRoomNumber>();
        }

        /// <summary>
        /// Range checks skip null, so an unset count passes; a set value must lie from 0 to 100
        /// inclusive.
        /// </summary>
        [DataMember]
        [Range(0, 100, ErrorMessage = "Single beds number must be between 0 and 100")]
        public int? SingleBedNum { get; set; }

        [DataMember]
        [Range(0, 100, ErrorMessage = "Double beds number must be between 0 and 100")]
        public int? DoubleBedNum { get; set; }

        [DataMember]
        [Range(0, 100, ErrorMessage = "Two person bunks number must be between 0 and 100")]
        public int? TwoPersonBunkNum { get; set; }

        [DataMember]
        [Range(0, 100, ErrorMessage = "Three person bunks number must be between 0 and 100")]
        public int? ThreePersonBunkNum { get; set; }

        [DataMember]
        public bool? WheelchairAccess { get; set; }

        [DataMember]
        [Range(0, 100, ErrorMessage = "Floor number must be between 0 and 100")]
        public int? Floor { get; set; }

        /// <summary>
        /// Count allows up to 1000, ten times the other limits: 1000 passes and 1001 fails.
        /// </summary>
        [DataMember]
        [Range(0, 1000, ErrorMessage = "Number of this type must be between 0 and 1000")]
        public int? Count { get; set; }

        [DataMember]
        public long? SubGroupEnquiry_Id { get; set; }

        [ForeignKey("SubGroupEnquiry_Id")]
        public virtual GbSubGroupEnquiry SubGroupEnquiry { get; set; }

        public virtual ICollection<GbTraveller> Travellers { get; set; }

        public virtual ICollection<GbHotelRoomNumber> HotelRoomNumbers { get; set; }
    }
}
