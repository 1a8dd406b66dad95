using System;
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Address
    /// </summary>
    public sealed class Address : IEquatable<Address>
    {
        /// <summary>
        /// These backing fields add no logic; the properties read and write them directly.
        /// </summary>
        private string _cityAndCountry;
        private string _countryCode;
        private string _optionalLine1;

        /// <summary>
        /// Initializes a new instance of the <see cref="Address" /> class.
        /// </summary>
        public Address()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Address" /> class.
        /// </summary>
        /// <param name="cityAndCountry">The city and country.</param>
        /// <param name="name">The name.</param>
        /// <param name="optionalLine1">Optional line1 of address.</param>
        /// <param name="postalCode">The postal code.</param>
        /// <param name="street">The street.</param>
        /// <param name="addressType">The type of address.</param>
        public Address(string cityAndCountry, string name, string optionalLine1, string postalCode, string street, AddressType? addressType)
        {
            // Country code, key, state, the second and third optional lines and AddressLines are
            // left null by this constructor.
            CityAndCountry = cityAndCountry;
            Name = name;
            OptionalLine1 = optionalLine1;
            PostalCode = postalCode;
            Street = street;
            TypeOfAddress = addressType;
        }

        /// <summary>
        /// Gets or sets and sets the addresses concantenated to a single property.
        /// </summary>
        /// <value>The CityAndCountry as string.</value>
        /// <returns>The CityAndCountry as string</returns>
        public string CityAndCountry
        {
            get { return _cityAndCountry; }
            internal set { _cityAndCountry = value; }
        }

        /// <summary>
        /// Gets the country of the address as an ISO country code 3166.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode
        {
            get { return _countryCode; }
            internal set { _countryCode = value; }
        }

        /// <summary>
        /// Gets the key of the address.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the name of the address.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets an optional line of the address.
        /// </summary>
        /// <value>The line of the address.</value>
        public string OptionalLine1
        {
            get { return _optionalLine1; }
            internal set { _optionalLine1 = value; }
        }

        /// <summary>
        /// Gets an optional line of the address.
        /// </summary>
        /// <value>The line of the address.</value>
        public string OptionalLine2 { get; internal set; }

        /// <summary>
        /// Gets an optional line of the address.
        /// </summary>
        /// <value>The line of the address.</value>
        public string OptionalLine3 { get; internal set; }

        /// <summary>
        /// Gets the postal code of the address.
        /// </summary>
        /// <value>The postal code.</value>
        public string PostalCode { get; internal set; }

        /// <summary>
        /// Gets the state of the address.
        /// </summary>
        /// <value>The state of the address.</value>
        public string State { get; internal set; }

        /// <summary>
        /// Gets the street of the address.
        /// </summary>
        /// <value>The street of the address.</value>
        public string Street { get; internal set; }

        /// <summary>
        /// Gets the type of the address.
        /// </summary>
        /// <value>The type of the address.</value>
        public AddressType? TypeOfAddress { get; internal set; }

        /// <summary>
        /// Not compared in Equals, so two addresses with different IDs but the same fields are
        /// equal.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Not compared in Equals.
        /// </summary>
        public List<string> AddressLines { get; internal set; }

        #region IEquatable<Address> Members

        /// <summary>
        /// Determines whether the specified <see cref="Address" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the specified <see cref="Address" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(Address other)
        {
            if (other == null)
            {
                return false;
            }
            // Only the named text fields and the address type take part; ID and AddressLines are
            // ignored. Strings compare ordinally and case-sensitively, with null equal only to
            // null.
            return CityAndCountry == other.CityAndCountry && CountryCode == other.CountryCode && Key == other.Key &&
                   Name == other.Name && OptionalLine1 == other.OptionalLine1 && OptionalLine2 == other.OptionalLine2 &&
                   OptionalLine3 == other.OptionalLine3 && PostalCode == other.PostalCode && State == other.State &&
                   Street == other.Street && TypeOfAddress == other.TypeOfAddress;
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            var result = obj as Address;

            if (result == null)
            {
                // Reached for null or a non-Address object, so the result is false here.
                return (object)this == obj;
            }
            else
            {
                return Equals(result);
            }
        }

        /// <summary>
        /// Returns a hash code for this instance, built from the same fields that Equals compares.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + HashOf(CityAndCountry);
                hash = hash * 31 + HashOf(CountryCode);
                hash = hash * 31 + HashOf(Key);
                hash = hash * 31 + HashOf(Name);
                hash = hash * 31 + HashOf(OptionalLine1);
                hash = hash * 31 + HashOf(OptionalLine2);
                hash = hash * 31 + HashOf(OptionalLine3);
                hash = hash * 31 + HashOf(PostalCode);
                hash = hash * 31 + HashOf(State);
                hash = hash * 31 + HashOf(Street);
                hash = hash * 31 + TypeOfAddress.GetHashCode();
                return hash;
            }
        }

        private static int HashOf(string value)
        {
            return value == null ? 0 : value.GetHashCode();
        }
    }

    /// <summary>
    /// Plain settable data holder for a virtual card payment; it has no equality override, so
    /// instances compare by reference.
    /// </summary>
    public class ConfermaPayment
    {
        public ConfermaType ConfermaType { get; set; }

        public string AccountId { get; set; }

        public string EmailAddress { get; set; }

        public string TravelerEmailAddress { get; set; }

        public string PaymentType { get; set; }

        public string PricingType { get; set; }

        public string TotalRateAmount { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// Number of decimal places implied in the string amounts below; nothing here applies it.
        /// </summary>
        public int DecimalPosition { get; set; }

        public string RateAmount { get; set; }

        public string HotelFaxNumber { get; set; }

        public string PaymentLimitAmount { get; set; }

        public List<string> PaymentInstructions { get; set; }

        public string PaymentInstructionFreeFormText { get; set; }

        public string DeploymentId { get; set; }

        public bool IsSendFaxActive { get; set; }
    }
}
