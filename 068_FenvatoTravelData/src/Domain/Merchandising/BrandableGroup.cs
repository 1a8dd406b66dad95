/*
 * Maps a group code to the GDS codes it covers: "TVP" gives three, "AXS" one, a listed single code
 * gives itself, and any other value, null included, leaves the list empty.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData.Domain.Merchandising
{
    public class BrandableGroup
    {
        public List<string> BrandableGds { get; private set; }

        public BrandableGroup(string groupCode)
        {
            BrandableGds = new List<string>();
            // The list must exist before this call, since AddBrandableGds only appends to it.
            AddBrandableGds(groupCode);
        }

        private void AddBrandableGds(string groupCode)
        {
            // Matching is exact and case-sensitive, so "tvp" falls through to an empty list.
            if (groupCode == "TVP")
            {
                BrandableGds.Add("1G");
                BrandableGds.Add("1V");
                BrandableGds.Add("1P");
            }
            else if (groupCode == "AXS")
            {
                BrandableGds.Add("1J");
            }
            else if (groupCode == "1G" || groupCode == "1V" || groupCode == "1P" || groupCode == "1J")
            {
                BrandableGds.Add(groupCode);
            }
        }
    }
}
