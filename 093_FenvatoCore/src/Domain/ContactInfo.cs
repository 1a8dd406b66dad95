using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel's address and phone numbers.
    /// </summary>
    public class ContactInfo
    {
        public string Address { get; set; }
        public string FullAddress { get; set; }
        public string Street { get; set; }
        public string AddressCityName { get; set; }
        public string CityCode { get; set; }
        public string CityName { get; set; }
        public string StateCode { get; set; }
        public string CountryCode { get; set; }
        public List<PhoneInfo> PhoneNumbers { get; set; }
    }
}
