using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Booking file ticket issuance.
    /// </summary>
    public sealed class BookingFileTicketIssue : IEquatable<BookingFileTicketIssue>
    {
        #region Constructors

        /// <summary>
        /// Default BookingFileTicketIssue constructor for internal use only.
        /// </summary>
        internal BookingFileTicketIssue()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the ticket issuance.
        /// </summary>
        /// <value>The type of the issuance.</value>
        public TicketIssuance IssuanceType { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether tickets have been issued for the booking file.
        /// </summary>
        /// <value><c>true</c> if ticket'ss have been issued; otherwise, <c>false</c>.</value>
        public bool TicketHaveBeenIssued { get; internal set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; internal set; }

        /// <summary>
        /// Gets or sets the action date time.
        /// </summary>
        /// <value>The action date time.</value>
        public DateTime ActionDateTime { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the ticketing action date time is a date only.
        /// </summary>
        public bool ActionDateTimeIsDateOnly { get; internal set; }


        /// <summary>
        /// This is a bool despite its name, and it takes part in Equals.
        /// </summary>
        public bool MinimumMinutes { get; internal set; }

        /// <summary>
        /// Gets or sets the branch P C C.
        /// </summary>
        /// <value>The branch P C C.</value>
        public string BranchPcc { get; internal set; }

        /// <summary>
        /// Gets or sets the ticket at airport.
        /// </summary>
        /// <value>The ticket at airport.</value>
        public IataLocation TicketAtAirport { get; internal set; }

        /// <summary>
        /// Gets or sets the name of the ticket by carrier.
        /// </summary>
        /// <value>The name of the ticket by carrier.</value>
        public AirVendor TicketByCarrier { get; internal set; }

        /// <summary>
        /// Gets or sets the internal account number.
        /// </summary>
        public string InternalAccountNumber { get; internal set; }

        /// <summary>
        /// Category17 only: Indicates whether or not the Item(s) or Element(s)
        /// specified were satisfied by an eTicket
        /// </summary>
        public bool ETicketExists { get; internal set; }

        /// <summary>
        /// Internal Category Value
        /// </summary>
        public int InternalCategoryNumber { get; internal set; }
        /// <summary>
        /// ID and InternalCategoryNumber are left out of Equals, so issues that differ only in
        /// those values compare equal.
        /// </summary>
        public Guid ID
        {
            get; set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="other">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public bool Equals(BookingFileTicketIssue other)
        {
            // Validate parameters and state.
            if(other == null)
            {
                return false;
            }

            // Airport and carrier match when both are null, or when this side is non-null and its
            // Equals accepts the other side's value.
            return (other.ActionDateTime == ActionDateTime
                && other.ActionDateTimeIsDateOnly == ActionDateTimeIsDateOnly
                && other.BranchPcc == BranchPcc
                && other.ETicketExists == ETicketExists
                && other.InternalAccountNumber == InternalAccountNumber
                && other.IssuanceType == IssuanceType
                && other.Text == Text
                && ((TicketAtAirport == null && other.TicketAtAirport == null)
                    || (TicketAtAirport != null && TicketAtAirport.Equals(other.TicketAtAirport)))
                && ((TicketByCarrier == null && other.TicketByCarrier == null)
                    || (TicketByCarrier != null && TicketByCarrier.Equals(other.TicketByCarrier)))
                && other.TicketHaveBeenIssued == TicketHaveBeenIssued
                && other.MinimumMinutes == MinimumMinutes);
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Check for null.
            BookingFileTicketIssue otherBookingFileTicketIssue = obj as BookingFileTicketIssue;

            if(otherBookingFileTicketIssue == null)
            {
                // A null or a non-BookingFileTicketIssue argument returns false here.
                return ReferenceEquals(this, obj);
            }

            // Use strongly-typed method.
            return Equals(otherBookingFileTicketIssue);
        }

        #endregion
    }
}
