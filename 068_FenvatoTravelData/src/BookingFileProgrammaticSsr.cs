using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Booking file programmatic special service request.
    /// </summary>
    public sealed class BookingFileProgrammaticSsr : IEquatable<BookingFileProgrammaticSsr>
    {
        #region Constructors

        /// <summary>
        /// BookingFileProgrammaticSsr constructor.
        /// </summary>
        /// <param name="code">Code of the ssr.</param>
        /// <param name="text">Text of the ssr.</param>
        public BookingFileProgrammaticSsr(string code, string text)
        {
            // Initialize members.
            Code = code;
            // Passengers stays null under this constructor; AddPassenger and Equals both treat
            // null as "no passengers".
            Text = text;
        }

        /// <summary>
        /// BookingFileProgrammaticSsr constructor.
        /// </summary>
        /// <param name="code">Code of the ssr.</param>
        /// <param name="text">Text of the ssr.</param>
        /// <param name="passenger">Person associated with the ssr.</param>
        public BookingFileProgrammaticSsr(string code, string text, Person passenger)
            : this(code, text)
        {
            // Check for valid passenger.
            if(passenger != null)
            {
                // A null passenger leaves Passengers null rather than giving an empty collection,
                // so Equals still matches an SSR built without a passenger.
                var passengers = new System.Collections.Generic.List<Person>();
                passengers.Add(passenger);
                Passengers = passengers.AsReadOnly();
            }
        }

        /// <summary>
        /// BookingFileProgrammaticSsr constructor.
        /// </summary>
        /// <param name="code">Code of the ssr.</param>
        /// <param name="text">Text of the ssr.</param>
        /// <param name="segment">Segment associated with the ssr.</param>
        /// <param name="passenger">Person associated with the ssr.</param>
        public BookingFileProgrammaticSsr(string code, string text, AirSegment segment, Person passenger)
            : this(code, text)
        {
            // Check for valid passenger.
            if(passenger != null)
            {
                // This follows the same null rule as the two-argument passenger constructor;
                // Segment is assigned afterwards whether or not a passenger was given.
                var passengers = new System.Collections.Generic.List<Person>();
                passengers.Add(passenger);
                Passengers = passengers.AsReadOnly();
            }

            // A null segment is allowed, and Equals treats two null segments as equal.
            Segment = segment;
        }

        /// <summary>
        /// Default BookingFileProgrammaticSsr constructor for internal use only.
        /// </summary>
        internal BookingFileProgrammaticSsr()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the booking file programmatic ssr code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets the item number of the booking file programmatic ssr.
        /// </summary>
        public int Number { get; internal set; }

        /// <summary>
        /// Gets or sets a the booking file programmatic passenger collection.
        /// </summary>
        public ReadOnlyCollection<Person> Passengers { get; set; }

        /// <summary>
        /// Gets or sets the booking file programmatic ssr segment.
        /// </summary>
        public AirSegment Segment { get; set; }

        /// <summary>
        /// Gets or the booking file programmatic ssr status code.
        /// </summary>
        public string StatusCode { get; internal set; }

        /// <summary>
        /// Gets or sets the booking file programmatic ssr text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the booking file programmatic ssr vendor code.
        /// </summary>
        public string VendorCode { get; set; }

        /// <summary>
        /// Gets or sets the booking file programmatic ssr qty.
        /// </summary>
        public string SSRQty { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Adds a passenger to the programmatic ssr.
        /// </summary>
        /// <param name="person">Person.</param>
        public void AddPassenger(Person person)
        {
            // Passengers is replaced by a new read-only wrapper on each call instead of being
            // changed in place, so a collection a caller read earlier keeps its old contents.
            if(Passengers == null)
            {
                var passengers = new System.Collections.Generic.List<Person>();
                passengers.Add(person);
                Passengers = passengers.AsReadOnly();
            }
            else
            {
                // ToList copies the current passengers, so appending here never touches the
                // previous collection.
                var passengers = Passengers.ToList();
                passengers.Add(person);
                Passengers = passengers.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="other">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public bool Equals(BookingFileProgrammaticSsr other)
        {
            // Validate parameters and state.
            if (other == null)
            {
                // SSRQty is left out of the comparison below, so two SSRs that differ only in
                // quantity compare equal.
                return false;
            }

            // Compare objects.
            return (other.Code == Code
                    && other.Number == Number
                    && ((Passengers == null && other.Passengers == null)
                        || (Passengers != null && other.Passengers != null && other.Passengers.SequenceEqual(Passengers)))
                    && ((Segment == null && other.Segment == null)
                        || (Segment != null && other.Segment != null && other.Segment.Equals(Segment)))
                    && other.StatusCode == StatusCode
                    && other.Text == Text
                    && other.VendorCode == VendorCode);
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Check for null.
            BookingFileProgrammaticSsr otherBookingFileProgrammaticSsr = obj as BookingFileProgrammaticSsr;

            // A null or a different type makes ReferenceEquals(this, obj) return false.
            if(otherBookingFileProgrammaticSsr == null)
            {
                return ReferenceEquals(this, obj);
            }

            // Use strongly-typed method.
            return Equals(otherBookingFileProgrammaticSsr);
        }

        #endregion
    }
}
