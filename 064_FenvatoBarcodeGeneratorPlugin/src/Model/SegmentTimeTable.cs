/*
 * Timetable details for one flight. The route, journey time and equipment come from availability
 * data, and SegmentNumber ties the entry back to a booking segment.
 */
using System;
using Fenvato.TravelData;

namespace Fenvato.Barcode.Generator.Plugin.Model
{
    public class SegmentTimeTable
    {
        #region AirAvailability

        public TimeSpan JourneyTime { get; set; }

        public AirEquipment EquipmentType { get; set; }

        public IataLocation OriginTerminal { get; set; }

        public IataLocation DestinationTerminal { get; set; }

        #endregion AirAvailability

        #region AirSell

        public int SegmentNumber { get; set; }

        #endregion AirSell
    }
}
