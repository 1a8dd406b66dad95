/*
 * Bundles a hotel property, its keywords, a chain brochure string and an optional advertiser
 * description.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    public class HotelDescriptionResponse
    {
        public HotelDescriptionResponse() { }
        /// <summary>
        /// Stores the given references as they are, without copying or null checks.
        /// AdvertiserDescription is not set by either constructor.
        /// </summary>
        public HotelDescriptionResponse(HotelProperty property, List<Keyword> keywords, string chainBrochure)
        {
            Property = property;
            Keywords = keywords;
            ChainBrochure = chainBrochure;
        }
        public HotelProperty Property { get; set; }
        public List<Keyword> Keywords { get; set; }
        public string ChainBrochure { get; set; }

        public HotelAdvertiserDescription AdvertiserDescription { get; set; }

        
    }

   
}
