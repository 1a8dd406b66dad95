using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Booking file phone permits the tracking of a reservations related phone numbers.
    /// </summary>
    public sealed class BookingFilePhone : IEquatable<BookingFilePhone>
    {
        #region Constructors

        /// <summary>
        /// BookingFilePhone constructor
        /// </summary>
        /// <param name="cityCode">City code of the booking file phone.</param>
        /// <param name="typeCode">Type code of the booking file phone.</param>
        /// <param name="phoneNumber">Phone number of the booking file phone.</param>
        public BookingFilePhone(IataLocation cityCode, string typeCode, string phoneNumber)
        {
            // Initialize members.
            CityCode = cityCode;
            // TypeCode and PhoneNumber are stored as given; no check is made for null or empty
            // values here.
            TypeCode = typeCode;
            PhoneNumber = phoneNumber;
        }

        /// <summary>
        /// Default BookingFilePhone constructor for internal use only.
        /// </summary>
        internal BookingFilePhone()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets the city code.
        /// </summary>
        /// <value>The booking file phone city code.</value>
        public IataLocation CityCode { get; set; }

        /// <summary>
        /// Gets or sets the type code
        /// </summary>
        /// <value>The booking file phone type code.</value>
        public string TypeCode { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The booking file phone phone number.</value>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// User defined piece of information that is returned on booking file retrieves.
        /// </summary>
        public string Sid { get; set; }

        /// <summary>
        /// Gets or sets the record's unique identifier.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="other">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public bool Equals(BookingFilePhone other)
        {
            // Validate parameters and state.
            if(other == null)
            {
                // A null argument is never equal; Equals(object) handles the null case separately
                // through ReferenceEquals.
                return false;
            }

            // Compare objects.
            return ((Number == other.Number)
                    && (TypeCode == other.TypeCode)
                    && (PhoneNumber == other.PhoneNumber)
                    && (Sid == other.Sid)
                    && ((CityCode == null && other.CityCode == null)
                        || (CityCode != null && CityCode.Equals(other.CityCode))));
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Check for null.
            BookingFilePhone otherRemark = obj as BookingFilePhone;

            // A null or a non-BookingFilePhone argument ends up here, and ReferenceEquals then
            // returns false, because this instance is never null.
            if(otherRemark == null)
            {
                // GetHashCode is not overridden, so two phones that compare equal can still hash
                // differently in dictionaries and sets.
                return ReferenceEquals(this, obj);
            }

            // Use strongly-typed method.
            return Equals(otherRemark);
        }

        /// <summary>
        /// Gets the item number of the booking file phone.
        /// </summary>
        public int Number { get; internal set; }

        #endregion Methods
    }
}
