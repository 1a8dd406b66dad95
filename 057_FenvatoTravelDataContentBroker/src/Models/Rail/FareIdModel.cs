namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;

    /// <summary>
    /// A name and value pair that identifies one fare.
    /// </summary>
    [Serializable]
    public class FareIdModel
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }
    }
}
