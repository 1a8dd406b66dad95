/*
 * Represents a hotel rate category read from the cache, as a code and a name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    public class HotelRateCategories
    {
        /// <summary>
        /// Shared by every caller once it is loaded.
        /// </summary>
        private static ReadOnlyCollection<HotelRateCategories> _hotelRateCategoriesCollection;
        public string Code { get; set; }

        /// <summary>
        /// Joins code and name, for example Code "AB" and Name "Corporate" give "AB - Corporate".
        /// </summary>
        public string Description
        {
            get { return string.Format("{0} - {1}", Code, Name); }
        }

        public string Name { get; set; }
        
        /// <summary>
        /// Loads once from the cache on first read. Unlike the vehicle lists, rows with an empty
        /// code are kept.
        /// </summary>
        public static ReadOnlyCollection<HotelRateCategories> AllHotelRateCategories
        {
            get
            {
                if (_hotelRateCategoriesCollection == null)
                {
                    IEnumerable<CacheDataset.Hotel_Rate_CategoryRow> hotelRateCategoryRows = CacheHelper.GetAllHotelRateCategory();

                    _hotelRateCategoriesCollection = new ReadOnlyCollection<HotelRateCategories>(
                        hotelRateCategoryRows.Select(row => new HotelRateCategories
                        {
                            Code = row.CODE,
                            Name = row.Name
                        })
                            .ToList());
                }

                return _hotelRateCategoriesCollection;
            }
        }

        /// <summary>
        /// Returns only Name, not the combined Description.
        /// </summary>
        public override string ToString()
		{
			return Name;
		}
    }
}
