using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models;
using RailLoyaltyPassenger = Fenvato.TravelData.ShoppingBroker.Models.RailLoyaltyPassenger;

namespace Fenvato.Smartpanel.Interfaces.Models.Passenger
{
    /// <summary>
    /// Rail search passenger with loyalty and discount card data.
    /// </summary>
    public interface IRailPassengerModel : IPassengerModel, IBasePassengerModel
    {
        /// <summary>
        /// Gets or sets if Card Number By Default Checked.
        /// </summary>
        bool CardNumberByDefault { get; set; }

        /// <summary>
        /// Gets or sets RailLoyaltyPassengerModel.
        /// </summary>
        List<RailLoyaltyPassenger> RailLoyaltyPassengerModel { get; set; }

        /// <summary>
        /// Gets or sets IsCardPopulationAvailableForPassenger.
        /// </summary>
        bool IsCardPopulationAvailableForPassenger { get; set; }

        /// <summary>
        /// Gets or sets the pax number of this passenger.
        /// </summary>
        int PassengerNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelected.
        /// </summary>
        bool IsSelected { get; set; }
    }
}
