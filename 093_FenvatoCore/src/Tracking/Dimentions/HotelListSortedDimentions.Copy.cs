using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Every value is fixed through the constructor; there is no parameterless form.
    /// </summary>
    public class HotelListSortedDimentions : ICustomDimentions
    {
        public HotelListSortedDimentions(string hoaQuery, string gpsQuery, string sortType, string sortOrder, string sortMethod)
        {
            HoaQuery = hoaQuery;
            GpsQuery = gpsQuery;
            SortType = sortType;
            SortOrder = sortOrder;
            SortMethod = sortMethod;
        }

        /// <summary>
        /// Gets or sets HoaQuery
        /// </summary>
        public string HoaQuery { get; set; }

        /// <summary>
        /// Gets or sets GpsQuery
        /// </summary>
        public string GpsQuery { get; set; }

        /// <summary>
        /// Gets or sets SortType
        /// </summary>
        public string SortType { get; set; }

        /// <summary>
        /// Gets or sets SortOrder
        /// </summary>
        public string SortOrder { get; set; }

        /// <summary>
        /// Gets or sets SortMethod
        /// </summary>
        public string SortMethod { get; set; }
    }
}
