using System;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Models.Passenger
{
    /// <summary>
    /// A group of search passengers of one passenger type; one adult unless set.
    /// </summary>
    [Serializable]
    public class PassengerModel : BasePassengerModel, IPassengerModel
    {
        private int numPassengers = 1;

        public int NumPassengers
        {
            get { return this.numPassengers; }
            set { this.numPassengers = value; this.OnPropertyChanged("NumPassengers"); }
        }
    }
}
