/*
 * Holds one DOCA address for data binding. Every setter stores its value and then raises
 * OnPropertyChanged, inherited from BaseSSRModel, with the property's own name.
 */
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    /// <summary>
    /// An address of the passenger (SSR DOCA): the destination address or the home (residence)
    /// address, and the infant indicator (I).
    /// </summary>
    public class DocaAddressModel : BaseSSRModel
    {
        private Country country;
        /// <summary>
        /// The string fields start empty and their setters turn null into empty, so the string
        /// properties never return null. Country has no such default and keeps its type's default
        /// until it is set.
        /// </summary>
        private string addressDetail = string.Empty;
        private string city = string.Empty;
        private string stateOrProvince = string.Empty;
        private string zipCode = string.Empty;
        private string infant = string.Empty;

        public Country Country
        {
            get { return country; }
            // The name raised must match the property name exactly, or bound views will not
            // refresh.
            set { country = value; OnPropertyChanged("Country"); }
        }

        public string AddressDetail
        {
            get { return addressDetail; }
            set { addressDetail = value ?? string.Empty; OnPropertyChanged("AddressDetail"); }
        }

        public string City
        {
            get { return city; }
            set { city = value ?? string.Empty; OnPropertyChanged("City"); }
        }

        public string StateOrProvince
        {
            get { return stateOrProvince; }
            set { stateOrProvince = value ?? string.Empty; OnPropertyChanged("StateOrProvince"); }
        }

        public string ZipCode
        {
            get { return zipCode; }
            set { zipCode = value ?? string.Empty; OnPropertyChanged("ZipCode"); }
        }

        public string Infant
        {
            get { return infant; }
            set { infant = value ?? string.Empty; OnPropertyChanged("Infant"); }
        }
    }
}
