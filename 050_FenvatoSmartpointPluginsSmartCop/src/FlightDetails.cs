/*
 * Plain data holder for one flight, made of settable properties: carrier, origin and destination
 * locations, arrival and departure dates, equipment and total price, with no logic.
 */
using System;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;

namespace Fenvato.Smartpoint.Plugins.SmartCopy
{
    public class FlightDetails
    {
        public AirVendor Carrier { get; set; }

        public IataLocation Origin { get; set; }

        public IataLocation Destination { get; set; }

        public DateTime ArrivalDate { get; set; }

        public DateTime DepartureDate { get; set; }

        public AirEquipment Equipment { get; set; }

        public Money TotalPrice { get; set; }
    }
}
