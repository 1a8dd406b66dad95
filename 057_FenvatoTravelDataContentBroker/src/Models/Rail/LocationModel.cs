namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;

    /// <summary>
    /// Model for the location segments
    /// </summary>
    [Serializable]
    public class LocationModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the iata code.
        /// </summary>
        /// <value>
        /// The iata code.
        /// </value>
        public string IataCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance uses iata.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is iata; otherwise, <c>false</c>.
        /// </value>
        public bool IsIata { get; set; }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>
        /// The country code.
        /// </value>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets the UIC location code.
        /// </summary>
        /// <value>
        /// The UIC location code.
        /// </value>
        public string UICLocationCode { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the supplier code.
        /// </summary>
        /// <value>
        /// The supplier code.
        /// </value>
        public string SupplierCode { get; set; }
    }
}
