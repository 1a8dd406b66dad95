namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
	using System;

    /// <summary>
    /// Refers to a journey by its identifier only.
    /// </summary>
    [Serializable]
    public class JourneyItemModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }
    }
}
