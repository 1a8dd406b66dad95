/*
 * Exposes a BookingFilePhone through IBookingFilePhone as a read-only view: each property reads
 * the wrapped object on every access, so later changes to that object show through.
 */
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
    public class BookingFilePhoneWrapper : IBookingFilePhone
    {
        private readonly BookingFilePhone bookingFilePhone;

        public BookingFilePhoneWrapper(BookingFilePhone bookingFilePhone)
        {
            this.bookingFilePhone = bookingFilePhone;
        }

        public IataLocation CityCode => bookingFilePhone.CityCode;
        public int Number => bookingFilePhone.Number;
        public string PhoneNumber => bookingFilePhone.PhoneNumber;
        public string TypeCode => bookingFilePhone.TypeCode;
    }
}
