using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Defines the vehicle transmission type.
    /// </summary>
    public sealed class VehicleTransmission
    {
        #region Fields

        /// <summary>
        /// Filled from the cache on the first read of AllVehicleTransmission and reused afterwards,
        /// so later cache changes are not seen.
        /// </summary>
        private static ReadOnlyCollection<VehicleTransmission> _vehicleTransmissionCollection;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the vehicle transmission code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets the vehicle transmission description.
        /// </summary>
        public string Description
        {
            get
            {
                // string.Format renders a null Name as empty, so a code "A" with no name gives "A
                // - ".
                return string.Format("{0} - {1}", this.Code, this.Name);
            }
        }

        /// <summary>
        /// Gets or sets the vehicle transmission hame.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Gets the all vehicle transmission.
        /// </summary>
        /// <value>
        /// The all vehicle transmission.
        /// </value>
        public static ReadOnlyCollection<VehicleTransmission> AllVehicleTransmission
        {
            get
            {
                if (_vehicleTransmissionCollection == null)
                {
                    // Rows with a null or empty CODE are dropped, so the list can be shorter than
                    // the cache table. Name is copied as is and may be null.
                    IEnumerable<CacheDataset.Car_Transmission_CodeRow> transCodes = CacheHelper.GetAllVehicleTransmission();

                    _vehicleTransmissionCollection = new ReadOnlyCollection<VehicleTransmission>(
                        transCodes.Where(x => !string.IsNullOrEmpty(x.CODE))
                        .Select(row => new VehicleTransmission()
                        {
                            Code = row.CODE,
                            Name = row.Name
                        }).ToList());
                }

                // Code and Name have public setters, so a change to an item in this shared list is
                // seen by every later reader.
                return _vehicleTransmissionCollection;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleTransmission"/> class.
        /// </summary>
        public VehicleTransmission()
        {
        }

        #endregion
    }
}
