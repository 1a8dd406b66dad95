using System;

namespace Fenvato.TravelData.ShoppingBroker.Models {
    /// <summary>
    /// Serializable so fares can be copied or stored along with their segment; Clone comes from
    /// BaseFareModel and is shallow.
    /// </summary>
    [Serializable]
    public class AirFareModel : BaseFareModel, ICloneable {
        /// <summary>
        /// Gets or sets the price model for the fare. Price model can be different from FulfillmentPrice.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public AirPriceModel Price { get; set; }
    }
}
