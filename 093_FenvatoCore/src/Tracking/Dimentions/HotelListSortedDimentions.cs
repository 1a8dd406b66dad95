/*
 * Holds the search query and sort settings of a hotel-list sort event, set by its constructor.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class HotelListSortedDimentions : ICustomDimentions
    {
        /// <summary>
        /// Each argument goes to its same-named property; HotelListSortedEventTracking passes them
        /// by name.
        /// </summary>
        public HotelListSortedDimentions(
                string hoaQuery, string gpsQuery, string sortType, string sortOrder, string sortMethod)
        {
            HoaQuery = hoaQuery;
            GpsQuery = gpsQuery;
            SortOrder = sortOrder;
            SortType = sortType;
            SortMethod = sortMethod;
        }

        public string GpsQuery { get; set; }

        public string HoaQuery { get; set; }

        public string SortType { get; set; }

        public string SortOrder { get; set; }

        public string SortMethod { get; set; }
    }
}
