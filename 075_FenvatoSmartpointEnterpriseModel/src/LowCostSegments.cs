/*
 * Stores one flight segment of a low-cost booking, with dates and times kept as strings and a
 * required link to its LowCostBookings row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]

    public class LowCostSegments : BaseEntity
    {
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string AirVendor { get; set; }
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string StartDate { get; set; }
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string StartPoint { get; set; }
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string EndPoint { get; set; }
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string StartTime { get; set; }
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string EndTime { get; set; }
        /// <summary>
        /// Booking class is capped at 5 characters; the other required strings here declare no
        /// length limit.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        [MaxLength(5)]
        public string BookingClass { get; set; }
        /// <summary>
        /// Stored as an int, so only a purely numeric flight number fits, and any leading zeros are
        /// lost.
        /// </summary>
        [DataMember]
        public int FlightNumber { get; set; }
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string EndDate { get; set; }
        [DataMember]
        [MaxLength(200)]
        public string TicketLink { get; set; }
        /// <summary>
        /// Non-nullable, so every segment must belong to a booking; LowCostBookings.LowCostSegments
        /// is the inverse collection.
        /// </summary>
        [DataMember]
        public Int64 LowCostBooking_Id { get; set; }
        [ForeignKey("LowCostBooking_Id")]
        public virtual LowCostBookings LowCostBooking { get; set; }
    }

}
