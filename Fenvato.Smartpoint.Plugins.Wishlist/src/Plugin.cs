namespace Fenvato.Smartpoint.Plugins.Wishlist
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.CommonLibrary.Shopping;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.Wishlist.Helpers;
    using Fenvato.Smartpoint.Plugins.Wishlist.ShopFlightOption.ViewModels;
    using Fenvato.Smartpoint.Plugins.Wishlist.ShopHotelOption.ViewModels;
    using Fenvato.Smartpoint.Plugins.Wishlist.ViewModels;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// The trip quotes (wish list): the shopping screens hand it the flight and hotel options to
    /// quote, and it keeps them in the basket (<see cref="WishlistOptions"/>) for the terminal
    /// connection and pseudo city they were shopped in.
    /// </summary>
    [SmartPointPlugin(
        Developer = "Fenvato",
        Company = "Fenvato",
        Description = "Trip quotes: keeps the flight and hotel options added to the trip quote.",
        Version = "1.0",
        Build = "1")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Adds a flight option line to the basket ("ShopOption", "ItineraryIndex", "BookActions",
        /// "RebookActions").
        /// </summary>
        [PluginInvokedMethod(Command = "AddFlightShopOptionToWhislistCommand")]
        public Dictionary<string, object> AddFlightShopOption(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            return AddToBasket(new WishlistFlightOptionViewModel
            {
                ShopOption = (FlightShopOption)parameter["ShopOption"],
                ItineraryIndex = (int)parameter["ItineraryIndex"],
                BookActions = (List<Tuple<string, ICommand>>)parameter["BookActions"],
                RebookActions = (List<Tuple<string, ICommand>>)parameter["RebookActions"]
            });
        }

        /// <summary>
        /// Adds a hotel room to the basket ("SearchParameters", "HotelRoom").
        /// </summary>
        [PluginInvokedMethod(Command = "AddHotelShopOptionToWhislistCommand")]
        public Dictionary<string, object> AddHotelShopOption(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            return AddToBasket(new WishlistHotelOptionViewModel
            {
                HotelSearch = (HotelSearch)parameter["SearchParameters"],
                HotelRoom = (HotelRoom)parameter["HotelRoom"]
            });
        }

        private static Dictionary<string, object> AddToBasket(WishlistOptionViewModelBase option)
        {
            Connection connection = UIHelper.Instance.CurrentTEControl.Connection;
            option.Connection = connection;
            option.Pcc = connection.HostUserSettings.CurrentPcc;
            WishlistOptions.Basket.Add(option);
            WishlistOptions.RefreshCountOptions();
            return new Dictionary<string, object>();
        }
    }
}
