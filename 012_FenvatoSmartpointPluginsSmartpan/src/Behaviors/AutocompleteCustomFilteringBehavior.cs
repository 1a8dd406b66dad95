/*
 * Filters RailStationModel items for a Telerik autocomplete box and returns them in priority
 * tiers. FindMatchingItems runs the matching on a task and blocks on it with WaitWithPumping
 * before returning the result. The matcher sorts stations by upper-cased name, records the search
 * text on the MoveToNextElementHelper singleton, then appends matches tier by tier, skipping
 * stations an earlier tier already added. The tiers are city station codes, vendor station codes,
 * name prefixes and finally name substrings, all compared case-insensitively.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Fenvato.RailService.Rest.Extensions;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.HostAccess;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Behaviors
{
    public class AutocompleteCustomFilteringBehavior : FilteringBehavior
    {
        public override IEnumerable<object> FindMatchingItems(
            string searchText,
            IList items,
            IEnumerable<object> escapedItems,
            string textSearchPath,
            TextSearchMode textSearchMode)
        {
            var result = System.Threading.Tasks.Task.Factory.StartNew(() =>
                GetSelectedItems(searchText, items, escapedItems, textSearchPath, textSearchMode));

            result.WaitWithPumping();

            return result.Result;
        }

        private IEnumerable<object> GetSelectedItems(string searchText,
                IList items,
                IEnumerable<object> escapedItems,
                string textSearchPath,
                TextSearchMode textSearchMode)
        {
            var results = new List<object>();
            // Sorting first means stations within each tier keep alphabetical order by upper-cased
            // name.
            var collectionList = items.OfType<RailStationModel>().OrderBy(rs=> rs.Name.ToUpper()).ToList();
            // The helper's selection flag and search text are set on every call, even when nothing
            // matches.
            MoveToNextElementHelper.Instance.IsSelectionActive = true;
            MoveToNextElementHelper.Instance.SearchText = searchText;

            if (items != null && items.Count > 0)
            {
                // First tier: stations that are flagged as city entries and whose IATA city code
                // contains the search text; for "PAR", a city entry coded "PAR" lands here.
                results.AddRange(collectionList.Where(rs=> rs.IATACity != null && rs.IATACity.Code.Contains(searchText, System.StringComparison.InvariantCultureIgnoreCase) && rs.CityIndicator));

                collectionList.Where(rs => !results.Contains(rs)).ToList()
                    .ForEach(rs => {
                    // Without a vendor code, any vendor's station code may match; with one, only
                    // that vendor's code is checked, and a vendor code missing from the dictionary
                    // never matches.
                    if ((string.IsNullOrEmpty(rs.VendorCode) && rs.VendorStationCodes.Values.Any(v => v.Contains(searchText, System.StringComparison.InvariantCultureIgnoreCase)))
                         ||
                         (rs.VendorCode != null && rs.VendorStationCodes.ContainsKey(rs.VendorCode) && rs.VendorStationCodes[rs.VendorCode].Contains(searchText, System.StringComparison.InvariantCultureIgnoreCase))
                        )
                    {
                        results.Add(rs);
                    }
                });

                //Starts with City name
                collectionList
                    .Where(rs => !results.Contains(rs)).ToList()
                    .ForEach(rs => {
                        // Third tier: the name starts with the search text, for example "Parma"
                        // for "PAR" when no code matched; stations with a vendor code must also
                        // have that code in their station code map.
                        if ((string.IsNullOrEmpty(rs.VendorCode) && rs.Name.StartsWith(searchText, System.StringComparison.InvariantCultureIgnoreCase))
                            ||
                            (rs.VendorCode != null && rs.VendorStationCodes.ContainsKey(rs.VendorCode) && rs.Name.ToUpper().StartsWith(searchText, System.StringComparison.InvariantCultureIgnoreCase))
                            )
                        {
                            results.Add(rs);
                        }
                    });

                collectionList
                    .Where(rs => !results.Contains(rs)).ToList()
                    .ForEach(rs => { 
                        // Last tier: the text appears anywhere in the name, such as "Gare de
                        // Paris" for "PAR", with the same vendor-code condition as the prefix
                        // tier.
                        if ((string.IsNullOrEmpty(rs.VendorCode) && rs.Name.Contains(searchText, System.StringComparison.InvariantCultureIgnoreCase))
                            ||
                            (rs.VendorCode != null && rs.VendorStationCodes.ContainsKey(rs.VendorCode) && rs.Name.ToUpper().Contains(searchText, System.StringComparison.InvariantCultureIgnoreCase))
                            )
                        {
                            results.Add(rs);
                        }
                    });
            }

            // The tiered list is wrapped in a HashSet before returning.
            return new HashSet<object>(results);
        }
    }
}
