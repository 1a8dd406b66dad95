namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
	using System;
    /// <summary>
    /// Model for representing rail and air IATA locations.
    /// </summary>
    public class IATALocationWithSupplierInfo : IataLocation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IATALocationWithSupplierInfo"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="locationType">Type of the location.</param>
        public IATALocationWithSupplierInfo(string code, LocationType locationType)
            : base(code, locationType)
        {
            // The city code starts out the same as the location code.
            CityCode = code;
            IsRailStation = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IATALocationWithSupplierInfo"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="locationType">Type of the location.</param>
        /// <param name="supplierCode">The supplier code.</param>
        public IATALocationWithSupplierInfo(string code, LocationType locationType, string supplierCode)
            : this(code, locationType)
        {
            // The other constructor has already set the code, type and city code before the
            // supplier code is added.
            SupplierCode = supplierCode;
            // Neither constructor marks a station; callers set IsRailStation afterwards.
            IsRailStation = false;
        }
        /// <summary>
        /// Gets or sets the supplier code.
        /// </summary>
        /// <value>
        /// The supplier code.
        /// </value>
        public virtual string SupplierCode { get; set; }
        /// <summary>
        /// Gets or sets the hub code.
        /// </summary>
        /// <value>
        /// The hub code.
        /// </value>
        public virtual string HubCode { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is rail station.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is rail station; otherwise, <c>false</c>.
        /// </value>
        public bool IsRailStation { get; set; }
    }
}
