using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a passenger facility charge.
    /// </summary>
    public sealed class TicketPFC : IEquatable<TicketPFC>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TicketPFC()
        {
        }

        /// <summary>
        /// The airport code.
        /// </summary>
        public string Airp { get; set; }

        /// <summary>
        /// The amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// The currency.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Determines if two <see cref="TicketPFC"/> objects are equal.
        /// </summary>
        /// <param name="other">The object to compare against.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public bool Equals(TicketPFC other)
        {
            // A null argument is never equal.
            if (other == null)
            {
                return false;
            }

            // Amount is a decimal compared with decimal.Equals, which compares value and not
            // scale, so 5.0m equals 5.00m. Airp and Currency are compared ordinally and are
            // case-sensitive.
            return other.Amount.Equals(Amount) && other.Airp == Airp && other.Currency == Currency;
        }

        /// <summary>
        /// Determines if two objects are equal.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // If the cast fails then go straight to the simple reference check to prevent
            // the chance of a stack overflow.
            TicketPFC ticketPfc = obj as TicketPFC;
            // A null argument or another type falls back to reference equality and returns false,
            // except when obj is this object.
            if (ticketPfc == null)
            {
                return object.ReferenceEquals(this, obj);
            }

            // A TicketPFC argument uses the typed comparison.
            return Equals(ticketPfc);
        }
    }
}
