using System.Collections.ObjectModel;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel
{
    /// <summary>
    /// The travellers of the rail search, one row each with the cards chosen for them.
    /// </summary>
    public class PassengersSelectionViewModel : ViewModelBase
    {
        private ObservableCollection<IRailPassengerModel> passengerParametersList = new ObservableCollection<IRailPassengerModel>();

        /// <summary>
        /// The passenger rows of the search.
        /// </summary>
        public ObservableCollection<IRailPassengerModel> PassengerParametersList
        {
            get { return this.passengerParametersList; }
            set { this.passengerParametersList = value; this.OnPropertyChanged("PassengerParametersList"); }
        }
    }
}
