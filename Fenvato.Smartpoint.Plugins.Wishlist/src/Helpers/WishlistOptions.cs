using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Plugins.Wishlist.ShopHotelOption.ViewModels;
using Fenvato.Smartpoint.Plugins.Wishlist.ViewModels;

namespace Fenvato.Smartpoint.Plugins.Wishlist.Helpers
{
    /// <summary>
    /// The trip quote basket shared by the wishlist screens: all options, the options the current
    /// filter shows, and the count of active options shown on the basket button.
    /// </summary>
    public static class WishlistOptions
    {
        public static ObservableCollection<WishlistOptionViewModelBase> Basket { get; } = new ObservableCollection<WishlistOptionViewModelBase>();

        public static ObservableCollection<WishlistOptionViewModelBase> FilteredBasket { get; } = new ObservableCollection<WishlistOptionViewModelBase>();

        /// <summary>
        /// The basket under its earlier (Smartpoint 7.5) name.
        /// </summary>
        public static ObservableCollection<WishlistOptionViewModelBase> Collection => Basket;

        /// <summary>
        /// The filtered basket under its earlier (Smartpoint 7.5) name.
        /// </summary>
        public static ObservableCollection<WishlistOptionViewModelBase> FilteredCollection => FilteredBasket;

        public static int CountOptions { get; private set; }

        /// <summary>
        /// Counts the options again after the basket changed: hotel options that are set aside
        /// are not counted.
        /// </summary>
        public static void RefreshCountOptions()
        {
            CountOptions = Basket.Count(o => !(o is WishlistHotelOptionViewModel hotel) || hotel.IsActiveHotel);
        }
    }
}
