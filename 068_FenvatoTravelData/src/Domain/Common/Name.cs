using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents the full name
    /// </summary>
    public class Name
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Name" /> class.
        /// </summary>
        /// <param name="first">The first.</param>
        /// <param name="last">The last.</param>
        /// <exception cref="System.ArgumentNullException">
        /// first
        /// or
        /// last
        /// </exception>
        public Name(string first, string last)
        {
            // First and last names are required; the length limits in the property summaries are
            // not enforced here.
            Verify.ArgumentIsNotNullOrEmpty("first", first);
            Verify.ArgumentIsNotNullOrEmpty("last", last);

            First = first;
            Last = last;
        }

        /// <summary>
        /// Gets the first (first name: MAX LENGTH: 100).
        /// </summary>
        /// <value>The first.</value>
        public string First { get; private set; }

        /// <summary>
        /// Gets the last (last name: MAX LENGTH: 100).
        /// </summary>
        /// <value>The last.</value>
        public string Last { get; private set; }
        
        /// <summary>
        /// Gets or sets the prefix (MAX LENGTH: 20).
        /// </summary>
        /// <value>The prefix.</value>
        public string Prefix { get; internal set; }

        /// <summary>
        /// Gets or sets the middle (middle name: MAX LENGTH: 100).
        /// </summary>
        /// <value>The middle.</value>
        public string Middle { get; internal set; }
        
        /// <summary>
        /// Gets or sets the suffix (MAX LENGTH: 20).
        /// </summary>
        /// <value>The suffix.</value>
        public string Suffix { get; internal set; }
    }
}
