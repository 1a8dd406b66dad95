/*
 * Represents a vehicle category read from the cache as a code and a name. A shared list of all
 * categories is built once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    public sealed class VehicleCategory
    {
        /// <summary>
        /// Shared by every caller once it is loaded.
        /// </summary>
        private static ReadOnlyCollection<VehicleCategory> _vehicleCategoryCollection;

        public string Code { get; set; }

        /// <summary>
        /// Joins code and name, for example Code "IC" and Name "Intermediate" give "IC -
        /// Intermediate".
        /// </summary>
        public string Description
        {
            get { return string.Format("{0} - {1}", Code, Name); }
        }

        public string Name { get; set; }

        /// <summary>
        /// The first read queries the cache and drops rows whose CODE is null or empty. ToList
        /// fixes the result, so later reads reuse it without querying again.
        /// </summary>
        public static ReadOnlyCollection<VehicleCategory> AllVehicleCategory
        {
            get
            {
                if (_vehicleCategoryCollection == null)
                {
                    IEnumerable<CacheDataset.Car_Category_CodeRow> vehicleCategoryRows =
                        CacheHelper.GetAllVehicleCategory();

                    _vehicleCategoryCollection = new ReadOnlyCollection<VehicleCategory>(
                        vehicleCategoryRows
                            .Where(x => !string.IsNullOrEmpty(x.CODE))
                            .Select(row => new VehicleCategory
                            {
                                Code = row.CODE,
                                Name = row.Name
                            })
                            .ToList());
                }

                return _vehicleCategoryCollection;
            }
        }
    }
}
