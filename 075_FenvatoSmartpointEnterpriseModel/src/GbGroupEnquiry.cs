/*
 * Models a group travel enquiry: traveller counts, contact details, a name and password,
 * document-requirement flags, status and dates. Its validation rules live in data annotations, and
 * each range and length is checked per property, not against other properties. Nullable foreign
 * keys link the enquiry to a status, a GbFenvaTo record, a country and a city. Those navigations
 * are serialized with the enquiry, but the sub-group collection is not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbGroupEnquiry : BaseEntityAggregate
    {
        /// <summary>
        /// Starts SubGroupEnquiries empty, so sub-groups can be added to a new enquiry at once.
        /// </summary>
        public GbGroupEnquiry()
        {
            SubGroupEnquiries = new HashSet<GbSubGroupEnquiry>();
        }

        [DataMember]
        [Required(ErrorMessage = "Total number of travellers is required")]
        [UIHint("NumericEditor")]
        public int TotalTravellerNum { get; set; }

        /// <summary>
        /// Range bounds are inclusive: 1 and 200 adults pass, while 0 or 201 fail, so an enquiry
        /// needs at least one adult.
        /// </summary>
        [DataMember]
        [Range(1, 200, ErrorMessage = "Number of adults must be between 1 and 200")]
        [UIHint("NumericEditor")]
        public int TotalAdultNum { get; set; }

        /// <summary>
        /// Children and infants may be zero, and the same upper bound of 200 applies to each count
        /// separately.
        /// </summary>
        [DataMember]
        [Range(0, 200, ErrorMessage = "Number of children must be between 0 and 200")]
        [UIHint("NumericEditor")]
        public int TotalChildNum { get; set; }

        [DataMember]
        [Range(0, 200, ErrorMessage = "Number of infants must be between 0 and 200")]
        [UIHint("NumericEditor")]
        public int TotalInfantNum { get; set; }

        [DataMember]
        [UIHint("FenvaToIdEditor")]
        public long? GroupFenvaToTo_Id { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Name { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string Password { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string ConfirmPassword { get; set; }

        [DataMember]
        [UIHint("CountryEditor")]
        public long? Country_Id { get; set; }

        [DataMember]
        [UIHint("CityEditor")]
        public long? City_Id { get; set; }

        /// <summary>
        /// Free-text city name, with the same 30-character limit as GbCity.Name.
        /// </summary>
        [DataMember]
        [UIHint("CityEditor")]
        [MaxLength(30)]
        public string CityName { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Street { get; set; }

        [DataMember]
        [Required(ErrorMessage = "Phone number is required")]
        [MaxLength(30)]
        public string Phone { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string Phone2 { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string Phone3 { get; set; }

        [DataMember]
        [Required(ErrorMessage = "Email address is required")]
        [DisplayName("Email Address")]
        [RegularExpression("[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\\.[A-Za-z]{2,4}", ErrorMessage = "Email is not valid")]
        [DataType(DataType.EmailAddress)]
        [MaxLength(50)]
        public string Email { get; set; }

        [DataMember, MaxLength(20)]
        public string GroupEnquiryGUID { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string TourNumber { get; set; }

        [DataMember]
        public bool? MandatoryPassport { get; set; }

        [DataMember]
        public bool? ShowPassport { get; set; }

        [DataMember]
        public bool? MandatoryVisa { get; set; }

        [DataMember]
        public bool? FullAPIS { get; set; }

        [DataMember]
        public bool? ShowVisa { get; set; }

        [DataMember]
        public long? Status_Id { get; set; }

        /// <summary>
        /// This date is not nullable, so an enquiry created without setting it holds
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public DateTime? StatusChangeDate { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ExtraInformation { get; set; }

        /// <summary>
        /// Status_Id, GroupFenvaToTo_Id, Country_Id and City_Id are all nullable, so each of these
        /// four links is optional.
        /// </summary>
        [DataMember]
        [ForeignKey("Status_Id")]
        public virtual GbStatus Status { get; set; }

        [DataMember]
        [ForeignKey("GroupFenvaToTo_Id")]
        public virtual GbFenvaTo GroupFenvaToTo { get; set; }

        [DataMember]
        [ForeignKey("Country_Id")]
        public virtual GbCountry Country { get; set; }

        [DataMember]
        [ForeignKey("City_Id")]
        public virtual GbCity City { get; set; }

        public virtual ICollection<GbSubGroupEnquiry> SubGroupEnquiries { get; set; }

    }
}
