namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Model that contains the information about the rail offer
    /// </summary>
    [Serializable]
    public class RailOfferModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the journeys.
        /// </summary>
        /// <value>
        /// The journeys.
        /// </value>
        public List<JourneyItemModel> Journeys { get; set; }

        /// <summary>
        /// Gets or sets the fares.
        /// </summary>
        /// <value>
        /// The fares.
        /// </value>
        public List<FareIdModel> Fares { get; set; }
    }
}
