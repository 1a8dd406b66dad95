/*
 * Lists each place in a hotel response as a numbered SimilarNamesLine inside the SimilarNames
 * span. The constructor stores the search, the response, the availability flag and the insert
 * position. It then builds every line at once and passes the same values into each one.
 */
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    public partial class SimilarNamesScreen : SmartParagraph
    {
        public HotelResponse Response { get; private set; }
        public HotelSearch Search { get; private set; }
        public bool AvailabilityCall { get; set; }
        public int? InsertAfter { get; set; }

        public SimilarNamesScreen(HotelSearch hotelSearch, HotelResponse response, bool availabilityCall, int? insertAfter = null)
        {
            InitializeComponent();
            Search = hotelSearch;
            Response = response;
            AvailabilityCall = availabilityCall;
            InsertAfter = insertAfter;
            AddLines();
        }

        private void AddLines()
        {
            // Numbering starts at 1 and follows the order of Response.Places, so the third place
            // gets number 3.
            int index = 1;
            foreach (Place hotel in Response.Places)
            {
                SimilarNamesLine line = new SimilarNamesLine(hotel, index, Search, AvailabilityCall, InsertAfter);
                SimilarNames.Inlines.Add(line);
                index++;
            }
        }
    }
}
