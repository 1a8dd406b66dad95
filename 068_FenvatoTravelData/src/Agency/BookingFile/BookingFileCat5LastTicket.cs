/*
 * Holds a booking-file quote's last-ticketing deadline, date as DateTime and time as a separate
 * string, in both local and GMT forms; setters are internal, so only this assembly fills it.
 */
using System;

namespace Fenvato.TravelData.Agency.BookingFile
{
    public sealed class BookingFileCat5LastTicket
    {
        public string UniqueKey { get; internal set; }
        public string QuoteNum { get; internal set; }
        public DateTime LastDateToTkt { get; internal set; }
        public string LastTimetoTkt { get; internal set; }
        public string TktCityCode { get; internal set; }
        public string TktWithinCode { get; internal set; }
        public DateTime LastDatetoTktGMT { get; internal set; }
        public string LastTimetoTktGMT { get; internal set; }
    }
}
