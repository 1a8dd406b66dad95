using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The header of a booking file as the PNR viewer shows it: who created it and where, its
    /// other record locators, the indicators of the parts the host holds for it (tickets, MCOs,
    /// EMDs, stored fares, document instructions) and its state (in use, changed, borrowed).
    /// The retrieval fills what the host answer carries; the rest keeps its default.
    /// </summary>
    public partial class BookingFile
    {
        /// <summary>The header lines of the host display.</summary>
        public Collection<string> HeaderLines { get; internal set; } = new Collection<string>();

        /// <summary>The discount cards of the passengers.</summary>
        public List<BookingFileDiscountCard> BookingFileDiscountCards { get; internal set; } = new List<BookingFileDiscountCard>();

        /// <summary>The PCC (and city) where the booking file was created.</summary>
        public string OriginalBookingLocation { get; internal set; }

        /// <summary>The sign-on of the agent who created the booking file.</summary>
        public string CreatorSignOn { get; internal set; }

        /// <summary>The duty code of the agent who created the booking file.</summary>
        public string CreatorDutyCode { get; internal set; }

        /// <summary>When the booking file was created.</summary>
        public DateTime CreationDate { get; internal set; }

        /// <summary>The name of the agency that owns the booking file.</summary>
        public string OwningAgencyName { get; internal set; }

        /// <summary>The universal record locator the booking file belongs to.</summary>
        public string UniversalRecordLocator { get; internal set; }

        /// <summary>The record locator of the booking file in another system.</summary>
        public string Rloc { get; internal set; }

        /// <summary>The file address of the booking file on the host.</summary>
        public string FileAddress { get; internal set; }

        /// <summary>Whether the booking file has ticket numbers.</summary>
        public bool TicketNumbersExists { get; internal set; }

        /// <summary>Whether the booking file has a ticket record (PNR BF ticket).</summary>
        public bool PnrbfTicketExists { get; internal set; }

        /// <summary>Whether the booking file has MCO data.</summary>
        public bool McoDataExists { get; internal set; }

        /// <summary>Whether the booking file has electronic miscellaneous documents.</summary>
        public bool ElectronicMiscelaniousDocumentNodeExists { get; internal set; }

        /// <summary>Whether the booking file has stored fare quotes.</summary>
        public bool StoredFareQuotesExists
        {
            get { return this.FiledFares != null && this.FiledFares.Count > 0; }
        }

        /// <summary>Whether the booking file has document instructions.</summary>
        public bool DocumentInstructionsExists { get; internal set; }

        /// <summary>Whether another agent updated the booking file at the same time.</summary>
        public bool BookingFileSimultaneousUpdateIndicator
        {
            get { return !string.IsNullOrEmpty(this.SimultaneousUpdateText); }
        }

        /// <summary>Whether the booking file was changed and not yet ended.</summary>
        public bool BookingFileHaveBeenChanged { get; internal set; }

        /// <summary>
        /// Whether the host reports the booking file in use by another agent (its changes may not
        /// show yet); no answer read here reports it.
        /// </summary>
        public bool IsInUse { get; internal set; }

        /// <summary>Whether the booking file is a global booking.</summary>
        public bool IsGlobalBooking
        {
            get { return this.GlobalAccessUntranslatableItems != null && this.GlobalAccessUntranslatableItems.Count > 0; }
        }

        /// <summary>Whether the booking file is shown borrowed from another agency.</summary>
        public bool BookingFileBorrowedViewerIndicator { get; internal set; }
    }
}
