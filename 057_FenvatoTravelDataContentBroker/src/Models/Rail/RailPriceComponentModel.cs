namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One priced part of a fare, tied to passengers and journeys through RPH references.
    /// </summary>
    [Serializable]
    public class RailPriceComponentModel
    {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public uint Quantity { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// A float amount, so cent values such as 0.1 are not stored exactly.
        /// </summary>
        public float Amount { get; set; }

        public string Currency { get; set; }

        public List<string> PassengerRPHList { get; set; }

        public List<string> JourneyRefNumberRPHList { get; set; }
    }
}
