/*
 * Entity Framework entity for one leg of a group enquiry: traveller counts, a from and a to
 * location, outbound and return dates, class of service and status, plus the travellers and hotel
 * room configurations attached to it. Its validation attributes feed form editors through UIHint
 * and reject out-of-range counts and missing dates. The sub-enquiry belongs to a GbGroupEnquiry
 * through GroupEnquiry_Id, and each GbTraveller points back through SubGroupEnquiry_Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    [DataContract]
    [Serializable]
    public class GbSubGroupEnquiry : BaseEntity
    {
        public GbSubGroupEnquiry()
        {
            // Both collections start empty, so travellers and room configurations can be attached
            // to a new sub-enquiry before it is saved.
            Travellers = new HashSet<GbTraveller>();
            HotelRoomConfigurations = new HashSet<GbHotelRoomConfiguration>();
        }

        [DataMember]
        public long? GroupEnquiry_Id { get; set; }
        
        [DataMember]
        [Required(ErrorMessage = "Number of travellers is required")]
        [UIHint("NumericEditor")]
        public int TravellerNum { get; set; }

        /// <summary>
        /// Range is inclusive, so 1 and 200 adults pass while 0 or 201 fail; the child and infant
        /// counts below allow 0 up to 200.
        /// </summary>
        [DataMember]
        [Range(1, 200, ErrorMessage = "Number of adults must be between 1 and 200")]
        [UIHint("NumericEditor")]
        public int AdultNum { get; set; }

        [DataMember]
        [Range(0, 200, ErrorMessage = "Number of children must be between 0 and 200")]
        [UIHint("NumericEditor")]
        public int ChildNum { get; set; }

        [DataMember]
        [Range(0, 200, ErrorMessage = "Number of infants must be between 0 and 200")]
        [UIHint("NumericEditor")]
        public int InfantNum { get; set; }

        /// <summary>
        /// Range treats null as valid, so this check fires only for a set id below 1, such as 0,
        /// and then shows the required message.
        /// </summary>
        [DataMember]
        [Range(1, long.MaxValue, ErrorMessage = "Departure city/airport is required")]
        [UIHint("FenvaToIdEditor")]
        public long? FenvaToFrom_Id { get; set; }

        [DataMember]
        [Range(1, long.MaxValue, ErrorMessage = "Destination city/airport is required")]
        [UIHint("FenvaToIdEditor")]
        public long? FenvaToTo_Id { get; set; }

        /// <summary>
        /// Required on a nullable date rejects null. DisplayFormat shows the value as a two-digit
        /// day, a two-digit month and a four-digit year, separated by dots.
        /// </summary>
        [DataMember]
        [Required(ErrorMessage = "Departure date is required")]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}")]
        [DataType(DataType.Date)]
        public DateTime? OutboundDate { get; set; }

        [DataMember]
        [Required(ErrorMessage = "Departure date is required")]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}")]
        [DataType(DataType.Date)]
        public DateTime? ReturnDate { get; set; }

        [DataMember]
        [Required(ErrorMessage = "Class of service is required")]
        [UIHint("ClassEditor")]
        [MaxLength(20)]
        public string Class { get; set; }

        [DataMember]
        public long? Status_Id { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public DateTime? StatusChangeDate { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        [DataMember]
        [MaxLength(20)]
        public string SubGroupEnquiryGUID { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ExtraInformation { get; set; }

        [DataMember]
        [ForeignKey("GroupEnquiry_Id")]
        public virtual GbGroupEnquiry GroupEnquiry { get; set; }

        /// <summary>
        /// FenvaToFrom and FenvaToTo both point at GbFenvaTo, so InverseProperty is needed to
        /// pair each with its own collection there; without it Entity Framework cannot tell the two
        /// relationships apart.
        /// </summary>
        [DataMember]
        [ForeignKey("FenvaToFrom_Id")]
        [InverseProperty("PortFromSubGroupEnquiries")]
        public virtual GbFenvaTo FenvaToFrom { get; set; }

        [DataMember]
        [ForeignKey("FenvaToTo_Id")]
        [InverseProperty("PortToSubGroupEnquiries")]
        public virtual GbFenvaTo FenvaToTo { get; set; }

        [DataMember]
        [ForeignKey("Status_Id")]
        public virtual GbStatus Status { get; set; }

        /// <summary>
        /// Travellers is in the data contract but HotelRoomConfigurations is not, so DataContract
        /// serialization carries travellers with the sub-enquiry and leaves room configurations
        /// out.
        /// </summary>
        [DataMember]
        public virtual ICollection<GbTraveller> Travellers { get; set; }

        public virtual ICollection<GbHotelRoomConfiguration> HotelRoomConfigurations { get; set; }
    }
}
