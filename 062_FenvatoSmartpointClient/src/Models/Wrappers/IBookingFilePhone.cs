/*
 * One phone entry of a booking file: city, entry number, number text and type code.
 */
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
	public interface IBookingFilePhone
	{
		IataLocation CityCode { get; }
		int Number { get; }
		string PhoneNumber { get; }
		string TypeCode { get; }
	}
}
