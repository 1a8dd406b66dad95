using System;
using System.Collections.Generic;
using System.Windows.Input;
using Fenvato.Smartpoint.CommonLibrary.Shopping;
using Fenvato.Smartpoint.Plugins.Wishlist.ViewModels;

namespace Fenvato.Smartpoint.Plugins.Wishlist.ShopFlightOption.ViewModels
{
    /// <summary>
    /// A flight shopping option in the basket: the option and which of its itineraries was quoted,
    /// with the actions of its option line that book it or rebook the booked itinerary onto it.
    /// </summary>
    public class WishlistFlightOptionViewModel : WishlistOptionViewModelBase
    {
        public FlightShopOption ShopOption { get; set; }

        public int ItineraryIndex { get; set; }

        public List<Tuple<string, ICommand>> BookActions { get; set; }

        public List<Tuple<string, ICommand>> RebookActions { get; set; }
    }
}
