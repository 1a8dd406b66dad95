using Fenvato.Hads.Models;

namespace Fenvato.Hads.Helpers
{
    /// <summary>
    /// The stay the rates of a response were given for.
    /// </summary>
    public class HotelStayInfo
    {
        /// <summary>
        /// Without a stay date range in the search criteria the stay has 0 days.
        /// </summary>
        public HotelStayInfo(HotelSearchCriteriaType searchCriteria)
        {
            var range = searchCriteria?.StayDateRange;
            if (range != null)
            {
                StayDays = (range.End.Date - range.Start.Date).Days;
            }
        }

        /// <summary>
        /// Number of nights between check-in and check-out.
        /// </summary>
        public int StayDays { get; }
    }
}
