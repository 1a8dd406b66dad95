using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;
using M = Fenvato.TravelData.Cache.CacheDataset;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A car rental rate category read from the local cache. The shared list below is built on the
    /// first read and then kept for the life of the process.
    /// </summary>
    public class CarRateCategories

    {
        private static ReadOnlyCollection<CarRateCategories> _carRateCategoriesCollection;

        /// <summary>
        /// Gets or sets Specifies the Car Rental rate category code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        /// <remarks></remarks>
        public string Code { get; set; }

        /// <summary>
        /// Car Rate Category Code - Car Rate Category Description
        /// </summary>
        public string Description
        {
            // Joins code and name, e.g. Code "A" and Name "Daily" gives "A - Daily". A null part
            // shows as empty, so the result is " - Daily".
            get { return $"{Code} - {Name}"; }
        }

        /// <summary>
        /// Specifies the Car Rental rate category name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        public static ReadOnlyCollection<CarRateCategories> AllRateCategories
        {
            get
            {
                // Built once only. Later changes to the cache are not picked up by this list.
                if (_carRateCategoriesCollection == null)
                {
                    var carRateCategories = CacheHelper.GetAllRateCategory();

                    // Rows with a null or empty CODE are dropped before the list is built.
                    _carRateCategoriesCollection = new ReadOnlyCollection<CarRateCategories>(
                        carRateCategories.Where(x=>!string.IsNullOrEmpty(x.CODE)).Select(
                           row =>
                           new CarRateCategories()
                               {
                                   Code = row.CODE,
                                   Name = row.Name
                               }).ToList());

                    // Re-sorted by Name only when at least one row survived. An empty cache leaves
                    // an empty list, not null.
                    if (_carRateCategoriesCollection != null && _carRateCategoriesCollection.Any())
                    {
                        // This will sort the Car Rate Category by Name
                        _carRateCategoriesCollection = new ReadOnlyCollection<CarRateCategories>(
                            (from item in _carRateCategoriesCollection orderby item.Name select item).ToList());
                    }
                }

                return _carRateCategoriesCollection;
            }
        }
    }
}
