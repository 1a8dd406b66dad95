using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Smartpoint.Plugins.Wishlist.ShopHotelOption.ViewModels;

namespace Fenvato.SmartpointClient.Services
{
    public abstract partial class WishlistPluginWrapperSP
    {
        /// <summary>
        /// The trip quote of a basket option: its hotel, stay and rate plan; unless lightweight,
        /// also the rate, read with the search parameters of the search the option was found by.
        /// </summary>
        protected TripQuote GetTripQuote(WishlistHotelOptionViewModel option, bool lightweight = false)
        {
            var room = option.HotelRoom;
            var search = option.HotelSearch;
            var tripQuote = new TripQuote
            {
                Hotel = room?.HotelProperty == null ? null : hotelInfoFactory.Create(room.HotelProperty),
                CheckinDate = search?.CheckInDate ?? default(System.DateTime),
                CheckoutDate = search?.CheckOutDate ?? default(System.DateTime),
                RatePlanType = room?.RateCode
            };

            if (lightweight || room == null)
            {
                return tripQuote;
            }

            var searchParameters = search == null ? null : searchParameterPopulator?.Invoke(search, GenerateHotelSearchCodesCachekey(search));
            tripQuote.RateInfo = rateInfoFactory.Create(room, searchParameters);
            tripQuote.Descriptions = room.RateDescription?.ToArray();
            tripQuote.Bed = room.BedType;
            return tripQuote;
        }
    }
}
