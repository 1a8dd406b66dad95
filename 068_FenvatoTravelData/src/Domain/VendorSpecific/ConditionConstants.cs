/*
 * Constant condition texts for requirements, plus fixed numeric and date limits; the class has no
 * state or methods, so callers read these values directly.
 */
using System;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Constants defining requirement conditions
    /// </summary>
    public static class ConditionConstants
    {
        /// <summary>
        /// Const strings are copied into each calling assembly at compile time, so changing a text
        /// needs those assemblies rebuilt.
        /// </summary>
        public const string InternationalFlightOnlys = "International Flight Only";
        public const string OnePhoneType = "At least one phone, of any type";
        public const string FirstTravelerOnly = "First Traveler Only";
        public const string AllTravelers = "All Travelers";
        public const string AdultsOnly = "Adults Only";
        public const string AdultsAndChildrenOnly = "Adults and Children Only";
        public const string AdultsAndInfantsOnly = "Adults and Infants Only";
        public const string ChildrenOnly = "Children Only";
        public const string ChildrenAndInfantsOnly = "Children and Infants Only";
        public const string InfantsOnly = "Infants Only";

        public const int MaximumDateOfBirthDaysModifier = -2;
        public const int MaximumAge = 125;

        /// <summary>
        /// Static readonly because C# allows no DateTime const; it is set once, on first use of the
        /// class.
        /// </summary>
        public static readonly DateTime MinimumDateOfBirth = new DateTime(1900, 1, 1);
    }
}
