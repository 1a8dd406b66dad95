/*
 * Declares one operation that takes a booking file and filed fare quotes, to delete the related
 * remarks.
 */
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Interfaces
{
    public interface IRemarksManager
    {
        void DeleteRelatedRemarks(BookingFile booking,List<AirFiledFareQuote> fares);
    }
}
