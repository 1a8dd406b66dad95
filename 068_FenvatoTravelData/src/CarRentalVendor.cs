using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// An object which contains data about the Provider of a car rental. That is, the company who offers the car rental as part of their service.
    /// </summary>
    public sealed class CarRentalVendor : IEquatable<CarRentalVendor>
    {
        /// <summary>
        /// A single list shared by the whole process, filled on the first read of AllCarVendors.
        /// The check and fill are not guarded by a lock.
        /// </summary>
        private static ReadOnlyCollection<CarRentalVendor> _carVendorsCollection;

        #region public properties

        /// <summary>
        /// Gets the IATA code of the official supplier of the car rental product. 
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets or sets the short name.
        /// </summary>
        /// <value>
        /// The short name.
        /// </value>
        public string ShortName { get; set; }

        /// <summary>
        /// Gets the vendor's full name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Vendor's code and name concatenated into a single line, separated by a '-'
        /// </summary>
        public string Description
        {
            // If Name is null the result still has the code and separator, for example "ZE - ".
            get { return Code + " - " + Name; }
        }

        /// <summary>
        /// Gets the dataset of all car rental vendors.
        /// </summary>
        /// <value>
        /// All car vendors.
        /// </value>
        public static ReadOnlyCollection<CarRentalVendor> AllCarVendors
        {
            get
            {
                // The cache is read only once. Later changes to the cached vendor rows do not show
                // up in this list.
                if (_carVendorsCollection == null)
                {
                    var carVendorRows = Cache.CacheHelper.GetCarVendors();
                    // The private row constructor is used here, so each vendor takes its code as
                    // stored in the row, without trimming.
                    _carVendorsCollection = new ReadOnlyCollection<CarRentalVendor>(carVendorRows.Select(row => new CarRentalVendor(row)).ToList());
                }

                return _carVendorsCollection;
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CarRentalVendor"/> class.
        /// </summary>
        /// <param name="code">The IATA code of the vendor.</param>
        public CarRentalVendor(string code)
        {
            // The length is checked before trimming, so a code like " AB" passes and is stored as
            // "AB". The message says two characters, but three are accepted.
            if (string.IsNullOrEmpty(code) || code.Length < 2 || code.Length > 3)
            {
                throw new ArgumentException("Code must be two characters", "code");
            }

            Code = code.Trim();
            // The lookup uses the trimmed code. A vendor that is not found keeps its code, and its
            // names stay null.
            var carVendorRow = Cache.CacheHelper.GetCarVendor(Code);
            if (carVendorRow == null)
            {
                return;
            }

            ShortName = carVendorRow.ShortName;
            Name = carVendorRow.Name;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CarRentalVendor"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="shortName">The short name.</param>
        /// <param name="code">The IATA code of the vendor.</param>
        public CarRentalVendor(string code, string shortName, string name)
        {
            // Same length rule as the single-code constructor. The names are taken exactly as
            // passed, and the cache is not consulted.
            if (string.IsNullOrEmpty(code) || code.Length < 2 || code.Length > 3)
            {
                throw new ArgumentException("Code must be two characters", "code");
            }

            Code = code.Trim();
            ShortName = shortName;
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CarRentalVendor"/> class.
        /// </summary>
        /// <param name="carVendorRow">A data row holding the name, shortname and IATA code of the vendor.</param>
        private CarRentalVendor(Cache.CacheDataset.CarVendorsRow carVendorRow)
        {
            // A null row leaves Code, ShortName and Name all null. The instance is built, but it
            // carries no data.
            if (carVendorRow == null)
            {
                return;
            }

            Code = carVendorRow.Code;
            ShortName = carVendorRow.ShortName;
            Name = carVendorRow.Name;
        }
        #endregion

        #region methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Code, Name);
        }

        /// <summary>
        /// Check vendors for equality
        /// </summary>
        /// <param name="other">A CarRentalVendor</param>
        /// <returns>
        /// True if the vendors are the same.
        /// </returns>
        public bool Equals(CarRentalVendor other)
        {
            if (other == null)
            {
                return false;
            }

            // Description is made from Code and Name, so comparing it adds nothing beyond those
            // two fields.
            return Object.Equals(Code, other.Code) && Object.Equals(Description, other.Description) &&
                Object.Equals(Name, other.Name) && Object.Equals(ShortName, other.ShortName);
        }
        public override bool Equals(object obj)
        {
            var vendor = obj as CarRentalVendor;
            if (vendor == null)
            {
                // A null or non-vendor object gives false, unless it is this same reference, which
                // it cannot be when the cast failed.
                return (object)this == obj; // comparing references
            }

            return Equals(vendor);
        }

        /// <summary>
        /// Returns a hash code built from the same fields that Equals compares.
        /// </summary>
        /// <returns>
        /// A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (Code == null ? 0 : Code.GetHashCode());
                hash = hash * 31 + (Name == null ? 0 : Name.GetHashCode());
                hash = hash * 31 + (ShortName == null ? 0 : ShortName.GetHashCode());
                return hash;
            }
        }
        #endregion
    }
}
