/*
 * Display data for one fare family choice: title, description, brand image, enabled and selected
 * flags, a price difference text and per-brand price labels.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class FamiliesDisplayModel
    {
        public bool IsFamilySelected { get; set; }
        public string Title { get; set; }
        public List<BrandPriceDifferences> BrandPrices { get; set; }
        public string PriceDifference { get; set; }
        public string BrandId { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// BitmapImage is a WPF DispatcherObject; unless frozen, it can only be used on the thread
        /// that created it.
        /// </summary>
        public BitmapImage BrandImage { get; set; }
    }

    /// <summary>
    /// Pairs a brand id with the text shown for its price difference.
    /// </summary>
    public class BrandPriceDifferences
    {
        public string BrandId { get; set; }
        public string DisplayText { get; set; }
    }
}
