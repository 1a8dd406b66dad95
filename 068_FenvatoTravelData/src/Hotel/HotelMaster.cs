/*
 * Represents a hotel property as an id and name taken from the cached hotel master rows. The
 * public constructor checks an id and looks up its long name. The private row constructor backs
 * the full property list and the name and id searches. The full list is built lazily into a static
 * field and reused afterwards, while each search builds a new list. Equality and hashing use both
 * the id and the name.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData.Hotel
{
    /// <summary>
    /// Represents a single Hotel Property
    /// </summary>
    public sealed class HotelMaster : IEquatable<HotelMaster>
    {
        #region Private Members

        private static ReadOnlyCollection<HotelMaster> _hotelProperties;

        #endregion Private Members

        #region Constructors


        public HotelMaster(String propertyID)
        {
            // The id is trimmed before validation, so " AB123 " passes as "AB123"; after trimming
            // it must be exactly five characters.
            PropertyId = propertyID.Trim();

            if (String.IsNullOrEmpty(PropertyId) || PropertyId.Length != 5)
            {
                throw new ArgumentException("property id must be of five characters", "property id");
            }

            var hotelMasterRow = CacheHelper.GetHotelProperty(PropertyId);
            if (hotelMasterRow == null)
            {
                // On a cache miss the name falls back to the id, and both take the argument as
                // passed in, untrimmed.
                PropertyName = PropertyId = propertyID;
                return;
            }
            PropertyName = hotelMasterRow.PropertyLongName;
        }

        private HotelMaster(CacheDataset.HotelMasterRow hotelMasterRow)
        {
            // A null row leaves both properties null.
            if (hotelMasterRow == null)
            {
                return;
            }

            PropertyId = hotelMasterRow.PropertyID;
            PropertyName = hotelMasterRow.PropertyLongName;
        }

        #endregion Constructors

        #region Public Members

        public string PropertyId { get; internal set; }
        public string PropertyName { get; internal set; }

        /// <summary>
        /// Get the description of the Hotel Property of the format PropertyId - PropertyName
        /// </summary>
        public string Description
        {
            get
            {
                return PropertyId + " - " + PropertyName;
            }
        }

        public static ReadOnlyCollection<HotelMaster> AllHotelProperties
        {
            get
            {
                // Built on first access and reused after that, so rows added to the cache later do
                // not appear here.
                if (_hotelProperties == null)
                {
                    var rows = CacheHelper.GetAllHotels();
                    _hotelProperties = new ReadOnlyCollection<HotelMaster>(rows.Select(row => new HotelMaster(row)).ToList());
                }
                return _hotelProperties;
            }
        }

        /// <summary>
        /// overrides Object.ToString to return info in PropertyId - PropertyName format.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return PropertyId + " - " + PropertyName;
        }

        /// <summary>
        /// Checks for a HotelMaster object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(HotelMaster other)
        {
            if (other == null)
            {
                return false;
            }
            // String == compares ordinally and is case-sensitive, so ids differing only in case
            // are unequal.
            return (PropertyId == other.PropertyId && PropertyName == other.PropertyName);
        }

        public override bool Equals(object obj)
        {
            // The exact type check rejects any other type before the cast.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }

            var hotelMaster = obj as HotelMaster;
            if (hotelMaster == null)
            {
                return false;
            }
            return (hotelMaster.PropertyId == PropertyId && hotelMaster.PropertyName == PropertyName);
        }

        public override int GetHashCode()
        {
            // Combines both hashes as (17 * 23 + idHash) * 23 + nameHash; arithmetic is unchecked
            // by default, so overflow wraps instead of throwing.
            int result = 17;
            result = result * 23 + PropertyId.GetHashCode();
            result = result * 23 + PropertyName.GetHashCode();
            return result;
        }

        /// <summary>
        /// Search the cache for hotel properties property names
        /// </summary>
        /// <param name="name"></param>
        /// <param name="allowPartialMatch"></param>
        /// <returns></returns>
        public static ReadOnlyCollection<HotelMaster> SearchByPropertyName(string name, bool allowPartialMatch)
        {
            // Each matching row is wrapped by the private constructor; unlike AllHotelProperties,
            // the result is not cached.
            var rows = CacheHelper.GetHotelsWithNameMatch(name, allowPartialMatch);
            return new ReadOnlyCollection<HotelMaster>(rows.Select(row => new HotelMaster(row)).ToList());
        }

        /// <summary>
        /// Search the cache for properties containg the property id will be searched
        /// </summary>
        /// <param name="propertId">Partial property id</param>
        /// <param name="allowPartialMatch">allows partial match of the property id</param>
        public static ReadOnlyCollection<HotelMaster> SearchByPropertyId(string propertId, bool allowPartialMatch)
        {
            var rows = CacheHelper.GetHotelsWithPropertyIDMatch(propertId, allowPartialMatch);
            return new ReadOnlyCollection<HotelMaster>(rows.Select(row => new HotelMaster(row)).ToList());
        }
        #endregion Public Members
    }
}
