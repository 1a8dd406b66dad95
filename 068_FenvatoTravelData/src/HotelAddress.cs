/*
 * Holds a hotel street address. The parameterless constructor leaves every field null.
 */
namespace Fenvato.TravelData
{
	public sealed class HotelAddress
	{
        public HotelAddress() { }

        /// <summary>
        /// Parameters arrive with the country code before the city, which differs from the property
        /// order.
        /// </summary>
        public HotelAddress(string street, string countrycode, string city, string state, string postalCode)
        {
            this.Street = street;
            this.CountryCode = countrycode;
            this.City = city;
            this.State = state;
            this.PostalCode = postalCode;
        }
        public string Street { get; internal set;}
        public string State { get; internal set;}
        public string CountryCode { get; internal set; }
        public string City { get; internal set; }
		/// <summary>
		/// PostalCode has a public setter, unlike the other address parts.
		/// </summary>
		public string PostalCode { get; set; }
	}
}
