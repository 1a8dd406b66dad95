using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Helpers
{
    /// <summary>Look-ups shared by the search and sell controls.</summary>
    public static class Common
    {
        /// <summary>
        /// The location of the list whose IATA code is the text (case ignored), else the first whose
        /// name or city name is the text; null when none is, or when the text is empty.
        /// </summary>
        public static CityLocationModel FindLocation(string text, IEnumerable<CityLocationModel> locations)
        {
            if (string.IsNullOrWhiteSpace(text) || locations == null)
            {
                return null;
            }

            string value = text.Trim();
            return locations.FirstOrDefault(l => string.Equals(l.IataCode, value, StringComparison.OrdinalIgnoreCase))
                ?? locations.FirstOrDefault(l => string.Equals(l.Name, value, StringComparison.OrdinalIgnoreCase)
                                              || string.Equals(l.CityName, value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The currency of the list with the code (case ignored); null when none has it.</summary>
        public static Currency FindCurrency(string code, IEnumerable<Currency> currencies)
        {
            if (string.IsNullOrWhiteSpace(code) || currencies == null)
            {
                return null;
            }

            return currencies.FirstOrDefault(c => string.Equals(c.Code, code.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The booking file open on the connection's host session; an empty booking file when the
        /// connection keeps no session or has none open, so callers can read its lists straight away.
        /// </summary>
        public static BookingFile GetCurrentBookingFile(CommunicationFactory communicationFactory)
        {
            var sessioned = communicationFactory as SessionedCommunicationFactory;
            BookingFile bookingFile = sessioned != null ? sessioned.RetrieveCurrentBookingFile() : null;
            return bookingFile ?? new BookingFile();
        }
    }
}
