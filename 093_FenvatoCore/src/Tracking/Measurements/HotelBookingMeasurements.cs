/*
 * Holds one booking duration, stored as a double, as a telemetry measurement.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    public class HotelBookingMeasurements : ICustomMeasurements
    {
        public double BookingDuration { get; set; }
    }
}
