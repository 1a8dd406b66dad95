/*
 * Fills gaps in one hotel contact record from another, or lets the other record win outright.
 * Merge treats null and empty strings alike as missing, so an empty value never replaces a filled
 * one, even with overwrite. A null other record changes nothing.
 */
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

        /// <summary>
        /// Takes from the other contact each value this one lacks; with overwrite, every value the
        /// other one has replaces this one's.
        /// </summary>
        public void Merge(ContactInfo other, bool overwrite = false)
        {
            if (other == null)
            {
                return;
            }

            // Keeps mine when theirs is null or empty, or when mine is filled and overwrite is
            // off; otherwise takes theirs. For example, mine "A" and theirs "B" give "A", or "B"
            // with overwrite; mine "" and theirs "B" give "B"; mine "A" and theirs "" always give
            // "A".
            string Pick(string mine, string theirs) =>
                string.IsNullOrEmpty(theirs) || (!overwrite && !string.IsNullOrEmpty(mine)) ? mine : theirs;

            Address = Pick(Address, other.Address);
            FullAddress = Pick(FullAddress, other.FullAddress);
            Street = Pick(Street, other.Street);
            AddressCityName = Pick(AddressCityName, other.AddressCityName);
            CityCode = Pick(CityCode, other.CityCode);
            CityName = Pick(CityName, other.CityName);
            StateCode = Pick(StateCode, other.StateCode);
            CountryCode = Pick(CountryCode, other.CountryCode);
            // The phone list follows the same rule, with an empty list counting as missing. The
            // other record's list object is assigned itself rather than copied, so both records
            // then share it.
            if (other.PhoneNumbers?.Count > 0 && (overwrite || !(PhoneNumbers?.Count > 0)))
            {
                PhoneNumbers = other.PhoneNumbers;
            }
        }
    }
}
