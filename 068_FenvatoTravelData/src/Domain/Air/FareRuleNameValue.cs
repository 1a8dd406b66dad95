using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents a Name Value pair for Fare Rules
    /// </summary>
    public class FareRuleNameValue
    {
        /// <summary>
        /// Creates a new instance of a <see cref="FareRuleNameValue"/>
        /// </summary>
        /// <param name="name">The name</param>
        /// <param name="value">The value</param>
        public FareRuleNameValue(string name, string value)
        {
            // Both parts of the pair are required; an empty name or value throws rather than
            // producing a blank entry.
            Verify.ArgumentIsNotNullOrEmpty("name", name);
            Verify.ArgumentIsNotNullOrEmpty("value", value);

            Name = name;
            Value = value;
        }

        /// <summary>
        /// Gets the Name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the Value
        /// </summary>
        public string Value { get; private set; }
    }
}
