using Fenvato.Controls.Enums;
using Fenvato.Controls.Models;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Factories.Interfaces
{
    public interface IHotelDisplayInfoFactory
    {
        /// <summary>
        /// Transforms domain to display object.
        /// </summary>
        /// <param name="hotelInfo">Hotel description.</param>
        /// <returns>Result of parsing description.</returns>
        HotelInfoDisplayModel GetHotelInfoModel(HotelInfo hotelInfo);
        /// <summary>
        /// Overload that also takes the rating type to show by default.
        /// </summary>
        HotelInfoDisplayModel GetHotelInfoModel(HotelInfo hotelInfo, RatingType defaultRatingType);

        /// <summary>
        /// Updates rates on an existing display model instead of creating a new one, so bindings to
        /// that model stay in place.
        /// </summary>
        void UpdateHotelRates(HotelInfoDisplayModel hotelModel, HotelInfo hotelInfo);
    }
}
