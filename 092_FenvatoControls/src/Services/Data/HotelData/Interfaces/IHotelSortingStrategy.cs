/*
 * SelectSortType picks a sort type from the hotels and an initial type; SortHotels orders hotels
 * by a sort type and order.
 */
using System.Collections.Generic;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Services.Data.HotelData.Interfaces
{
    public interface IHotelSortingStrategy
    {
        HotelSortType SelectSortType(IEnumerable<HotelInfoDisplayModel> hotels, HotelSortType initialSortType);

        IEnumerable<HotelInfoDisplayModel> SortHotels(IEnumerable<HotelInfoDisplayModel> hotels, HotelSortType sortType, SortOrder sortOrder);
    }
}
