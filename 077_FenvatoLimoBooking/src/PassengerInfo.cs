/*
 * Plain holder for one passenger's name and phone, departure pick-up time, address and notes, and
 * arrival time, drop-off address and notes, all freely settable.
 */
using System;

namespace Fenvato.LimoBooking
{
    internal class PassengerInfo
    {
        internal string Name { get; set; }
        internal string Phone { get; set; }
        internal DateTime DeparturePickupTime { get; set; }
        internal string DeparturePickupAddress { get; set; }
        internal string DepartureNotes { get; set; }
        internal DateTime ArrivalPickupTime { get; set; }
        internal string ArrivalDropoffAddress { get; set; }
        internal string ArrivalNotes { get; set; }
    }
}
