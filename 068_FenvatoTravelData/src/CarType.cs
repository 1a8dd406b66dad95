using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a type of car rental.
    /// </summary>
    /// <remarks>
    /// <para>A CarType is normally identified by a Pseudo Type Code.  In this case,
    /// <see cref="CarSize"/>, <see cref="CarCategory"/>,
    /// <see cref="CarTransmissionAndDrive"/> and
    /// <see cref="CarFuelAndAirConditioning"/> are all <see langword="null"/>.</para>
    /// <para>In some cases, the vendor information request does not return a Pseudo Type
    /// Code.  In this case, <see cref="PseudoTypeCode"/> is <see langword="null"/> and
    /// the <see cref="CarType"/> is represented by
    /// <see cref="CarSize"/>, <see cref="CarCategory"/>,
    /// <see cref="CarTransmissionAndDrive"/> and
    /// <see cref="CarFuelAndAirConditioning"/>.</para>
    /// </remarks>
    public sealed class CarType : IEquatable<CarType> {
        /// <summary>
        /// Initializes a new instance of the CarType class.
        /// </summary>
        /// <param name="pseudoCarType">Pseudo Type Code.</param>
        /// <exception cref="ArgumentNullException"><paramref name="pseudoCarType"/> is <see langword="null"/>.</exception>
        public CarType(string pseudoCarType) {
            // Only the code is required; a code with no cached row is still accepted and leaves
            // Description null.
            if (pseudoCarType == null) {
                throw new ArgumentNullException("pseudoCarType");
            }
            this.PseudoTypeCode = pseudoCarType;

            // Get car type.
            CacheDataset.CarTypeRow carType = CacheHelper.GetCarType(pseudoCarType);
            // The cache lookup can miss, so Description stays null rather than failing
            // construction.
            if (carType != null) {
                this.Description = carType.Name;
            }
        }

        /// <summary>
        /// Initializes a new instance of the CarType class.
        /// </summary>
        /// <param name="carSize"><see cref="CarSize"/> enumeration value.</param>
        /// <param name="carCategory"><see cref="CarCategory"/> enumeration value.</param>
        /// <param name="carTransmissionAndDrive"><see cref="CarTransmissionAndDrive"/> enumeration value.</param>
        /// <param name="carFuelAndAirConditioning"><see cref="CarFuelAndAirConditioning"/> enumeration value.</param>
        public CarType(CarSize carSize, CarCategory carCategory, CarTransmissionAndDrive carTransmissionAndDrive, 
                       CarFuelAndAirConditioning carFuelAndAirConditioning) {
            // Clearing the code marks this instance as described by the four enumeration values
            // instead of a Pseudo Type Code.
            this.PseudoTypeCode = null;
            this.CarSize = carSize;
            this.CarCategory = carCategory;
            this.CarTransmissionAndDrive = carTransmissionAndDrive;
            this.CarFuelAndAirConditioning = carFuelAndAirConditioning;
        }

        /// <summary>
        /// Gets the Pseudo Type Code.
        /// </summary>
        public string PseudoTypeCode { get; set; }

        /// <summary>
        /// Gets the description of the car type.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the car size.
        /// </summary>
        public CarSize CarSize { get; private set; }

        /// <summary>
        /// Gets the car category.
        /// </summary>
        public CarCategory CarCategory { get; private set; }

        /// <summary>
        /// Gets the car transmission and drive.
        /// </summary>
        public CarTransmissionAndDrive CarTransmissionAndDrive { get; private set; }

        /// <summary>
        /// Gets the car fuel and air condition.
        /// </summary>
        public CarFuelAndAirConditioning CarFuelAndAirConditioning { get; private set; }

        /// <summary>
        /// Search for CarType by name.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="allowPartialMatch">Specifies whether to match a part of a name.</param>
        /// <returns>A collection of <see cref="CarType"/> instances.</returns>
        /// <remarks>The search is case-insensitive.</remarks>
        public static ReadOnlyCollection<CarType> Search(string name, bool allowPartialMatch) {
            // Each match is rebuilt through the string constructor, so every result makes its own
            // cache lookup for its description.
            IEnumerable<CacheDataset.CarTypeRow> carTypeList = CacheHelper.GetCarTypeWithNameMatch(name, allowPartialMatch);
            List<CarType> carTypes = new List<CarType>();
            foreach (CacheDataset.CarTypeRow carType in carTypeList) {
                carTypes.Add(new CarType(carType.Code));
            }
            // Return collection of matches.
            return carTypes.AsReadOnly();
        }

        /// <summary>
        /// Returns the <see cref="PseudoTypeCode"/> as a string representation of the <see cref="CarType"/>.
        /// </summary>
        /// <returns><see cref="PseudoTypeCode"/>.</returns>
        public override string ToString() {
            // An empty code falls through as well, so an instance built from enumeration values
            // prints the type name instead of an empty string.
            if (!String.IsNullOrEmpty(this.PseudoTypeCode)) {
                return this.PseudoTypeCode;
            } else {
                return base.ToString();
            }
        }

        #region IEquatable implementation
        #region Equals(CarType other)
        /// <summary>
        /// Description takes part in the comparison, so two instances with the same code compare
        /// unequal if one was built when the cache held a different name.
        /// </summary>
        public bool Equals(CarType other) {
            if (other == null) {
                return false;
            }
            return Object.Equals(this.CarCategory, other.CarCategory)
                && Object.Equals(this.CarFuelAndAirConditioning, other.CarFuelAndAirConditioning)
                && Object.Equals(this.CarSize, other.CarSize)
                && Object.Equals(this.CarTransmissionAndDrive, other.CarTransmissionAndDrive)
                && Object.Equals(this.PseudoTypeCode, other.PseudoTypeCode)
                && Object.Equals(this.Description, other.Description);
        }
        #endregion // End of Equals(CarType other) region

        #region Equals(object obj) method
        /// <summary>
        /// Implements <see cref="IEquatable"/>
		/// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>True if object is of the same type and equal content, else false.</returns>
        public override bool Equals(object obj) {
            // A non-CarType argument only matches itself by reference, which for a non-null
            // CarType this is always false.
            var item = obj as CarType;
            if (item == null) {
                return Object.ReferenceEquals(this, obj);
            }
            return this.Equals(item);
        }
        #endregion //End of Equals(object obj)

        /// <summary>
        /// Returns a hash code consistent with <see cref="Equals(CarType)"/>.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode() {
            EqualityComparer<object> comparer = EqualityComparer<object>.Default;
            unchecked {
                int hash = 17;
                hash = hash * 31 + comparer.GetHashCode(this.CarCategory);
                hash = hash * 31 + comparer.GetHashCode(this.CarFuelAndAirConditioning);
                hash = hash * 31 + comparer.GetHashCode(this.CarSize);
                hash = hash * 31 + comparer.GetHashCode(this.CarTransmissionAndDrive);
                hash = hash * 31 + comparer.GetHashCode(this.PseudoTypeCode);
                hash = hash * 31 + comparer.GetHashCode(this.Description);
                return hash;
            }
        }
        #endregion //End of IEquatable implementation
    }
}
