using Fenvato.Smartpoint.Plugins.Wishlist.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.Wishlist.ShopHotelOption.ViewModels
{
    /// <summary>
    /// A hotel room option in the basket: the search it was found by and the room and rate
    /// chosen.
    /// </summary>
    public class WishlistHotelOptionViewModel : WishlistOptionViewModelBase
    {
        public HotelSearch HotelSearch { get; set; }

        public HotelRoom HotelRoom { get; set; }

        /// <summary>
        /// False once the option was set aside in the basket.
        /// </summary>
        public bool IsActiveHotel { get; set; } = true;
    }
}
