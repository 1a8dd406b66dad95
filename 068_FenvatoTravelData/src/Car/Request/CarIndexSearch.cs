using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Car.Request
{
    /// <summary>
    /// Car rental location search; call ValidateSearchParameters before sending it.
    /// </summary>
    public sealed class CarIndexSearch
    {
        private DateTime _startDtField;
        private IataLocation _airpField;
        private string _refPtField;
        private DistanceIndication _distDirField;
        private CarPickupLocation _locnCatField;
        private Collection<CarVendorLocation> _specificLocnPrefAryField;
        private CarRentalVendor _carV1Field;
        private CarRentalVendor _carV2Field;
        private CarRentalVendor _carV3Field;

        /// <summary>
        /// DateTime.MinValue, the default, counts as "not set" during validation.
        /// </summary>
        public DateTime StartDt { get { return _startDtField; } set { _startDtField = value; } }

        /// <summary>
        /// Either Airp or RefPt is required; one of the two is enough.
        /// </summary>
        public IataLocation Airp { get { return _airpField; } set { _airpField = value; } }

        public string RefPt { get { return _refPtField; } set { _refPtField = value; } }

        public DistanceIndication DistDir { get { return _distDirField; } set { _distDirField = value; } }

        public CarPickupLocation LocnCat { get { return _locnCatField; } set { _locnCatField = value; } }

        public Collection<CarVendorLocation> SpecificLocnPrefAry { get { return _specificLocnPrefAryField; } set { _specificLocnPrefAryField = value; } }

        /// <summary>
        /// Up to three preferred rental vendors; each slot is optional.
        /// </summary>
        public CarRentalVendor CarV1 { get { return _carV1Field; } set { _carV1Field = value; } }

        public CarRentalVendor CarV2 { get { return _carV2Field; } set { _carV2Field = value; } }

        public CarRentalVendor CarV3 { get { return _carV3Field; } set { _carV3Field = value; } }

        /// <summary>
        /// Ensures that the values set for the car search are valid.  In particular, StartDt/StartDateTime must be set and either an Airport value or a 
        /// reference point value must be set.
        /// </summary>
        /// <returns>None</returns>
        /// <exception cref="InvalidOperationException">Exception thrown when parameter validation is not satisfied</exception>
        public void ValidateSearchParameters()
        {
            // Only the default value is rejected; any other date, even one in the past, passes.
            if (StartDt == DateTime.MinValue)
            {
                throw new InvalidOperationException("Start date must be set.");
            }

            // Only null counts as missing, so an empty RefPt string with Airp null still passes.
            if (Airp == null && RefPt == null)
            {
                throw new InvalidOperationException("The location/reference point must be set.");
            }
        }
    }
}
