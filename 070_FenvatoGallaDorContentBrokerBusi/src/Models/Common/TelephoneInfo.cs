/*
 * Telephone details with display names and maximum lengths declared through DataAnnotations
 * attributes, plus a check for whether any part of the number is filled in. The length limits are
 * metadata and apply only when a validator reads them, not on assignment.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using System.ComponentModel.DataAnnotations;
    using Interfaces.Common;

    public class TelephoneInfo : OperationModel, ITelephoneInfo
    {
        [Display(Name = "Phone Location Type")]
        public string PhoneLocationType { get; set; }

        /// <summary>
        /// Limited to 3 characters when validated through DataAnnotations.
        /// </summary>
        [Display(Name = "Country Access Code")]
        [StringLength(3)]
        public string CountryAccessCode { get; set; }

        [Display(Name = "Area City Code")]
        [StringLength(8)]
        public string AreaCityCode { get; set; }

        [Display(Name = "Phone Number")]
        [StringLength(32)]
        public string PhoneNumber { get; set; }

        [Display(Name = "Extension")]
        [StringLength(5)]
        public string Extension { get; set; }

        /// <summary>
        /// Returns true as soon as any of the five text fields is non-null and non-empty; when all
        /// five are null or empty it returns false.
        /// </summary>
        public bool HasValues()
        {
            return !string.IsNullOrEmpty(PhoneLocationType)
                || !string.IsNullOrEmpty(CountryAccessCode)
                || !string.IsNullOrEmpty(AreaCityCode)
                || !string.IsNullOrEmpty(PhoneNumber)
                || !string.IsNullOrEmpty(Extension);
        }
    }
}
