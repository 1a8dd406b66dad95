/*
 * Represents a vehicle fuel type read from the cache as a code and a name. A shared list of all
 * types is built once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    public sealed class VehicleFuel
    {
        /// <summary>
        /// Shared by every caller once it is loaded.
        /// </summary>
        private static ReadOnlyCollection<VehicleFuel> _vehicleFuelCollection;

        public string Code { get; set; }

        /// <summary>
        /// Joins code and name as "Code - Name".
        /// </summary>
        public string Description
        {
            get { return string.Format("{0} - {1}", Code, Name); }
        }

        public string Name { get; set; }

        /// <summary>
        /// The first read queries the cache and skips rows whose CODE is null or empty, so such
        /// rows never appear. Later reads reuse the stored list.
        /// </summary>
        public static ReadOnlyCollection<VehicleFuel> AllVehicleFuel
        {
            get
            {
                if (_vehicleFuelCollection == null)
                {
                    IEnumerable<CacheDataset.Car_Fuel_TypeRow> vehicleFuelRows = CacheHelper.GetAllVehicleFuel();

                    _vehicleFuelCollection = new ReadOnlyCollection<VehicleFuel>(
                        vehicleFuelRows
                            .Where(x => !string.IsNullOrEmpty(x.CODE))
                            .Select(row => new VehicleFuel
                            {
                                Code = row.CODE,
                                Name = row.Name
                            })
                            .ToList());
                }

                return _vehicleFuelCollection;
            }
        }
    }
}
