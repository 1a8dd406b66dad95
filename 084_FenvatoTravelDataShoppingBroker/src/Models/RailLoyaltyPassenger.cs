/*
 * Holds a rail passenger's number, name and type code, along with the discount, corporate and
 * loyalty cards chosen for them.
 */
using System;
using Newtonsoft.Json;
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    [Serializable]
    public class RailLoyaltyPassenger {
        public SelectedCards SelectedCards { get; set; }
        /// <summary>
        /// Leaves SelectedCards null, so SetDefaultValue needs one of the other constructors or an
        /// assignment first.
        /// </summary>
        public RailLoyaltyPassenger() {}
        public RailLoyaltyPassenger(int paxIndex){
            SelectedCards = new SelectedCards(1);
            Number = paxIndex;
            // Index 3 gives the name Passenger 3.
            Name = string.Format("Passenger {0}", paxIndex).ToString();
        }

        /// <summary>
        /// Runs the index constructor first, then replaces its generated name with the given one.
        /// </summary>
        public RailLoyaltyPassenger(string name, int index, string ptc) : this(index)
        {
            Name = name;
            PTC = ptc;
        } 

        public int Number { get; set; }        
        public string Name { get; set; }
        public string PTC { get; set; }


        public void SetDefaultValue(){
            // Appends one blank card model to each of the three lists; every call adds another.
            this.SelectedCards.DiscountCard.Add(new DiscountLoyaltyCardModel());
            this.SelectedCards.CorporateCard.Add(new DiscountLoyaltyCardModel());
            this.SelectedCards.LoyaltyCard.Add(new DiscountLoyaltyCardModel());
        }

        public void FillCardFromVendorCode(string vendorCode, string numberReference, string discountCode){
        }
    }
}
