namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Model that contains all the information about the fare of a rail
    /// </summary>
    [Serializable]
    public class RailFareModel : BaseFareModel, ICloneable
    {
        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public RailPriceModel Price { get; set; }

        /// <summary>
        /// Gets or sets the segment RPH.
        /// </summary>
        /// <value>
        /// The segment RPH.
        /// </value>
        public List<string> SegmentRPH { get; set; }
    }
}
