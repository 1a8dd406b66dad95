/*
 * Read-only view of a booking file as returned by IDesktopFactory.RetrieveCurrentBookingFile:
 * passengers, segments, remarks, contacts, addresses, payment, ticketing and agency PCCs, with
 * BookingFileContainsNoData flagging an empty file. Phones and ticket issue use their own wrapper
 * interfaces.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
	public interface IBookingFile
	{
		bool BookingFileContainsNoData { get; }
		ReadOnlyCollection<ClientFileAssociation> ClientFileAssociations { get; }

		string CurrentAgencyPcc { get; }
		Address CustomerAddress { get; }
		Address DeliveryAddress { get; }

		ReadOnlyCollection<BookingFileEmailAddress> EmailAddresses { get; }

		FormOfPayment FormOfPayment { get; }
		string IataNumber { get; }
		string OwningAgencyPcc { get; }
		ReadOnlyCollection<Person> Passengers { get; }
		ReadOnlyCollection<IBookingFilePhone> PhoneNumbers { get; }
		string PostScript { get; }
		ReadOnlyCollection<BookingFileRemark> Remarks { get; }
		ReadOnlyCollection<Segment> Segments { get; }

		IBookingFileTicketIssue TicketIssue { get; }
	}
}
