/*
 * Stores one room number, up to 10 characters of text, for a GbHotelRoomConfiguration. The
 * nullable key makes that link optional. Only the key and the number are serialized, not the
 * navigation.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbHotelRoomNumber : BaseEntity
    {
        [DataMember]
        public long? HotelRoomConfiguration_Id { get; set; }

        [DataMember]
        [MaxLength(10)]
        public string RoomNumber { get; set; }

        [ForeignKey("HotelRoomConfiguration_Id")]
        public virtual GbHotelRoomConfiguration HotelRoomConfiguration { get; set; }
    }
}
