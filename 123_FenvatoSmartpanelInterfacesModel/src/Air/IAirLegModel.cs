/*
 * Describes one editable air search leg for a bound view. It holds route, date and flight fields,
 * and option collections each paired with a selected value. It also holds account-code lists and
 * the availability and pricing modifier models attached to the leg. Change notification comes
 * through the PropertyChanged event declared here, and NotifyModifiersChanges signals updates to
 * the modifier settings. IRailLegModel extends this contract, and the modifier models' Apply
 * methods take lists of it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface IAirLegModel
    {
        bool IsIncluded { get; set; }
        int SegmentNumber { get; set; }
        string FlightNumber { get; set; }
        DateTime DepartureDate { get; set; }
        /// <summary>
        /// StartDateInRange and LastDateInRange have only getters, so their values come from the
        /// implementation and cannot be set through this interface.
        /// </summary>
        DateTime StartDateInRange { get; }
        DateTime LastDateInRange { get; }
        string From { get; set; }
        IataLocation FromLocation { get; set; }
        string ExpandToAllAirportFromOrigin { get; set; }
        string To { get; set; }
        IataLocation ToLocation { get; set; }
        string ExpandToAllAirportFromDestination { get; set; }
        ObservableCollection<string> TimeOfDay { get; set; }
        string SelectedTimeOfDayValue { get; set; }
        ClassOfService SelectedClassServiceValue { get; set; }
        ObservableCollection<ICabinClassModel> ClassOfServices { get; set; }
        string BookingClass { get; set; }
        string DirectFlightsOnly { get; set; }
        bool DisplayModifiersDirectFlight { get; set; }
        string CarrierIncludeExclude { get; set; }
        string SelectedCarrierValue { get; set; }
        string CarrierConnection { get; set; }
        ObservableCollection<IFareTypeModel> FareTypes { get; set; }
        FareType FareType { get; set; }
        string SelectedAccountCode { get; set; }
        ObservableCollection<string> AccountCodes { get; set; }
        List<string> PolicyAccountCodes { get; set; }
        List<string> PnrAccountCodes { get; set; }
        SearchGroup SearchGroup { get; set; }
        IAirAvailabilityModifiersModel AirAvailabilityModifiers { get; set; }
        IAirPricingModifiersModel AirPricingModifiers { get; set; }
        string SelectedViaIncludeExcludeValue { get; set; }
        ObservableCollection<string> TypeOfTime { get; set; }
        string SelectedTypeOfTimeValue { get; set; }
        /// <summary>
        /// Declared directly rather than through INotifyPropertyChanged, so code holding only this
        /// interface can subscribe without a cast.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify the modifiers changes
        /// </summary>
        void NotifyModifiersChanges();
    }
}
