using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a custom check rule
    /// </summary>
	public sealed class CustomCheckRule : IEquatable<CustomCheckRule>
	{
        /// <summary>
        /// The PCC the rule applies to.
        /// </summary>
        public string Pcc { get; internal set; }

        /// <summary>
        /// The rule's name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// true is the rule is not being evaluated.
        /// </summary>
        public bool RuleIsSuspended { get; internal set; }

        /// <summary>
        /// All three properties must match, suspension state included.
        /// </summary>
        public bool Equals(CustomCheckRule other)
        {
            if (other == null)
            {
                return false;
            }
            return other.Name == Name && other.Pcc == Pcc && other.RuleIsSuspended == RuleIsSuspended;
        }

        /// <summary>
        /// GetHashCode is not overridden, so this type should not be used as a dictionary key when
        /// it is compared by value.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CustomCheckRule;
            if (other == null)
            {
                return this == obj;
            }
            return Equals(other);
        }
	}
}
