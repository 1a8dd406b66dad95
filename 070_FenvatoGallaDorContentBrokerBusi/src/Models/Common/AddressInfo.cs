using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System.ComponentModel.DataAnnotations;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    /// StringLength limits apply only when the model is validated, not when a property is assigned,
    /// so longer values are stored as given.
    /// </summary>
    public class AddressInfo : OperationModel, IAddressInfo
    {
        /// <summary>
        /// Gets or sets the postal box number.
        /// </summary>
        /// <value>The postal box number.</value>
        [Display(Name = "Post Office Box number")]
        [StringLength(16)]
        public string PO_Box { get; set; }

        /// <summary>
        /// Gets or sets the address line.
        /// </summary>
        /// <value>The address line.</value>
        [Display(Name = "Street number")]
        [StringLength(255)]
        public string AddressLine { get; set; }

        /// <summary>
        /// Gets or sets the name of the city.
        /// </summary>
        /// <value>The name of the city.</value>
        [Display(Name = "City")]
        [StringLength(64)]
        public string CityName { get; set; }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        /// <value>The postal code.</value>
        [Display(Name = "Post Office Code")]
        [StringLength(16)]
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the state code.
        /// </summary>
        /// <value>The state code.</value>
        [Display(Name = "State")]
        [StringLength(8)]
        public string StateCode { get; set; }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        [Display(Name = "Country")]
        [StringLength(8)]
        public string CountryCode { get; set; }

        /// <summary>
        /// PO_Box is not checked, so an address holding only a box number reports no values. Empty
        /// strings count as absent, the same as null.
        /// </summary>
        public bool HasValues()
        {
            return !string.IsNullOrEmpty(AddressLine) ||
                   !string.IsNullOrEmpty(CityName) ||
                   !string.IsNullOrEmpty(PostalCode) ||
                   !string.IsNullOrEmpty(StateCode) ||
                   !string.IsNullOrEmpty(CountryCode);
        }
    }
}
