using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Helpers
{
    /// <summary>
    /// Answers from the carriers' EMD data (the travel data cache) which carriers take a service
    /// segment and with which reason codes.
    /// </summary>
    internal class AirlineEmdHelper
    {
        private ReadOnlyCollection<AirlineEmdDetail> airlinesEmdDetails;

        /// <summary>
        /// Gets the EMD data of every carrier, read from the cache on first use.
        /// </summary>
        internal ReadOnlyCollection<AirlineEmdDetail> AirlinesEmdDetails
        {
            get { return airlinesEmdDetails ?? (airlinesEmdDetails = new AirlinesEmdDetail().AirlinesEmdDetails); }
        }

        /// <summary>
        /// Gets the EMD data of <paramref name="carrierCode"/>, or null when the carrier has none.
        /// </summary>
        internal AirlineEmdDetail GetAirlineEmdDetail(string carrierCode)
        {
            return AirlinesEmdDetails.FirstOrDefault(d => string.Equals(d.CarrierCode, carrierCode, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gets the air segments of the booking, in booking order, whose carrier takes service
        /// segments (has EMD data).
        /// </summary>
        internal ObservableCollection<AirSegment> GetValidEmdSegmentList(BookingFile bookingFile)
        {
            return new ObservableCollection<AirSegment>(
                bookingFile.AirSegments.Where(s => s.Carrier != null && GetAirlineEmdDetail(s.Carrier.Code) != null));
        }
    }
}
