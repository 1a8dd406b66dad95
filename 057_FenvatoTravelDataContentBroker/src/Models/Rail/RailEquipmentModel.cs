namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;

    /// <summary>
    /// Model that contains the information about the rail equipment
    /// </summary>
    [Serializable]
    public class RailEquipmentModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }
    }
}
