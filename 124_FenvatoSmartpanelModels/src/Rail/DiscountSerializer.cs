using System.Collections.ObjectModel;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;


namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// Class to serialize and deserialize the Discount Dialog
    /// </summary>
    public class DiscountSerializer : IDiscountSerializer
    {
        /// <summary>
        ///  The rail loyalty passenger by vendor collection.
        /// </summary>
        public ObservableCollection<RailLoyaltyPassengerByVendor> RailLoyaltyPassengerByVendor { get; set; }
        /// <summary>
        ///  Gets and sets the PassengerToShow.
        /// </summary>
        public int PassengerToShow { get; set; }
    }
} 
