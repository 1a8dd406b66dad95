/*
 * Holds the advertiser details shown for a hotel, and a CategoryInfo type that groups style
 * keywords under a category.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    public class HotelAdvertiserDescription
    {
        /// <summary>
        /// Leaves CreditCards, FeatureFacilities and Categories null, so callers must assign them
        /// before adding items.
        /// </summary>
        public HotelAdvertiserDescription()
        {
        }


        public string StatusIndicator { get; set; } 
        public string Identifier { get; set; } 
        public string Name { get; set; } 
        public string Address1 { get; set; } 
        public string Address2 { get; set; } 
        public string Address3 { get; set; } 
        public string AAARating { get; set; } 
        public string Currency { get; set; } 
        public int NumberOfDecimals { get; set; } 
        public double LowRate { get; set; }
        public double HighRate { get; set; }
        public string Phone { get; set; } 
        public string AdvertiserSerialNumber { get; set; } 
        public string CardBmp { get; set; } 
        public string GuestFaxNumber { get; set; }
        public string FrequentFlyerCode { get; set; }
        public List<string> CreditCards { get; set; }
        public List<Keyword> FeatureFacilities { get; set; }
        public List<CategoryInfo> Categories { get; set; }
        public bool CanShow { get; set; }
    }

    public class CategoryInfo
    {
        /// <summary>
        /// Styles starts as an empty list, so items can be added without a null check.
        /// </summary>
        public CategoryInfo()
        {
            Styles = new List<Keyword>();
        }
        public string CategoryID { get; set; }
        public string Category { get; set; }
        public List<Keyword> Styles { get; set; }
        
    }
}
