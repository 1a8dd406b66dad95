using System.Collections.Generic;
using RailLoyaltyPassenger = Fenvato.TravelData.ShoppingBroker.Models.RailLoyaltyPassenger;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// The discount, loyalty and corporate cards chosen for each passenger of one rail vendor.
    /// </summary>
    public class RailLoyaltyPassengerByVendor
    {
        public List<RailLoyaltyPassenger> PassengerList { get; set; }
    }

    /// <summary>
    /// The cards selected for one passenger, by kind.
    /// </summary>
    public class SelectedCards
    {
        /// <summary>
        /// Starts the three card lists empty, each sized for the given number of cards.
        /// </summary>
        public SelectedCards(int cardsPerKind)
        {
            this.DiscountCard = new List<DiscountLoyaltyCardModel>(cardsPerKind);
            this.CorporateCard = new List<DiscountLoyaltyCardModel>(cardsPerKind);
            this.LoyaltyCard = new List<DiscountLoyaltyCardModel>(cardsPerKind);
        }

        public List<DiscountLoyaltyCardModel> DiscountCard { get; set; }

        public List<DiscountLoyaltyCardModel> CorporateCard { get; set; }

        public List<DiscountLoyaltyCardModel> LoyaltyCard { get; set; }
    }
}
