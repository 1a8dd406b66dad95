/*
 * Ticketing arrangement of a booking file: action time, issuing branch, account, issuance type,
 * free text, and the airport and carrier tickets are tied to.
 */
using System;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
	public interface IBookingFileTicketIssue
	{
		DateTime ActionDateTime { get; }
		bool ActionDateTimeIsDateOnly { get; }
		string BranchPcc { get; }
		string InternalAccountNumber { get; }
		TicketIssuance IssuanceType { get; }
		string Text { get; }
		IataLocation TicketAtAirport { get; }
		AirVendor TicketByCarrier { get; }
	}
}
