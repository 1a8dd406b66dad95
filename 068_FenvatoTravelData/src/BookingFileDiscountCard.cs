using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Encapsulates a discount card (Corporate Card or Prepaid Card) from a Booking File
    /// </summary>
    public sealed class BookingFileDiscountCard : IEquatable<BookingFileDiscountCard>
    {
        /// <summary>
        /// Instanciates a new BookingFileDiscountCard
        /// </summary>
        /// <param name="index">Index of the discount or &quot;QD&quot;</param>
        /// <param name="passengerCode">Passenger Code (&quot;AD&quot;,&quot;CNN&quot;,&quot;INF&quot; or &quot;INS&quot;) : a Discount Card always applies to a passenger code</param>
        /// <param name="passengerNumber">Passenger Number</param>
        /// <param name="passengerName">Passenger Name</param>
        /// <param name="carrier">House Carrier Two-letter Code</param>
        /// <param name="cardNumber">Discount Card Number</param>
        public BookingFileDiscountCard(string index, string passengerCode, string passengerNumber, string passengerName,
            string carrier, string cardNumber)
        {
            // The period is part of the stored value, so "3" becomes "3." and "QD" becomes "QD.";
            // equality compares that form.
            Number = index + ".";
            PassengerCode = passengerCode;
            // A null or empty passenger number stays null, meaning the card applies to the
            // passenger code without naming a specific passenger.
            if (!string.IsNullOrEmpty(passengerNumber))
            {
                // Example: "2" is stored as "2.".
                PassengerNumber = passengerNumber + ".";
            }

            PassengerName = passengerName;
            Carrier = carrier;
            CardNumber = cardNumber;
        }


        internal BookingFileDiscountCard()
        {
        }
        /// <summary>
        /// Number of the DiscountCard as "unique ordinal number followed by '.'"
        /// </summary>
        /// <value>Index of the Discoaunt Card (from 1 to 9999 inclusive or &quot;QD&quot;) as typed by user, followed by a &quot;.&quot;</value>
        public string Number { get; internal set; }


        /// <summary>
        /// Type of Passenger to which the Discount Card applies
        /// </summary>
        /// <value>Type of Passenger Code (&quot;AD&quot;,&quot;INF&quot; or &quot;INS&quot;) : a Discount Card always applies to a passenger code</value>
        /// <remarks>Different from &quot;Passenger Number&quot; : We can have a Discount Card for an Adult, but no specific adult : no Passenger Number</remarks>
        public string PassengerCode { get; internal set; }


        /// <summary>
        /// Number of the Passenger as "unique ordinal number followed by '.'"
        /// </summary>
        /// <value>Passenger Number for the Passenger Code to which the Discount Card applies, with a &quot;.&quot; appended</value>
        /// <remarks>Different from &quot;Passenger Code&quot; : We can have a Discount Card for an Adult, but no specific adult : no Passenger Number</remarks>
        public string PassengerNumber { get; set; }


        /// <summary>
        /// Name of the Passenger to which the Discount Card applies
        /// </summary>
        /// <value>Name of the Passenger to whom the Discount Card applies</value>
        /// <remarks>Varies depending upon the Passenger Code : can be a Last Name only, a First/Last Name pair or just blank</remarks>
        public string PassengerName { get; set; }

        /// <summary>
        /// House Carrier Code to which the DIscount Card applies
        /// </summary>
        /// <value>House Carrier Code to which the Discount Card applies</value>
        /// <remarks>Two-letter code</remarks>
        public string Carrier { get; set; }


        /// <summary>
        /// Actual Card Number associated to the Passenger(s) and Carrier of the Discount card.
        /// </summary>
        /// <value>Actual Card Number of the Discount Card</value>
        /// <remarks>Could be a Credit Card Number or any number associated to the Discount Card</remarks>
        public string CardNumber { get; set; }

        /// <summary>
        /// Determines if two BookingFileDiscountCard objects are equal
        /// </summary>
        /// <param name="other">BookingFileDiscountCard to compare with</param>
        /// <returns>True if both BookingFileDiscountCard have the same attributes values</returns>
        public bool Equals(BookingFileDiscountCard other)
        {
            // Equality covers all six properties with ordinal, case-sensitive string comparison;
            // GetHashCode is not overridden here.
            if (other == null)
            {
                return false;
            }

            return other.CardNumber == CardNumber && other.Carrier == Carrier && other.Number == Number &&
                   other.PassengerCode == PassengerCode && other.PassengerName == PassengerName &&
                   other.PassengerNumber == PassengerNumber;
        }

		/// <summary>
		/// Determines if two BookingFileDiscountCard objects  are equal
		/// </summary>
		/// <param name="obj">BookingFileDiscountCard to compare with</param>
		/// <returns>True if both BookingFileDiscountCard have the same attributes values</returns>
		public override bool Equals(object obj)
        {
            // A null argument or one of another type makes the cast yield null; the reference
            // check that follows then returns false for null and for any other type, since this
            // instance is never null.
            BookingFileDiscountCard other = obj as BookingFileDiscountCard;

            if (other == null)
            {
                // Reference comparison against an object of a different type is false for any
                // non-null instance.
                return (this == obj);
            }
            // Same result as the typed overload for matching types.
            return Equals(other);
        }
    }
}
