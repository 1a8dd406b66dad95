/*
 * Shared passenger members: an automation index, a selected type value beside a read-only list of
 * ILocalPassengerTypeModel options, and a PTC-only flag.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpanel.Interfaces.Models.Passenger
{
    public interface IBasePassengerModel
    {
        int AutomationIndex { get; set; }

        string SelectedPassengerTypeValue { get; set; }

        IEnumerable<ILocalPassengerTypeModel> PassengerType { get; }

        bool IsPtcOnlySearch { get; set; }

        void OnPropertyChanged(string propertyName);
    }
}
