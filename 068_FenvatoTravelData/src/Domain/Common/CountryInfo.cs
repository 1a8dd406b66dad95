namespace Fenvato.TravelData.Domain.Common
{
    using System.Diagnostics.CodeAnalysis;

    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// This entity represents the country information.
    /// </summary>
    public class CountryInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CountryInfo"/> class.
        /// </summary>
        public CountryInfo()
        {
            // Contains only setters and needs to be present as well.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CountryInfo"/> class.
        /// </summary>
        /// <param name="name">Name of the country.</param>
        /// <param name="isoCode">Two digit ISO 3166-1 code of the country.</param>
        /// <param name="phoneCode">Phone code of the country.</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods", 
            Justification = "Nothing to be done as zero length string check is done.")]
        public CountryInfo(string name, string isoCode, string phoneCode)
        {
            // Each value must be non-empty, but the ISO code's length and the phone code's format
            // are not checked. The parameterless constructor skips all of these checks.
            Verify.ArgumentIsNotNullOrEmpty("name", name);
            Verify.ArgumentIsNotNullOrEmpty("isoCode", isoCode);
            Verify.ArgumentIsNotNullOrEmpty("phoneCode", phoneCode);
            this.Name = name;
            this.IsoCode = isoCode;
            this.PhoneCode = phoneCode;
        }

        /// <summary>
        /// Gets Name of the country.
        /// </summary>
        /// <value>Name of the country.</value>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets Two digit ISO 3166-1 code of the country.
        /// </summary>
        /// <value>Two digit ISO 3166-1 code of the country.</value>
        public string IsoCode { get; internal set; }

        /// <summary>
        /// Gets Phone code of the country.
        /// </summary>
        /// <value>Phone code of the country.</value>
        public string PhoneCode { get; internal set; }
    }
}
