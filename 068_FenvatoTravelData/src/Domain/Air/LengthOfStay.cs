using System;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents Length of Stay criteria
    /// </summary>
    public class LengthOfStay : IEquatable<LengthOfStay>
    {
        /// <summary>
        /// Gets the length
        /// </summary>
        public int? Length { get; internal set; }

        /// <summary>
        /// Gets the UnitType
        /// </summary>
        public StayUnitType? UnitType { get; internal set; }

        /// <summary>
        /// Gets the specific date
        /// </summary>
        public DateTime? Date { get; internal set; }

        /// <summary>
        /// Gets whether more rules exist
        /// </summary>
        public bool? MoreRulesPresent { get; internal set; }

        /// <summary>
        /// Method to check two LengthOfStay instances are equal or not
        /// </summary>
        /// <param name="other">LengthOfStay object to compare</param>
        /// <returns>Returns a boolean value to indicate if two LengthOfStay instances are equal</returns>
        public bool Equals(LengthOfStay other)
        {
            // A null other is never equal, which also keeps the comparisons below from
            // dereferencing null.
            if (other == null)
                return false;

            // All four nullable fields must match; two nulls compare as equal, so two empty
            // instances are equal. GetHashCode is not overridden, so equal instances can still
            // hash differently.
            return (other.Date == Date) &&
                (other.Length == Length) &&
                (other.MoreRulesPresent == MoreRulesPresent) &&
                (other.UnitType == UnitType);
        }

        /// <summary>
        /// Method to check two LengthOfStay instances are equal or not
        /// </summary>
        /// <param name="obj">Second object to compare</param>
        /// <returns>Returns a bool value that indicate if two LengthOfStay instances are equal</returns>
        public override bool Equals(object obj)
        {
            LengthOfStay lengthOfStay = obj as LengthOfStay;

            if (lengthOfStay == null)
            {
                // For a non-LengthOfStay argument this compares references, which is always false
                // for a non-null object of another type and false for null.
                return (this == obj);
            }

            return Equals(lengthOfStay);
        }
    }
}
