/*
 * Filters a hotel sequence by the given filtering parameters and returns the result as a sequence.
 */
using System.Collections.Generic;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Services.Data.HotelData.Interfaces
{
    public interface IHotelFilteringStrategy
    {
        IEnumerable<HotelInfoDisplayModel> FilterHotels(IEnumerable<HotelInfoDisplayModel> hotels, IHotelFilteringParameters hotelFilteringParameters);
    }
}
