/*
 * Represents a vehicle size read from the cache as a code and a name. A shared list of all sizes
 * is built once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    public sealed class VehicleSize
    {
        /// <summary>
        /// Shared by every caller once it is loaded.
        /// </summary>
        private static ReadOnlyCollection<VehicleSize> _vehicleSizeCollection;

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
        public static ReadOnlyCollection<VehicleSize> AllVehicleSize
        {
            get
            {
                if (_vehicleSizeCollection == null)
                {
                    IEnumerable<CacheDataset.Car_Size_CodeRow> vehicleSizeRows = CacheHelper.GetAllVehicleSize();

                    _vehicleSizeCollection = new ReadOnlyCollection<VehicleSize>(
                        vehicleSizeRows
                            .Where(x => !string.IsNullOrEmpty(x.CODE))
                            .Select(row => new VehicleSize
                            {
                                Code = row.CODE,
                                Name = row.Name
                            })
                            .ToList());
                }

                return _vehicleSizeCollection;
            }
        }
    }
}
