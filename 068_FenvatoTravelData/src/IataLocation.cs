using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData {
    #region namespace declaration
    using Helpers;
    #endregion

    /// <summary>
    /// Represents an airport code and the associated information, such as the city code,
    /// city name, airport name, country, and so on.
    /// </summary>
    public class IataLocation : ICloneable {
        /// <summary>
        /// Initializes a new instance of the IataLocation class.
        /// </summary>
        /// <param name="code">IATA code.</param>
        /// <param name="locationType">Location type.</param>
        /// <remarks>
        /// Provided for compatibility with other Fenvato Worldspan libraries.
        /// </remarks>
        public IataLocation(String code, LocationType locationType) {
            // The code is stored even when no cached row matches, leaving the other fields at
            // their defaults.
            this.Code = code;
            CacheDataset.LocationRow row = CacheHelper.GetAirport(code, locationType);
            if (row != null) {
                this.IsAirport = row.IsAirport;
                this.Name = row.Name;
                this.CityCode = row.CityCode;
                this.CityName = row.CityName;
                // State fields are only copied when they are non-empty, so a missing state stays
                // null instead of empty.
                if (!String.IsNullOrEmpty(row.StateCode)) {
                    this.StateCode = row.StateCode;
                }
                if (!String.IsNullOrEmpty(row.StateName)) {
                    this.StateName = row.StateName;
                }
                this.CountryCode = row.CountryCode;
                this.CountryName = row.CountryName;
                this.Latitude = row.Latitude;
                this.Longitude = row.Longitude;
                this.MetroCode = row.MetroCode;
            }
        }

        /// <summary>
        /// Initializes a new instance of the IataLocation class for the airport <paramref name="code"/>.
        /// </summary>
        /// <param name="code">IATA code.</param>
        public IataLocation(String code)
            : this(code, LocationType.Airport) {
        }

        /// <summary>
        /// Rail stations are looked up by carrier and code joined with "=", so carrier "XX" and
        /// code "ABC" match "XX=ABC".
        /// </summary>
        public IataLocation(String code, LocationType locationType, string carrier) {
            this.Code = code;
            // This scans the whole station list on each call, and only the first match is used.
            var rail = CacheHelper.GetRailStation().Where(x => x.VendorStationCode == carrier + "=" + code)
                .FirstOrDefault();
            if (rail != null) {
                this.IsAirport = false;
                this.Name = rail.StationName;
                // The fields the rail row lacks are set to empty strings instead of null, so
                // Equals will not match an airport built with null in those fields.
                this.CityCode = "";
                this.CityName = "";
                if (!String.IsNullOrEmpty(rail.StateCode)) {
                    this.StateCode = rail.StateCode;
                }
                this.StateName = "";
                this.CountryCode = rail.CountryCode;
                this.CountryName = "";
                this.Latitude = rail.Latitude;
                this.Longitude = rail.Longitude;
                this.MetroCode = "";
            }
        }

        /// <summary>
        /// Used only by Clone, so copies skip the cache lookup.
        /// </summary>
        private IataLocation() {
        }

        /// <summary>
        /// Gets the IATA code.
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets the name of the departing airport.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the location is an airport.
        /// </summary>
        public bool IsAirport { get; internal set; }

        /// <summary>
        /// Gets the city code.
        /// </summary>
        public string CityCode { get; internal set; }

        /// <summary>
        /// Gets the city name.
        /// </summary>
        public string CityName { get; internal set; }

        /// <summary>
        /// Gets the code that identifies the city for which car rentals, hotels, and so
        /// on, are located.
        /// </summary>
        public string MetroCode { get; internal set; }

        /// <summary>
        /// Gets the two-letter state code.
        /// </summary>
        public string StateCode { get; internal set; }

        /// <summary>
        /// Gets the state name.
        /// </summary>
        public string StateName { get; internal set; }

        /// <summary>
        /// Gets the two-letter country code.
        /// </summary>
        public string CountryCode { get; internal set; }

        /// <summary>
        /// Gets the name of the country.
        /// </summary>
        public string CountryName { get; internal set; }

        /// <summary>
        /// Gets the latitude.
        /// </summary>
        public double Latitude { get; internal set; }

        /// <summary>
        /// Gets the longitude.
        /// </summary>
        public double Longitude { get; internal set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description { get { return this.CountryCode + " - " + this.CountryName; } }

        /// <summary>
        /// Return every location with a type equal to Airports or Cities.
        /// </summary>
        /// <param name="locationType">Location type.</param>
        /// <returns>
        /// A list of IataLocation objects with the electronically available IATA code
        /// from the QG screen.
        /// </returns>
        public static ReadOnlyCollection<IataLocation> Search(LocationType locationType) {
            IEnumerable<CacheDataset.LocationRow> locationList = CacheHelper.GetLocationsByType(locationType);
            List<IataLocation> locations = new List<IataLocation>();
            foreach (CacheDataset.LocationRow location in locationList) {
                // Rebuilding each result through the constructor repeats the cache lookup for
                // every row.
                locations.Add(new IataLocation(location.Code, location.IsAirport ? LocationType.Airport : LocationType.City));
            }
            // Return collection of matches.
            return locations.AsReadOnly();
        }

        /// <summary>
        /// Search for locations by name.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="allowPartialMatch">Specifies whether to match a part of a name.</param>
        /// <returns>A collection of TravelLocation objects.</returns>
        /// <remarks>The search is case-insensitive.</remarks>
        public static ReadOnlyCollection<IataLocation> Search(string name, bool allowPartialMatch) {
            IEnumerable<CacheDataset.LocationRow> locationList = CacheHelper.GetLocationsWithNameMatch(name, allowPartialMatch);
            List<IataLocation> locations = new List<IataLocation>();
            foreach (CacheDataset.LocationRow location in locationList) {
                locations.Add(new IataLocation(location.Code, location.IsAirport ? LocationType.Airport : LocationType.City));
            }
            // Return collection of matches.
            return locations.AsReadOnly();
        }

        /// <summary>
        ///  Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the <see cref="Fenvato.TravelData.IataLocation"/>.
        /// </returns>
        public override int GetHashCode() {
            // Only the code and the airport flag are hashed, which is consistent with Equals
            // because Equals compares those and more.
            return (this.Code + this.IsAirport).GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        /// <remarks>Since all the members are initialized with values from the database,
        /// we don't want to have to query the database again.</remarks>
        public object Clone() {
            // Fields are copied directly from this instance, so the clone matches it even if the
            // cache has changed since.
            return new IataLocation() {
                Code = this.Code,
                IsAirport = this.IsAirport,
                CityCode = this.CityCode,
                CityName = this.CityName,
                CountryCode = this.CountryCode,
                CountryName = this.CountryName,
                Latitude = this.Latitude,
                Longitude = this.Longitude,
                MetroCode = this.MetroCode,
                Name = this.Name,
                StateCode = this.StateCode,
                StateName = this.StateName
            };
        }

        #region IEquatable implementation
        #region Equals(object obj) method
        /// <summary>
        /// Implements <see cref="IEquatable"/>
		/// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>True if object is of the same type and equal content, else false.</returns>
        public override bool Equals(object obj) {
            // Any other non-null type is only equal by reference, which gives false for a non-null
            // argument.
            IataLocation item = obj as IataLocation;
            if (item == null) {
                return Object.ReferenceEquals(this, obj);
            }
            return this.Equals(item);
        }
        #endregion //End of Equals(object obj)

        /// <summary>
        /// Returns the <see cref="Code"/> as a string representation of the <see cref="IataLocation"/>.
        /// </summary>
        /// <returns><see cref="Code"/>.</returns>
        public override string ToString() {
            return this.Code;
        }
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///   <c>true</c> if the current object is equal to the other parameter; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IataLocation other) {
            if (other == null) {
                return false;
            }

            // Every field is compared, so a rail location and an airport with the same code
            // differ.
            if (this.Code == other.Code &&
                this.IsAirport == other.IsAirport &&
                this.CityCode == other.CityCode &&
                this.CityName == other.CityName &&
                this.CountryCode == other.CountryCode &&
                this.CountryName == other.CountryName &&
                this.Latitude.Equals(other.Latitude) &&
                this.Longitude.Equals(other.Longitude) &&
                this.MetroCode == other.MetroCode &&
                this.Name == other.Name &&
                this.StateCode == other.StateCode &&
                this.StateName == other.StateName) {
                return true;
            }
            return false;
        }
        #endregion //End of IEquatable implementation
    }
}
