namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents the Amenity information
    /// </summary>
    public class Amenity
    {
        /// <summary>
        /// Gets/sets the Type of the Amenity
        /// </summary>
        /// <value>The amenity type</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets/sets the information of the Amenity
        /// </summary>
        /// <value>The amenity text</value>
        public string Text { get; set; }
    }
}
