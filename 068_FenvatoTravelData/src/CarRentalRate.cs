using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Container class to represent a Car Rental Rate.
    /// </summary>
    public sealed class CarRentalRate : IEquatable<CarRentalRate>
    {
        /// <summary>
        /// Specifies an ISO 4217 unit under which the monetary values SHALL be interpreted.
        /// </summary>
        public Currency Currency
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the total rate amount for a single unit of the rate type.
        /// </summary>
        public double UnitRateAmount
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the rate type.
        /// </summary>
        public CarRateType RateType
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies that the rate includes an unlimited amount of mileage.
        /// </summary>
        public bool IncludedMileagePerDayIsUnlimited
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the price per addition distance unit traveled beyond the included mileage.
        /// </summary>
        public double ExtraMileageRate
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the distance unit that the <see cref="CarRentalRate.IncludedMileagePerDay"/> property is expressed in.  For unlimited mileage, this value SHALL be equal to <see cref="DistanceUnit.None"/>.
        /// </summary>
        public DistanceUnit IncludedMileagePerDayUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the amount of distance units included in the rate per day.  Total allowable distance = Specified Distance Units * Qty.
        /// </summary>
        public int IncludedMileagePerDay
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the other rate is the same as this rate.
        /// </summary>
        /// <param name="other">The other rate to compare for.</param>
        /// <returns><code>true</code> if the rate is true; else <code>false</code>.</returns>
        public bool Equals(CarRentalRate other)
        {
            // A null rate is never equal to this one.
            if (other == null)
            {
                return false;
            }

            // Every property is compared, IncludedMileagePerDay included.
            // The doubles are compared exactly, so 0.1 + 0.2 does not equal 0.3.
            return
                Equals(IncludedMileagePerDay, other.IncludedMileagePerDay) &&
                Equals(ExtraMileageRate, other.ExtraMileageRate) &&
                Equals(RateType, other.RateType) &&
                Equals(UnitRateAmount, other.UnitRateAmount) &&
                Equals(Currency, other.Currency) &&
                Equals(IncludedMileagePerDayUnit, other.IncludedMileagePerDayUnit) &&
                Equals(IncludedMileagePerDayIsUnlimited, other.IncludedMileagePerDayIsUnlimited);
        }
        /// <summary>
        /// Any argument that is not a CarRentalRate, null included, falls back to a reference
        /// comparison with this instance, so the result is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var rate = obj as CarRentalRate;
            if (rate == null)
            {
                return this == obj;
            }

            return Equals(rate);
        }
    }
}
