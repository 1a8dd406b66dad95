using System;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Models.Passenger
{
    /// <summary>
    /// One booked passenger as the pricing tab lists it: its number and name numbers in the
    /// booking, its passenger type and whether it is priced.
    /// </summary>
    [Serializable]
    public class PassengerPricingModel : BasePassengerModel, IPassengerPricingModel
    {
        private int passengerNumber;
        private bool isSelected;
        private int firstNameNumber;
        private int lastNameNumber;

        public int PassengerNumber
        {
            get { return this.passengerNumber; }
            set { this.passengerNumber = value; this.OnPropertyChanged("PassengerNumber"); }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); }
        }

        public int FirstNameNumber
        {
            get { return this.firstNameNumber; }
            set { this.firstNameNumber = value; this.OnPropertyChanged("FirstNameNumber"); }
        }

        public int LastNameNumber
        {
            get { return this.lastNameNumber; }
            set { this.lastNameNumber = value; this.OnPropertyChanged("LastNameNumber"); }
        }
    }
}
