/*
 * Entity Framework entity for one traveller in a group sub-enquiry, holding name, contact,
 * address, travel document, birth place, visa, dietary and room details, along with completion and
 * email-sent flags and their timestamps. Country and city fields come as pairs of an id and a
 * navigation property, and some cities also keep a typed name next to the id. Validation
 * attributes limit the text a form can submit, and the InverseProperty attributes tell Entity
 * Framework which collection on GbCountry or GbCity each reference belongs to.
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
    public class GbTraveller : BaseEntity
    {
        public GbTraveller()
        {
            // Starts empty so special services can be added to a new traveller before it is saved.
            SpecialServices = new HashSet<GbSpecialService>();
        }

        /// <summary>
        /// RegularExpressionAttribute must match the whole value, so only letters and spaces pass:
        /// "abc def" is valid and "abc-def" fails, while null or empty passes. StringLength 35 and
        /// MaxLength 50 are both checked, so 35 characters is the real input limit.
        /// </summary>
        [DataMember]
        [RegularExpression("[A-Za-z ]+", ErrorMessage = "First name is not valid")]
        [StringLength(35)]
        [MaxLength(50)]
        public string FirstName { get; set; }

        [DataMember]
        [RegularExpression("[A-Za-z ]+", ErrorMessage = "Last name is not valid")]
        [StringLength(35)]
        [MaxLength(50)]
        public string LastName { get; set; }

        [DataMember]
        [MaxLength(10)]
        public string TitleName { get; set; }

        [DataMember]
        [MaxLength(20)]
        public string Type { get; set; }

        [DataMember]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}")]
        [DataType(DataType.Date)]
        public DateTime? ChildBirthDate { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string FrequentFlyerNumber { get; set; }

        [DataMember]
        [RegularExpression("[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\\.[A-Za-z]{2,4}", ErrorMessage = "Email is not valid")]
        [MaxLength(50)]
        public string Email { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string CostCenter { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string EmployerName { get; set; }

        [DataMember]
        public long? SsrCode_Id { get; set; }

        [DataMember]
        public long? SubGroupEnquiry_Id { get; set; }

        [DataMember]
        [UIHint("CountryEditor")]
        public long? AddressCountry_Id { get; set; }

        /// <summary>
        /// Allows letters, digits and spaces only, up to the 35 characters set by StringLength.
        /// </summary>
        [DataMember]
        [StringLength(35)]
        [RegularExpression("[A-Za-z0-9 ]+", ErrorMessage = "Address Line 2 is not valid")]
        [MaxLength(50)]
        public string State { get; set; }

        [DataMember]
        [UIHint("CityEditor")]
        public long? City_Id { get; set; }

        [DataMember]
        [MaxLength(30)]
        [UIHint("CityEditor")]
        public string CityName { get; set; }

        /// <summary>
        /// Allows letters and digits only, so "AB12" passes and a value with a space or hyphen such
        /// as "1234-56" fails; StringLength keeps it to 17 characters.
        /// </summary>
        [DataMember]
        [StringLength(17)]
        [RegularExpression("[A-Za-z0-9]+", ErrorMessage = "Zip code is not valid")]
        [MaxLength(30)]
        public string ZipCode { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string Street { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string DocNumber { get; set; }

        [DataMember]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}")]
        [DataType(DataType.Date)]
        public DateTime? DocIssueDate { get; set; }

        [DataMember]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}")]
        [DataType(DataType.Date)]
        public DateTime? DocExpiryDate { get; set; }

        [DataMember]
        [UIHint("CountryEditor")]
        public long? DocIssueCountry_Id { get; set; }

        [DataMember]
        [UIHint("CountryEditor")]
        public long? DocNationalityCountry_Id { get; set; }

        [DataMember]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}")]
        [DataType(DataType.Date)]
        public DateTime? DocBirthDate { get; set; }

        [DataMember]
        [UIHint("CityEditor")]
        public long? BirthPlaceCity_Id { get; set; }

        [DataMember]
        [MaxLength(30)]
        [UIHint("CityEditor")]
        public string BirthPlaceCityName { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string BirthPlaceCityFreeText { get; set; }

        [DataMember]
        [UIHint("CountryEditor")]
        public long? BirthPlaceCountry_Id { get; set; }

        /// <summary>
        /// Allows letters and digits only, with at most nine characters under StringLength.
        /// </summary>
        [DataMember]
        [RegularExpression("[A-Za-z0-9]+", ErrorMessage = "Visa number is not valid")]
        [StringLength(9)]
        [MaxLength(30)]
        public string VisaNumber { get; set; }

        [DataMember]
        [UIHint("CityEditor")]
        public long? VisaIssueCity_Id { get; set; }

        [DataMember]
        [MaxLength(30)]
        [UIHint("CityEditor")]
        public string VisaIssueCityName { get; set; }

        [DataMember]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}")]
        [DataType(DataType.Date)]
        public DateTime? VisaIssueDate { get; set; }

        [DataMember]
        [UIHint("CountryEditor")]
        public long? VisaValidCountry_Id { get; set; }

        [DataMember]
        [MaxLength(300)]
        public string DietaryInfo { get; set; }

        [DataMember]
        [MaxLength(300)]
        public string MusicalInstruments { get; set; }

        [DataMember]
        public long? HotelRoomConfiguration_Id { get; set; }

        /// <summary>
        /// The range 0 to 1000 is inclusive, and null skips the check, so a traveller without a
        /// room number is valid.
        /// </summary>
        [DataMember]
        [Range(0, 1000, ErrorMessage = "Room number must be between 0 and 1000")]
        [UIHint("NumericEditor")]
        public int? HotelRoomNumber { get; set; }

        [DataMember]
        public DateTime? AddedToPnrDate { get; set; }

        /// <summary>
        /// InformationCompleted and EmailSent are kept apart from their On timestamps, and nothing
        /// in this model sets one when the other changes.
        /// </summary>
        [DataMember]
        public bool InformationCompleted { get; set; }

        [DataMember]
        public DateTime? InformationCompletedOn { get; set; }

        [DataMember]
        public bool EmailSent { get; set; }

        [DataMember]
        public DateTime? EmailSentOn { get; set; }

        [DataMember]
        [ForeignKey("SsrCode_Id")]
        public virtual GbSsrCode SsrCode { get; set; }
        
        /// <summary>
        /// This is not a data member, so DataContract serialization leaves out the link back to the
        /// sub-enquiry while the sub-enquiry's Travellers list is included; the same holds for
        /// HotelRoomConfiguration below.
        /// </summary>
        [ForeignKey("SubGroupEnquiry_Id")]
        public virtual GbSubGroupEnquiry SubGroupEnquiry { get; set; }

        /// <summary>
        /// Five references point to GbCountry and three to GbCity, so each one names the collection
        /// on the other side that it pairs with. Renaming one requires a collection of that name to
        /// exist on GbCountry or GbCity.
        /// </summary>
        [DataMember]
        [ForeignKey("AddressCountry_Id")]
        [InverseProperty("AddressCountryTravellers")]
        public virtual GbCountry AddressCountry { get; set; }

        [DataMember]
        [ForeignKey("City_Id")]
        [InverseProperty("CityTravellers")]
        public virtual GbCity City { get; set; }

        [DataMember]
        [ForeignKey("DocIssueCountry_Id")]
        [InverseProperty("DocIssueCountryTravellers")]
        public virtual GbCountry DocIssueCountry { get; set; }

        [DataMember]
        [ForeignKey("DocNationalityCountry_Id")]
        [InverseProperty("DocNationalityCountryTravellers")]
        public virtual GbCountry DocNationalityCountry { get; set; }

        [DataMember]
        [ForeignKey("BirthPlaceCity_Id")]
        [InverseProperty("BirthPlaceCityTravellers")]
        public virtual GbCity BirthPlaceCity { get; set; }

        [DataMember]
        [ForeignKey("BirthPlaceCountry_Id")]
        [InverseProperty("BirthPlaceCountryTravellers")]
        public virtual GbCountry BirthPlaceCountry { get; set; }

        [DataMember]
        [ForeignKey("VisaIssueCity_Id")]
        [InverseProperty("VisaIssueCityTravellers")]
        public virtual GbCity VisaIssueCity { get; set; }

        [DataMember]
        [ForeignKey("VisaValidCountry_Id")]
        [InverseProperty("VisaValidCountryTravellers")]
        public virtual GbCountry VisaValidCountry { get; set; }
        
        [ForeignKey("HotelRoomConfiguration_Id")]
        public virtual GbHotelRoomConfiguration HotelRoomConfiguration { get; set; }

        [DataMember]
        public virtual ICollection<GbSpecialService> SpecialServices { get; set; }
    }
}
