using Fenvato.TravelData.Cache;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Air vendor.
    /// </summary>
    public sealed class AirVendor : IEquatable<AirVendor>
    {
        #region Properties

        /// <summary>
        /// Gets a three letter code for general comparison.
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets or sets the shortname.
        /// </summary>
        /// <value>The shortname.</value>
        public string ShortName { get; internal set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets or sets the long name.
        /// </summary>
        /// <value>The long name.</value>
        public string LongName { get; internal set; }

        /// <summary>
        /// Gets a description from the code and the name.
        /// </summary>
        public string Description { get { return Code + " - " + Name; } }

        /// <summary>
        /// Gets a description from the code and the long name.
        /// </summary>
        public string LongDescription { get { return Code + " - " + LongName; } }

        /// <summary>
        /// VendorType is set only when a cache row is found, and it is not part of equality or the
        /// hash code.
        /// </summary>
        public string VendorType { get; internal set; }

        /// <summary>
        /// IsAchCarrier takes part in both Equals and GetHashCode.
        /// </summary>
        public bool IsAchCarrier
        {
            get;set;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Construct an AirVendor.
        /// </summary>
        /// <param name="code">The code for the vendor, up to three characters.</param>
        /// <exception cref="System.ArgumentException">Thrown if the code is null or empty, or is longer than 3 characters.</exception>
        public AirVendor(string code)
        {
            // A null code throws NullReferenceException here, before the validation below can run.
            // Surrounding whitespace is trimmed before the length check, so " AB " is accepted as
            // "AB".
            Code = code.Trim();
            // After trimming, the code must be between one and three characters long.
            if (string.IsNullOrEmpty(Code) || Code.Length > 3)
            {
                throw new ArgumentException("Code must be one or three characters", "code");
            }

            CacheDataset.CarrierRow row = CacheHelper.GetCarrier(Code);
            if (row == null)
            {
                // When the carrier is not in the cache, all three names fall back to the code, so
                // Description becomes, for example, "XY - XY".
                Name = ShortName = LongName = Code;
                return;
            }

            ShortName = row.ShortName;
            // Name is taken from the row's short name, while LongName comes from the row's full
            // name.
            Name = row.ShortName;
            LongName = row.Name;

            VendorType = row.Type;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a textual representation of the vendor.
        /// </summary>
        /// <returns>Concatenated code dash shortname with no leading or trailing white space.</returns>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Code, Name);
        }

        /// <summary>
        /// Returns a textual representation of the vendor, using the long name.
        /// </summary>
        /// <returns>Concatenated code dash longname with no leading or trailing white space.</returns>
        public string ToLongString()
        {
            return string.Format("{0} - {1}", Code, LongName);
        }

        #endregion

        #region IEquatable<Vendor> Members

        /// <summary>
        /// Description is built from Code and Name, so comparing it adds nothing beyond comparing
        /// those two properties.
        /// </summary>
        public bool Equals(AirVendor other)
        {
            if (other == null)
            {
                return false;
            }

            return
                Code == other.Code &&
                Description == other.Description &&
                Name == other.Name &&
                ShortName == other.ShortName &&
                LongName == other.LongName &&
                IsAchCarrier == other.IsAchCarrier;
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Because the class is sealed, a matching type means the argument is an AirVendor, so
            // the cast below never yields null here.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            AirVendor other = obj as AirVendor;

            if (other == null)
            {
                return false;
            }

            return
                other.Code == Code &&
                other.Name == Name &&
                other.ShortName == ShortName &&
                other.LongName == LongName &&
                other.IsAchCarrier == IsAchCarrier;
        }

        /// <summary>
        /// The hash uses exactly the fields compared by Equals(object), so vendors that are equal
        /// always hash the same. Each step multiplies the running value by 13 and adds the next
        /// field's hash; unchecked int overflow simply wraps.
        /// </summary>
        public override int GetHashCode()
        {
            int val = 5;
            val = (val * 13) + (Code != null ? Code.GetHashCode() : 0);
            val = (val * 13) + (Name != null ? Name.GetHashCode() : 0);
            val = (val * 13) + (ShortName != null ? ShortName.GetHashCode() : 0);
            val = (val * 13) + (LongName != null ? LongName.GetHashCode() : 0);
            val = (val * 13) + (IsAchCarrier.GetHashCode());

            return val;
        }

        #endregion

        /// <summary>
        /// Performs a search on vendor names
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <param name="allowPartialMatch">If true, the name passed is a substring to search for in the names</param>
        /// <returns>Returns a list of vendors that match.</returns>
        public static ReadOnlyCollection<AirVendor> Search(string name, bool allowPartialMatch)
        {
            // Rows with a blank code are dropped, because the AirVendor constructor would throw
            // for them.
            IEnumerable<CacheDataset.CarrierRow> rows = CacheHelper.GetVendorsWithNameMatch(name, allowPartialMatch);
            // The constructor already looks the code up in the cache; the initializer then
            // overwrites the names with the matched row's values, and VendorType keeps whatever
            // the constructor found.
            List<AirVendor> vendors = rows.Where(row => !String.IsNullOrWhiteSpace(row.Code)).Select(row => new AirVendor(row.Code) { LongName = row.Name, Name = row.ShortName, ShortName = row.ShortName }).ToList();

            return vendors.AsReadOnly();
        }
    }
}
