namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Model that contains the information about the pricing of the fare
    /// </summary>
    [Serializable]
    public class RailPriceModel
    {
        /// <summary>
        /// Gets or sets the components.
        /// </summary>
        /// <value>
        /// The components.
        /// </value>
        public List<RailPriceComponentModel> Components { get; set; }

        /// <summary>
        /// Gets or sets the amount for this price component.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public float Amount { get; set; }

        /// <summary>
        /// Gets or sets the price component currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        public string Currency { get; set; }
    }
}
