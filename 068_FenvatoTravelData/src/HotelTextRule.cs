using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Text rule that give a description for a given hotel rule.
    /// Example:
    /// <para><c>LunchIncluded</c> will return description (one word) all Lunch and rule (Free) free.</para>
    /// <para><c>DinnerIncluded</c> will return description (one word) all Dinner and rule (Free) free.</para>
    /// </summary>
    public sealed class HotelTextRule
    {
        /// <summary>
        /// Only code inside this library creates text rules.
        /// </summary>
        internal HotelTextRule()
        {
        }

        /// <summary>
        /// Gets the category of the hotel rule being described.
        /// <para>Example: Distance</para>
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public HotelTextRulesCategory Category
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the rule which breaks down a rule into legible text.
        /// <para>Example: Validity</para>
        /// </summary>
        /// <value>
        /// The rule.
        /// </value>
        public string Rule
        {
            get;
            internal set;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "To string method outputs the category and rule in a readable form.")]
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Rule))
            {
                // The category is shown only when Rule has text. Otherwise the default type name
                // is returned.
                return Category.ToString() + ": " + Rule;
            }
            
            return base.ToString();
        }
    }
}
