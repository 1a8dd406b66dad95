/*
 * Reads a Telerik RadGridView's visible column headers in on-screen order, and its items as
 * ISelectable, for copying grid contents.
 */
using System.Linq;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public static class RadGridHelper
    {
        /// <summary>
        /// Toggle-button columns and hidden columns are left out. The rest are ordered by
        /// DisplayIndex and paired as UniqueName to header text, and the first column in that order
        /// is skipped. For example, visible columns at indexes 0, 1 and 2 yield pairs for indexes 1
        /// and 2. A repeated UniqueName makes Dictionary.Add throw.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetHeaders(GridViewColumnCollection gridViewColumns)
        {
            var sortedColumns = new Dictionary<string, int>();
            foreach (var gridViewColumn in gridViewColumns)
            {
                if (gridViewColumn.GetType() != typeof (MyCustomTogglebuttonColumn) && gridViewColumn.IsVisible)
                {
                    sortedColumns.Add(gridViewColumn.UniqueName, gridViewColumn.DisplayIndex);
                }
            }
            var sortedFromDictionary = from s in sortedColumns orderby s.Value select s;
            var headers = sortedFromDictionary.Select(kvp => new KeyValuePair<string, string>(kvp.Key, gridViewColumns[kvp.Key].Header.ToString())).ToList().Skip(1);
            return headers;
        }

        public static List<ISelectable> GetItems(RadGridView radGrid)
        {
            var rgiList = new List<ISelectable>();
            for (int i = 0; i < radGrid.Items.Count; i++)
            {
                // An item that does not implement ISelectable is added as null, so the list keeps
                // the grid's item count and order.
                rgiList.Add(radGrid.Items[i] as ISelectable);
            }
            return rgiList;
        }
    }
}
