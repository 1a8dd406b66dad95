/*
 * Holds a rich media URL and a list of image URLs; both start null.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    public class HotelImageInfo
    {
        public string RichMediaURL { get; set; }

        public List<string> ImageURLs    { get; set; }
    }
}
