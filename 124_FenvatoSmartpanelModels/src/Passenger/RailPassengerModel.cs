/*
 * Extends the passenger model with rail-only state: loyalty cards, a passenger number, a selection
 * flag and two card flags. Each setter stores its value and then calls the base class's
 * OnPropertyChanged with the property's name.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using RailLoyaltyPassenger = Fenvato.TravelData.ShoppingBroker.Models.RailLoyaltyPassenger;

namespace Fenvato.Smartpanel.Models.Passenger
{
    /// <summary>
    /// A rail search passenger group with its discount and loyalty cards.
    /// </summary>
    [Serializable]
    public class RailPassengerModel : PassengerModel, IRailPassengerModel
    {
        private bool cardNumberByDefault;
        /// <summary>
        /// Starts as an empty list, so a new passenger's cards can be read without a null check.
        /// The setter replaces the whole list and notifies, but adding to or removing from the list
        /// raises no notification.
        /// </summary>
        private List<RailLoyaltyPassenger> railLoyaltyPassengerModel = new List<RailLoyaltyPassenger>();
        private bool isCardPopulationAvailableForPassenger;
        private int passengerNumber;
        private bool isSelected;

        public bool CardNumberByDefault
        {
            get { return this.cardNumberByDefault; }
            set { this.cardNumberByDefault = value; this.OnPropertyChanged("CardNumberByDefault"); }
        }

        public List<RailLoyaltyPassenger> RailLoyaltyPassengerModel
        {
            get { return this.railLoyaltyPassengerModel; }
            set { this.railLoyaltyPassengerModel = value; this.OnPropertyChanged("RailLoyaltyPassengerModel"); }
        }

        public bool IsCardPopulationAvailableForPassenger
        {
            get { return this.isCardPopulationAvailableForPassenger; }
            set { this.isCardPopulationAvailableForPassenger = value; this.OnPropertyChanged("IsCardPopulationAvailableForPassenger"); }
        }

        public int PassengerNumber
        {
            get { return this.passengerNumber; }
            // The number is stored as given, and nothing here checks that it is positive or unique
            // across passengers.
            set { this.passengerNumber = value; this.OnPropertyChanged("PassengerNumber"); }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); }
        }
    }
}
