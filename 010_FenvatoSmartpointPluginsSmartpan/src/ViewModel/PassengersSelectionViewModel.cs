using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac;
using Fenvato.GallaDor.Container;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel
{
    /// <summary>
    /// The passengers of the air search: one row per passenger type with how many travel; the
    /// search tab builds its entries for them and the search rules check their count.
    /// </summary>
    public class PassengersSelectionViewModel : ViewModelBase
    {
        private ObservableCollection<IPassengerModel> passengerParametersList;

        public PassengersSelectionViewModel()
        {
            this.LoadPassengers(null);
        }

        /// <summary>
        /// The passenger rows of the search.
        /// </summary>
        public ObservableCollection<IPassengerModel> PassengerParametersList
        {
            get { return this.passengerParametersList; }
            set { this.passengerParametersList = value; this.OnPropertyChanged("PassengerParametersList"); }
        }

        /// <summary>
        /// Shows the passengers of a template; a template without passengers gives one adult.
        /// </summary>
        public void LoadPassengers(IList<IPassengerModel> passengers)
        {
            if (passengers != null && passengers.Any())
            {
                this.PassengerParametersList = new ObservableCollection<IPassengerModel>(passengers);
            }
            else
            {
                // A resolved passenger is one adult.
                this.PassengerParametersList = new ObservableCollection<IPassengerModel> { PnrAssistContainer.Instance.Resolve<IPassengerModel>() };
            }
        }
    }
}
