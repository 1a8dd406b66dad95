using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.Interfaces
{
    /// <summary>
    /// Reads the lines of a booking file that match a host entry pattern (the Apollo and Elsavan
    /// readers of the PNR services).
    /// </summary>
    public interface IPnrReaderService
    {
        /// <summary>The matching lines of the booking file, by their line number.</summary>
        Dictionary<int, string> ReadPnrCommandFromPattern(string pattern, BookingFile bookingFile);
    }
}
