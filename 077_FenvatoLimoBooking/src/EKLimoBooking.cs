/*
 * Builds one host request line per required limo for the EK carrier and submits each one through
 * Host.MakeScreenEntry. PerformBookingRequest writes the fixed prefix, the airport, the service
 * date, a departure-or-arrival code and the flight segment. It then appends the free text that
 * BuildPassengerInfo builds for the same passenger number. BookOnDeparture decides throughout
 * whether the departure or the arrival pickup time, address and notes are used.
 */
using System;
using System.Linq;
using System.Text;
using Fenvato.GDTools;

namespace Fenvato.LimoBooking
{
    internal class EKLimoBooking : CarrierLimoBooking
    {
        private const string vendorRemarkPrefix = "V.AEK*";

        internal override void PerformBookingRequest()
        {
            // Passenger numbers run from 1 to NumberRequired, so the collection must hold each of
            // those keys or the dictionary indexer throws. A NumberRequired of zero or less sends
            // nothing.
            for (int l = 1; l <= NumberRequired; l++)
            {
                StringBuilder request = new StringBuilder();

                request.Append("0SUREK");
                request.Append("NN");
                request.Append("1");
                request.Append(Airport);

                if (BookOnDeparture)
                {
                    // The day and month come from the passenger's own pickup time, not from
                    // PickupDate. The invariant culture and ToUpper turn 5 March into 05MAR.
                    request.Append(PassengerInfoCollection[l].DeparturePickupTime.ToString("ddMMM", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToUpper());
                }
                else
                {
                    request.Append(PassengerInfoCollection[l].ArrivalPickupTime.ToString("ddMMM", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToUpper());
                }

                if (BookOnDeparture)
                {
                    request.Append("-/CDD");
                }
                else
                {
                    request.Append("-/CDA");
                }

                request.Append("/EK");
                // Flight numbers are zero-padded to four characters, so 85 becomes 0085, and
                // longer values pass through unchanged.
                request.Append(FlightNumber.PadLeft(4, '0'));
                request.Append("/");
                request.Append(FlightDate.ToString("ddMMM", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToUpper());
                request.Append(DepartureAirport);
                request.Append(ArrivalAirport);
                request.Append("/");
                request.Append(TicketingCity);
                request.Append(".");
                request.Append(BuildPassengerInfo(l));

                Host.MakeScreenEntry(Owner, request.ToString(), 0, false, true);
            }
        }

        /// <summary>
        /// Produces the text after the period, for example P/U 0730HR, then the phone, name,
        /// address and notes for a departure. For an arrival, DO comes before the drop-off address.
        /// </summary>
        private string BuildPassengerInfo(int passengerNumber)
        {
            StringBuilder passengerInfo = new StringBuilder();

            PassengerInfo PersonalInfo = PassengerInfoCollection[passengerNumber];

            passengerInfo.Append("P/U ");

            if (BookOnDeparture)
            {
                passengerInfo.Append(PersonalInfo.DeparturePickupTime.ToString("HHmm", System.Globalization.DateTimeFormatInfo.InvariantInfo));
            }
            else
            {
                passengerInfo.Append(PersonalInfo.ArrivalPickupTime.ToString("HHmm", System.Globalization.DateTimeFormatInfo.InvariantInfo));
            }

            passengerInfo.Append("HR ");
            passengerInfo.Append(PersonalInfo.Phone);

            // Name is read through Length, so it must be non-null. An empty name is left out
            // together with its leading space, so no double space appears.
            if (PersonalInfo.Name.Length > 0)
            {
                passengerInfo.Append(" ");
                passengerInfo.Append(PersonalInfo.Name);
            }

            if (BookOnDeparture)
            {
                passengerInfo.Append(" ");
                passengerInfo.Append(PersonalInfo.DeparturePickupAddress);
            }
            else
            {
                passengerInfo.Append(" DO ");
                passengerInfo.Append(PersonalInfo.ArrivalDropoffAddress);
            }

            passengerInfo.Append(" ");

            if (BookOnDeparture)
            {
                passengerInfo.Append(PersonalInfo.DepartureNotes);
            }
            else
            {
                passengerInfo.Append(PersonalInfo.ArrivalNotes);
            }

            return passengerInfo.ToString();
        }
    }
}
