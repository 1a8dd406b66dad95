/*
 * Holds rail loyalty passenger entries grouped by vendor, plus an integer PassengerToShow value.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    public interface IDiscountSerializer
    {
        ObservableCollection<RailLoyaltyPassengerByVendor> RailLoyaltyPassengerByVendor { get; set; }
        int PassengerToShow { get; set; }
    }
}
