/*
 * Pairs a carrier or alliance code with a display name found in the carrier cache at construction,
 * and provides value equality and hashing over that code and name.
 */
using System;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    public sealed class AllianceInformation : IEquatable<AllianceInformation>
    {
        /// <summary>
        /// Tries the code as given, then with "/" in front: for "AB" the lookups are "AB", then
        /// "/AB". Code is stored first, so when neither lookup finds a carrier the object keeps its
        /// code and Name stays null.
        /// </summary>
        public AllianceInformation(string code)
        {
            Code = code;
            var carrier = Fenvato.TravelData.Cache.CacheHelper.GetCarrier(code);
            if (carrier == null)
            {
                carrier = Fenvato.TravelData.Cache.CacheHelper.GetCarrier("/" + code);
                if (carrier == null)
                {
                    return;
                }
            }
            Name = carrier.Name;
        }

        public string Code { get; set; }

        public string Name { get; set; }

        #region IEquatable<AllianceInformation> Members

        public bool Equals(AllianceInformation other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // string.Equals is ordinal and case-sensitive, and two null names count as equal.
            return string.Equals(Code, other.Code) && string.Equals(Name, other.Name);
        }
        #endregion

        #region Object override

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is AllianceInformation && Equals((AllianceInformation)obj);
        }

        /// <summary>
        /// Hashes the same two fields that Equals compares. Both have public setters, so changing
        /// one after the object is in a hash-based collection changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = Code != null ? Code.GetHashCode() : 0;
                return (hash * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }

        #endregion
    }
}
