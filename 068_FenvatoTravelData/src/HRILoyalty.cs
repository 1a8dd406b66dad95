using System.Collections.Generic;
using Fenvato.TravelData.Cache;
using M = Fenvato.TravelData.Cache.CacheDataset;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Container class for HRI Loyalty definition.
    /// </summary>
    public class HRILoyalty
    {
       public HRILoyalty()
        { }

        /// <summary>
        /// Gets or sets the hotel brand.
        /// </summary>
        /// <remarks></remarks>
        public string Hotel_Brand { get; set; }

        /// <summary>
        /// Gets or sets the loyalty.
        /// </summary>
        /// <value>
        /// Identification label to be placed in upsell element of loyalty.
        /// </value>
        /// <remarks></remarks>
        public string Loyalty { get; set; }

        /// <summary>
        /// Gets or sets the HRILoyalty Heading 1 
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public string Heading_1 { get; set; }

        /// <summary>
        /// Gets or sets the HRILoyalty Heading 2 
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public string Heading_2 { get; set; }

        /// <summary>
        /// Gets or sets the HRILoyalty Heading 3 
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public string Heading_3 { get; set; }

        /// <summary>
        /// Builds a new list on every call, with no caching, unlike the brand and category lists.
        /// If the cache returns null, the result is an empty list, never null.
        /// </summary>
        public static IEnumerable<HRILoyalty> RetrieveAll()
        {
            IEnumerable<M.HRILoyaltyRow> hotelLoyalty = CacheHelper.GetHRILoyalty();
            List<HRILoyalty> lHRILoyality = new List<HRILoyalty>();

            if (hotelLoyalty != null) {
                foreach (var mHrLoyal in hotelLoyalty)
                {
                    HRILoyalty hRILoyalty = new HRILoyalty();
                    hRILoyalty.Hotel_Brand = mHrLoyal.Hotel_Brand;
                    hRILoyalty.Heading_1 = mHrLoyal.Heading_1;
                    // Holds Heading_2 and Heading_3 joined by a pipe, e.g. "Points" and "Miles"
                    // gives "Points|Miles". A null part becomes empty, so null and "Miles" gives
                    // "|Miles". Heading_3 is still copied on its own below.
                    hRILoyalty.Heading_2 = mHrLoyal.Heading_2 + "|" + mHrLoyal.Heading_3;
                    hRILoyalty.Heading_3 = mHrLoyal.Heading_3;
                    hRILoyalty.Loyalty = mHrLoyal.Loyalty;
                    lHRILoyality.Add(hRILoyalty);
                    }
            }
            return lHRILoyality;
        }

    }
}
