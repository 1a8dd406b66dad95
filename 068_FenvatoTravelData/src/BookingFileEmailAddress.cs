using System;

using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Email Address contained in a booking file
    /// </summary>
    public sealed class BookingFileEmailAddress : IEquatable<BookingFileEmailAddress>
    {
        /// <summary>
        /// Instanciates a new BookingFileEmailAddress
        /// </summary>
        /// <param name="emailAddress">Email Address</param>
        /// <param name="isFromAddress">Is the from email address else is the to email address</param>
        /// <param name="comment">Comment</param>
        public BookingFileEmailAddress(string emailAddress, bool isFromAddress, string comment)
        {
            // The two direction flags are set as opposites; both setters stay public, so later
            // writes can break that pairing.
            Address = emailAddress;
            IsFromAddress = isFromAddress;
            IsToAddress = !isFromAddress;
            // An empty comment is left null, so a card built with "" equals one built without a
            // comment, and not one whose Comment was set to "".
            if (!string.IsNullOrEmpty(comment))
            {
                Comment = comment;
            }
        }

        /// <summary>
        /// Instanciates a new BookingFileEmailAddress without comment
        /// </summary>
        /// <param name="emailAddress">Email Address</param>
        /// <param name="isFromAddress">Is the from email address else is the to email address</param>
        public BookingFileEmailAddress(string emailAddress, bool isFromAddress)
        {
            // Comment is left null here, so this matches the three-argument constructor given a
            // null or empty comment.
            Address = emailAddress;
            IsFromAddress = isFromAddress;
            IsToAddress = !isFromAddress;
        }

        internal BookingFileEmailAddress()
        {
        }

        /// <summary>
        /// Unique number for this email address
        /// </summary>
        /// <value>Unique number for this email address</value>
        /// <remarks>Unique number based upon the First name, Last Name and IsFromAddress attribute</remarks>
        public int UniqueNumber { get; internal set; }

        /// <summary>
        /// Index number of the email address
        /// </summary>
        /// <value>Index number of the email address</value>
        /// <remarks>Used to distinguish multiple email addresses with the same NM1 number</remarks>
        public int Number { get; internal set; }

        /// <summary>
        /// Is this email address a Sender ("&lt;") Email?
        /// </summary>
        /// <value>True if this is a Send ("&lt;") email</value>
        /// <remarks>If IsFromAddress is true, then IsToAddress is false</remarks>
        public bool IsFromAddress { get; set; }

        /// <summary>
        /// Is this email address a Receiver ("&gt;") E-mail?
        /// </summary>
        /// <value>True if this is a Receiving ("&gt;" email)</value>
        /// <remarks>If isToAddress is true, then isFromAddress is false</remarks>
        public bool IsToAddress { get; set; }

        /// <summary>
        /// E-mail Address itself
        /// </summary>
        /// <value>E-mail Address of the recepient or sender</value>
        public string Address { get; set; }

        /// <summary>
        /// Comment added to the E-mail Address
        /// </summary>
        /// <value>Comment added to the E-mail Address</value>
        public string Comment { get; set; }

        /// <summary>
        /// Passenger Name for this email address
        /// </summary>
        /// <value>Passenger name (&quot;Lastname;Firstname&quot;)</value>
        /// <remarks>PassengerLastNameNumber + "." + PassengerFirstNameNumber may be one of the &quot;NM1&quot; numbers or 0 if this email address is not associated with a passenger</remarks>
        public string PassengerName { get; set; }

        /// <summary>
        /// Passenger Number for this email (&quot;Lastname&quot;)
        /// </summary>
        /// <value>last Name (&quot;Lastname&quot;) Passenger Number (NM1)</value>
        /// <remarks>PassengerLastNameNumber + "." + PassengerFirstNameNumber may be one of the &quot;NM1&quot; numbers or 0 if this email address is not associated with a passenger</remarks>
        public int PassengerLastNameNumber { get; internal set; }

        /// <summary>
        /// Passenger Number for this email (&quot;Firstname&quot;)
        /// </summary>
        /// <value>First name (&quot;Firstname&quot;) Passenger Number (NM1)</value>
        /// <remarks>PassengerLastNameNumber + "." + PassengerFirstNameNumber may be one of the &quot;NM1&quot; numbers or 0 if this email address is not associated with a passenger</remarks>
        public int PassengerFirstNameNumber { get; internal set; }

        /// <summary>
        /// Optional ID that allows to record design remarks for Output formatting
        /// </summary>
        /// <value>an ID</value>
        /// <remarks>Optional ID that allows to record design remarks for Output formatting - only set by calling program</remarks>
        public Guid ID { get; set; }

        /// <summary>
        /// Determines if this BookingFileEmailAddress is of a specific Address Type
        /// </summary>
        /// <value>Type of Email Address (ex: E/T : Travel Agency email address)</value>
        public EmailAddressType AddressType { get; set; }

        /// <summary>
        /// Determines if two BookingFileEmailAddress objects  are equal
        /// </summary>
        /// <param name="other">BookingFileEmailAddress to compare with</param>
        /// <returns>True if both BookingFileEmailAddress have the same attributes values</returns>
        public bool Equals(BookingFileEmailAddress other)
        {
            // Equality ignores UniqueNumber, PassengerName, both passenger numbers and ID; two
            // addresses linked to different passengers compare equal if the other fields match.
            if (other == null)
            {
                return false;
            }

            return other.Address == Address && other.Comment == Comment && other.IsFromAddress == IsFromAddress &&
                   other.IsToAddress == IsToAddress && other.Number == Number &&
                   other.AddressType == AddressType;
        }

        /// <summary>
        /// Determines if two BookingFileEmailAddress objects  are equal
        /// </summary>
        /// <param name="obj">BookingFileEmailAddress to compare with</param>
        /// <returns>True if both BookingFileEmailAddress have the same attributes values</returns>
        public override bool Equals(object obj)
        {
            // A null or non-matching type gives false through the reference check, since this
            // instance is never null.
            BookingFileEmailAddress other = obj as BookingFileEmailAddress;

            if (other == null)
            {
                return (this == obj);
            }

            return Equals(other);
        }
    }
}
