using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents a 'LongRule'
    /// </summary>
    public class LongRule
    {
        /// <summary>
        /// Creates a new instance of a <see cref="LongRule"/>
        /// </summary>
        /// <param name="category">Category of LongRule</param>
        public LongRule(int category)
        {
            // Type and Value stay null with this overload; only the other overloads require a
            // type.
            Category = category;
        }

        /// <summary>
        /// Creates a new instance of a <see cref="LongRule"/>
        /// </summary>
        /// <param name="category">Category of LongRule</param>
        /// <param name="type">Type of LongRule</param>
        public LongRule(int category, string type)
        {
            Verify.ArgumentIsNotNullOrEmpty("type", type);

            Category = category;
            Type = type;
        }


        /// <summary>
        /// Creates a new instance of a <see cref="LongRule"/>
        /// </summary>
        /// <param name="category">Category of LongRule</param>
        /// <param name="type">Type of LongRule</param>
        /// <param name="value">Actual validity or rules</param>
        public LongRule(int category, string type, string value)
        {
            // Type is required, but value may be null or empty.
            Verify.ArgumentIsNotNullOrEmpty("type", type);
            
            Category = category;
            Type = type;
            Value = value;
        }

        /// <summary>
        /// Gets the Category for validity information
        /// </summary>
        public int Category { get; private set; }

        /// <summary>
        /// Gets the Type for validity information
        /// </summary>
        public string Type { get; internal set; }

        /// <summary>
        /// Gets the Value for validity information
        /// </summary>
        public string Value { get; internal set; }
    }
}
